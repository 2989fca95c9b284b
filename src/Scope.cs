/*
 * Acts as a trigger zone that shows NPC UI while a collider tagged people is inside it. The Think
 * object appears for people who are not infected and have infection 0. The send-home button
 * appears once Controller's sendinfectedhome flag is set. Reduce shrinks the zone, and
 * ScoreManager calls it when that flag is turned on.
 */
using UnityEngine;

public class Scope : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "people")
        {
            if (!other.GetComponent<NPC>().infected && other.GetComponent<NPC>().infection == 0){
                if (other.GetComponent<NPC>().Think != null){
                    other.GetComponent<NPC>().Think.SetActive(true);
                }
            }

            if (Controller.instance.sendinfectedhome)
                if (other.GetComponent<NPC>().SendHomeButton != null)
                    other.GetComponent<NPC>().SendHomeButton.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "people")
        {
            // Exit hides Think for any NPC that is not infected, whatever its infection level.
            if (!other.GetComponent<NPC>().infected){
                if (other.GetComponent<NPC>().Think != null){
                    other.GetComponent<NPC>().Think.SetActive(false);
                }
            }
            if (Controller.instance.sendinfectedhome)
                if (other.GetComponent<NPC>().SendHomeButton != null)
                    other.GetComponent<NPC>().SendHomeButton.SetActive(false);
        }
    }

    public void Reduce(){
        transform.localScale = new Vector3(0.7f,0.7f,0.7f);
    }
}
