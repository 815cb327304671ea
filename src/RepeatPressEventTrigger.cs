/*
 * Turns pointer enter and exit on a UI element into UnityEvents raised from FixedUpdate. While the
 * pointer is over the element, onPressDown fires every physics step and the element is shown at
 * 1.2× scale. On exit, onPressEixt fires once and the scale is restored. An object named
 * "jumpButton" fires only once per entry.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class RepeatPressEventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler 
{

    public float interval;
    public float delay;
    public bool isPointDown;
    public bool isPointExit;
    public bool isPointEnter;
    float lastInvokeTime;
    Vector3 originScale;
    Vector3 EnlargeScale;
    IPointerClickHandler _pointerClickHandlerImplementation;




    public UnityEvent onPressEixt = new UnityEvent();
    public UnityEvent onPressDown = new UnityEvent();

    float m_Delay;
    // Use this for initialization
    void Start()
    {
        m_Delay = delay;
        isPointExit = false;
        isPointEnter = false;
        // Both scales come from the right button's parent, not from this object, so every button
        // using this shares that size.
        originScale = ButtonManager.instance.rightbtn.transform.parent.transform.localScale;
        EnlargeScale = ButtonManager.instance.rightbtn.transform.parent.transform.localScale * 1.2f;
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    private void FixedUpdate()
    {
        
            // isPointEnter stays raised until exit, so onPressDown repeats on each physics step
            // while the pointer stays over the element.
            if (isPointEnter)
            {
                onPressDown.Invoke();
                transform.localScale = EnlargeScale;
                isPointExit = false;
                if(transform.name == "jumpButton")
                    isPointEnter = false;
            }
            if (isPointExit)
            {
                onPressEixt.Invoke();
                transform.localScale = originScale;
                isPointExit = false;
            }




    }


    public void OnPointerDown(PointerEventData eventData)
    {
        
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        

    }



    public void OnPointerExit(PointerEventData eventData)
    {

        // Clearing enter stops the repeat at once, and the next step raises the exit event a
        // single time.
        isPointEnter = false;
        isPointExit = true;
        m_Delay = delay;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isPointEnter = true;
        isPointExit = false;
    }


}
