/*
 * On-screen joystick. Fixed keeps the stick where it is placed; Dynamic moves it to where the
 * touch begins.
 */
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
    public enum JoystickMode
    {
        Fixed = 0,
        Dynamic = 1,
    }
}
