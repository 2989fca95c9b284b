/*
 * Cleaning scores one point and destroys the zone's whole object.
 */
using UnityEngine;

public class InfectedZone : MonoBehaviour
{
    public void Clean(){
        ScoreManager.instance.points++;
        Destroy(gameObject);
    }
}
