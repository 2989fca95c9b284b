/*
 * Backs the score form. Init shows ScoreManager's points and brings the form to the front. Its
 * buttons submit the score, skip to the email prompt, send an email, or return to the cover scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SubmitScore : MonoBehaviour
{

    public Text Score_txt;
    public InputField Name_input;
    public InputField Email_input;



    public void Init(){
        Score_txt.text = ScoreManager.instance.points.ToString();
        transform.SetAsLastSibling();
    }

    public void Submit(){
        // An empty name is sent under a fixed placeholder alias.
        if (Name_input.text == "")
            ScoreManager.instance.SubmitScore("Sin nombre");
        else
            ScoreManager.instance.SubmitScore(Name_input.text);
        Destroy(this.gameObject);
    }

    public void Omit(){
        Debug.Log("Omit");
        DialogPanel.instance.ShowMessage("¡El Coronavirus no es un juego! #QuedateEnCasa");

        DialogPanel.instance.callback = () => {ScoreManager.instance.GetMail();};

        Destroy(this.gameObject);
    }

    public void SubmitEmail(){
        // An empty email keeps the form open and sends nothing.
        if (Email_input.text != ""){
            ScoreManager.instance.SubmitEmail(Email_input.text);
            Destroy(this.gameObject);
        }
    }

    public void Dismiss(){
        AudioManager.instance.SetMusic("city");
        SceneManager.LoadScene("Coronavirus");
        Destroy(this.gameObject);
    }
}
