/*
 * Holds the run's counters and drives the end-of-game flow. Update copies the counters into their
 * Text labels every frame, so other code only changes the fields. After PeriodicCheck,
 * CheckForPeople runs every five seconds. When no NPC has infection 0, it switches Controller into
 * send-home mode and shrinks the scope. After that, once no NPC remains, it stops polling, fades
 * out and opens the score form. Posting the score leads through a dialog to the email form, and
 * posting the email leads back to the cover scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; an instance that wakes later replaces it.
    /// </summary>
    public static ScoreManager instance;

    public int points;
    public int healthy;
    public int infected;
    public int home;

    public Text Points_txt;
    public Text Healthy_txt;
    public Text Infected_txt;
    public Text Home_txt;

    public GameObject Fadeout_prefab;
    public GameObject SubmitScore_prefab;

    public GameObject SubmitEmailDialog;

    public Scope scope;

    public GameObject InfoPanel;
    /// <summary>
    /// Tracks whether InfoPanel is open; it starts false, so the first toggle opens the panel.
    /// </summary>
    private bool infopanel;

    void Awake()
    {
        instance = this;
    }

    private void Start(){
    }

    public void PeriodicCheck(){
        // The first check runs after five seconds, then every five seconds until CheckForPeople
        // cancels it; each further call schedules another repeating invoke.
        InvokeRepeating("CheckForPeople", 5.0f, 5.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Points_txt.text = points.ToString();
        Healthy_txt.text = healthy.ToString();
        Infected_txt.text = infected.ToString();
        Home_txt.text = home.ToString();  
    }

    public void SubmitScore(string alias){
        // Connectivity is checked first through a coroutine; without it, only a log line is
        // written and no dialog follows.
        StartCoroutine(NetAccess.Internet((bool connectivity) => {
            if (connectivity)
            {
                WWWForm form = new WWWForm();
                form.AddField("alias",alias);
                form.AddField("score",points);
                HTTPInterface.instance.POST("/register", form, Response);
            }
            else
            {
                Debug.Log("no internet");
            }
        }));
    }

    public void SubmitEmail(string email){
        StartCoroutine(NetAccess.Internet((bool connectivity) => {
            if (connectivity)
            {
                WWWForm form = new WWWForm();
                form.AddField("email",email);
                HTTPInterface.instance.POST("/email", form, End);
            }
            else
            {
                Debug.Log("no internet");
            }
        }));
    }

    /// <summary>
    /// The response code is not read; any reply shows the message and arms the dialog callback to
    /// open the email form.
    /// </summary>
    void Response(long code, string response){ 
        Debug.Log(response);
        DialogPanel.instance.ShowMessage("¡El Coronavirus no es un juego! #QuedateEnCasa");
        DialogPanel.instance.callback = () => {GetMail();};
    }

    public void GetMail(){
        SubmitEmailDialog.SetActive(true);
    }

    public void End(long code, string response){
        DialogPanel.instance.ShowMessage("¡Genial! Nos comunicaremos contigo.");
        DialogPanel.instance.callback = () => {BackToCover();};
    }

    void BackToCover(){
        AudioManager.instance.SetMusic("city");
        SceneManager.LoadScene("Coronavirus");
    }

    void CheckForPeople(){
        // First phase: the scan stops at the first NPC with infection 0; if none is found,
        // including when there are no NPCs, the mode flips.
        if (!Controller.instance.sendinfectedhome){
            NPC[] npcs = FindObjectsOfType<NPC>();
            bool nohealthypeople = true;
            foreach(NPC npc in npcs){
                if (npc.infection == 0){
                    nohealthypeople = false;
                    break;
                }
            }
            if (nohealthypeople){
                Debug.Log("No more healthy people");
                Controller.instance.sendinfectedhome = true;
                DialogPanel.instance.ShowMessage("Al parecer ya sólo quedan personas portadoras del Coronavirus en la calle. Será mejor que las mande a un hospital para que las atiendan adecuadamente.");
                scope.Reduce();
            }
        }
        else{
            NPC[] npcs = FindObjectsOfType<NPC>();
            // Second phase: it ends only when FindObjectsOfType finds no active NPC.
            if (npcs.Length == 0){
                CancelInvoke("CheckForPeople");
                DialogPanel.instance.ShowMessage("¡Lo logré! Todas las personas se encuentran en un lugar seguro. Será mejor que yo también regrese a mi casa. #QuédateEnCasa");
                Instantiate(Fadeout_prefab, GameObject.Find("Icons").transform);
                // The score form opens five seconds later.
                Invoke("Submit", 5.0f);

                AudioManager.instance.Play("shine");
            }
        }
    }

    public void ToggleInfoPanel(){
        infopanel = !infopanel;
        if (infopanel){
            InfoPanel.SetActive(true);
            AudioManager.instance.Play("alert");
            // A time scale of zero freezes physics and scaled timers, including the five-second
            // checks, while the panel is open.
            Time.timeScale = 0.0f;
        }
        else{
            InfoPanel.SetActive(false);
            AudioManager.instance.Play("click");
            Time.timeScale = 1.0f;
        }
    }

    void Submit(){
        SubmitScore_prefab.SetActive(true);
        SubmitScore_prefab.GetComponent<SubmitScore>().Init();
    }

}
