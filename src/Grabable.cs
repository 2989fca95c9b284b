/*
 * Keeps the icon object given to Init on this grabbable item.
 */
using UnityEngine;

public class Grabable : MonoBehaviour
{
    GameObject icon;

    public void Init(GameObject icon){
        this.icon = icon;
    }
}
