/*
 * Acts on named onboarding steps; only "hide shoot joystick" has an effect, hiding the joystick
 * hint.
 */
using UnityEngine;

public class Onboarding : MonoBehaviour
{
    public GameObject ShootJoystick_hint;

    public void Onboard(string step){
        if (step == "hide shoot joystick")
            ShootJoystick_hint.SetActive(false);
    }
}
