/*
 * Minimal Control subclass that keeps the base Awake and Update but sets a zero-size rectangle in
 * Start.
 */
using UnityEngine;

public class ControlExample : Control
{

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        ControlRect = new Rect(0, 0, 0, 0);
    }

    protected override void Update()
    {
        base.Update();
        if (hasTouches)
        {

        }
    }


}
