/*
 * Holds a screen rectangle with a pressed flag; assigning a new Region always clears the flag.
 */
using UnityEngine;

public class TouchRegion
{
    private Rect rc_;
    private bool isPressed_;

    public TouchRegion()
    {
        this.isPressed_ = false;
    }

    public Rect Region
    {
        get { return rc_; }
        set
        {
            rc_ = value;
            isPressed_ = false;
        }
    }

    public bool Pressed
    {
        get { return isPressed_; }
        set { isPressed_ = value; }
    }
}
