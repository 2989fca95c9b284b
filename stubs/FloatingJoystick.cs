// Stand-in for the floating joystick of a third-party UI asset: the host sets where it points.
using UnityEngine;

public class FloatingJoystick : MonoBehaviour
{
    public float Horizontal;
    public float Vertical;
}
