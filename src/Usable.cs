/*
 * Applies a thrown item's effect based on its id. A mask contains an infected NPC that is not yet
 * contained, or masks an onboarding NPC at infection 2. Gel treats infection 1. Chlorine cleans an
 * infected zone it passes into. Only a successful use destroys the item and its icon.
 */
using UnityEngine;

public class Usable : MonoBehaviour
{
    public string id;

    GameObject icon;

    public void Init(GameObject icon){
        this.icon = icon;
    }

    /// <summary>
    /// Mask and gel act on solid collisions, while chlorine reacts in OnTriggerEnter and so needs a
    /// trigger overlap with the zone.
    /// </summary>
    private void OnCollisionEnter(Collision collision) {
        if (id == "mask"){
            if (collision.gameObject.tag == "people"){
                NPC npc = collision.gameObject.GetComponent<NPC>();
                // An uninfected or already contained NPC leaves the item in place.
                if (npc.infected && !npc.contained){
                    npc.Contain();
                    SelfDestruct();
                }
            }

            if (collision.gameObject.tag == "onboarding_npc"){
                NPCOnboarding npc = collision.gameObject.GetComponent<NPCOnboarding>();
                if (npc.infection == 2){
                    npc.GetMask();
                    SelfDestruct();
                }
            }
        }

        else if (id == "gel"){
            if (collision.gameObject.tag == "people"){
                NPC npc = collision.gameObject.GetComponent<NPC>();
                if (npc.infection == 1){
                    npc.GetGel();
                    SelfDestruct();
                }
            }

            if (collision.gameObject.tag == "onboarding_npc"){
                NPCOnboarding npc = collision.gameObject.GetComponent<NPCOnboarding>();
                if (npc.infection == 1){
                    npc.GetGel();
                    SelfDestruct();
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (id == "chlorine"){
            if (other.gameObject.tag == "infectedzone"){
                other.gameObject.GetComponent<InfectedZone>().Clean();
                SelfDestruct();
            }
        }
    }

    /// <summary>
    /// The icon comes from Init and is destroyed together with the item.
    /// </summary>
    private void SelfDestruct(){
        Destroy(icon);
        Destroy(this.gameObject);
    }
}
