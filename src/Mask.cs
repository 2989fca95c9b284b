/*
 * Contains the first infected, uncontained NPC the mask collides with, then destroys itself and
 * the icon passed to Init; if nothing qualifies, both are destroyed after 1.5 seconds.
 */
using UnityEngine;

public class Mask : MonoBehaviour {
    private const float SELF_DESTRUCT_TIME = 1.5f;

    private GameObject icon;

    void Start() {
        // Invoke looks the method up by its string name, so renaming SelfDestruct silently stops
        // the timed removal.
        Invoke("SelfDestruct", SELF_DESTRUCT_TIME);
    }

    public void Init(GameObject icon) {
        this.icon = icon;
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == "people") {
            NPC npc = collision.gameObject.GetComponent<NPC>();
            if (npc.infected && !npc.contained) {
                npc.Contain();
                // Destroying right after Contain means each mask contains at most one NPC.
                SelfDestruct();
            }
        }
    }

    private void SelfDestruct() {
        Destroy(icon);
        Destroy(gameObject);
    }
}
