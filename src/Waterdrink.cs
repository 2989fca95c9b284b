/*
 * On hitting the Player-tagged object, calls DrinkWater and removes itself along with its icon;
 * other collisions do nothing.
 */
using UnityEngine;

public class Waterdrink : MonoBehaviour
{
    public GameObject icon;
    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Player>().DrinkWater();
            Destroy(icon);
            Destroy(this.gameObject);
        }
    }
}
