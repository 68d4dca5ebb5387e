/*
 * Routes touches to registered Control objects. A new touch goes to the first control, in sorted
 * order, whose rectangle holds it; an ended or cancelled touch's finger id is removed from every
 * control.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchController : MonoBehaviour
{
    public static TouchController Instance;
    private List<Control> controls;
    private int screenHeight;

    private void Awake()
    {
        Instance = this;
        screenHeight = Screen.height;
        controls = new List<Control>();
    }

    private void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    AddTouch(touch);
                    break;
                case TouchPhase.Ended:
                    RemoveTouch(touch);
                    break;
                case TouchPhase.Canceled:
                    RemoveTouch(touch);
                    break;
            }
        }
    }

    public void AddControl(Control control)
    {
        controls.Add(control);
        // Re-sorted on each add, so the break in AddTouch lets the first matching control in
        // comparer order win.
        controls.Sort(new Control.ControlComparer());
    }

    private void AddTouch(Touch touch)
    {
        // Flips y, using the height read in Awake, so it counts down from the top: y 100 on a
        // 1080-pixel screen becomes 980.
        Vector2 touchPos = new Vector2(touch.position.x, screenHeight - touch.position.y);
        for (int i = 0; i < controls.Count; i++)
        {
            if (controls[i].ControlRect.Contains(touchPos))
            {
                controls[i].AddFinger(touch.fingerId);
                break;
            }
        }
    }

    private void RemoveTouch(Touch touch)
    {
        for (int i = 0; i < controls.Count; i++)
        {
            // No record is kept of which control took the finger, so every control is asked to
            // drop it.
            controls[i].RemoveFinger(touch.fingerId);
        }
    }
}
