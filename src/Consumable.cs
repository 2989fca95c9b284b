/*
 * Stores the icon object handed to Init on this component.
 */
using UnityEngine;

public class Consumable : MonoBehaviour
{
    GameObject icon;

    public void Init(GameObject icon){
        this.icon = icon;
    }
}
