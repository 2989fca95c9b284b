/*
 * Destroys its GameObject after time seconds when inTime is set; otherwise it is destroyed only
 * when SelfDestroy is called.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public bool inTime;
    public float time;
    
    private void Start() {
        if (inTime){
            Invoke("SelfDestroy", time);
        }
    }

    public void SelfDestroy(){
        Destroy(this.gameObject);
    }
}
