/*
 * Holds its object a fixed height above a target each frame; Init must come before the first
 * Update, as the target starts null.
 */
using UnityEngine;

public class Hover : MonoBehaviour
{
    GameObject target;
    float offset;

    public void Init(GameObject target, float offset){
        this.target = target;
        this.offset = offset;
    }

    void Update(){
        transform.position = target.transform.position + Vector3.up * offset;
    }
}
