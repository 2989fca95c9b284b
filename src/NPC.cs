/*
 * Counts a person into the score manager's healthy or infected tally at Start, by whether
 * infection is 0. It scores one point when the person is contained or sent home.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public bool infected;
    public bool contained;
    // 0 is healthy.
    public int infection;

    public GameObject Think;
    public GameObject SendHomeButton;

    void Start(){
        if (infection == 0)
            ScoreManager.instance.healthy++;
        else
            ScoreManager.instance.infected++;
    }

    public void Contain(){
        contained = true;
        ScoreManager.instance.points++;
    }

    // The person stays a carrier, so the street can still end.
    public void GetGel(){
        Contain();
    }

    public void SendHome(){
        // The tally taken back depends on infection now, not at Start.
        if (infection == 0)
            ScoreManager.instance.healthy--;
        else
            ScoreManager.instance.infected--;
        ScoreManager.instance.home++;
        ScoreManager.instance.points++;
        Destroy(gameObject);
    }
}
