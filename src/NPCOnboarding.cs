/*
 * A tutorial person whose infection becomes 0 on receiving either gel or a mask.
 */
using UnityEngine;

public class NPCOnboarding : MonoBehaviour
{
    public int infection;

    public void GetGel(){
        infection = 0;
    }

    public void GetMask(){
        infection = 0;
    }
}
