using UnityEngine;
using UnityEngine.UI;

public class DialogPanel : MonoBehaviour
{
    public static DialogPanel instance;

    public GameObject Panel;
    public Text Message_txt;

    public System.Action callback;

    void Awake()
    {
        instance = this;
    }

    public void ShowMessage(string text){
        Panel.SetActive(true);
        Message_txt.text = text;
    }

    public void Dismiss(){
        Panel.SetActive(false);
        // Cleared before it runs, so it runs once and may set the next one.
        System.Action action = callback;
        callback = null;
        action?.Invoke();
    }
}
