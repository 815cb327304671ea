/*
 * Loads a character sprite by number from Resources at the path Sprite/role/<num>.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour
{

    public static Sprite[] characterSprites = new Sprite[20];//存储20张角色的图片（此处只为对应前20）
    /// <param name="num">角色的图片的编号</param>
    public static Sprite GetSpriteSource(int num)
    {
        // Returns null when no Sprite exists at that path.
        return Resources.Load("Sprite/role/" + num, typeof(Sprite)) as Sprite;
    }
}
