/*
 * Global holder of vertical and horizontal steering values. Every physics step refreshes them from
 * the input axes or from a Gyro component, depending on the control mode.
 */
using UnityEngine;

public class MnInput : Singleton<MnInput>
{
    public float vertical;
    public float horizontal;

    public Control control;
    public Gyro gyro;

    void FixedUpdate()
    {
        if (control == Control.Mouse)
        {
            vertical = Input.GetAxis("Vertical");
            horizontal = Input.GetAxis("Horizontal");
        }
        else if (control == Control.Gyro)
        {
            // Gyro mode sets only horizontal. vertical keeps whatever SetVertical or the previous
            // mode last gave it.
            horizontal = gyro.curAc.x;
        }
    }

    /// <summary>
    /// In Mouse mode, the next FixedUpdate overwrites this value.
    /// </summary>
    public void SetVertical(float value)
    {
        vertical = value;
    }
    public void SetHorizontal(float value)
    {
        horizontal = value;
    }
}
