/*
 * Forwards a UI press to SendHome on the linked NPC.
 */
using UnityEngine;

public class SendHomeButton : MonoBehaviour
{
    public NPC npc;

    public void Press(){
        npc.SendHome();
    }

}
