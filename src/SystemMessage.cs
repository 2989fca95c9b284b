/*
 * Shows a message through the Animator and hides it after DIALOG_TIME seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMessage : MonoBehaviour
{
    public static SystemMessage instance;
    const float DIALOG_TIME = 4.5f;

    public Text Message_txt;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public void ShowMessage(string message){
        gameObject.SetActive(true);
        Message_txt.text = message;
        // Cancelling first restarts the 4.5-second timer, so the previous message's Hide cannot
        // cut a new message short.
        CancelInvoke("Hide");
        GetComponent<Animator>().Play("ShowMessage");
        Invoke("Hide", DIALOG_TIME);
    }

    public void Hide(){
        GetComponent<Animator>().Play("Hide");
    }

    public void Dismiss(){
        CancelInvoke("Hide");
        GetComponent<Animator>().Play("Hide");
    }
}
