/*
 * Switches the UI between Chinese and English text. Awake collects every descendant RectTransform
 * tagged Chinese or English, sets GlobalValue.isChinese from Common's language check, and then
 * activates one group and deactivates the other. Descendants with neither tag are left as they
 * are.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public List<Transform> texts_ch = new List<Transform>();
    public List<Transform> texts_en = new List<Transform>();
    public Transform[] childs;
    static LanguageManager mInstance;
    public static LanguageManager instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
        // Passing true includes inactive objects, so text that starts hidden can still be switched
        // on. The result also includes this object's own RectTransform.
        childs = GetComponentsInChildren<RectTransform>(true);
        if (childs.Length > 0)
        {
            foreach (RectTransform tr in childs)
            {
                if (tr.tag == "Chinese")
                {
                    texts_ch.Add(tr);

                }
                if (tr.tag == "English")
                {
                    texts_en.Add(tr);

                }
            }
        }

        // Only a return value of 1 selects Chinese, and any other value selects English.
        if (Common.instance.isChineseLanguge() == 1)
        {
            GlobalValue.isChinese = true;
        }
        else
        {
            GlobalValue.isChinese = false;
        }


        if (GlobalValue.isChinese)
        {

            for (int j = 0; j < texts_ch.Count; j++)
            {
                texts_ch[j].transform.gameObject.SetActive(true);

            }
            for (int j = 0; j < texts_en.Count; j++)
            {
                texts_en[j].transform.gameObject.SetActive(false);

            }
        }
        else
        {
            for (int j = 0; j < texts_ch.Count; j++)
            {
                texts_ch[j].transform.gameObject.SetActive(false);

            }
            for (int j = 0; j < texts_en.Count; j++)
            {
                texts_en[j].transform.gameObject.SetActive(true);

            }

        }


    }

    // Use this for initialization
    void Start()
    {

    }
}
