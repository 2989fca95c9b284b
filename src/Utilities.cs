/*
 * Loads a scene one second after a click sound and a fade-out spawned under Canvas; it also opens
 * an external website.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Utilities : MonoBehaviour
{

    public GameObject Fadeout_prefab;

    /// <summary>
    /// Holds the target scene between LoadScene and the delayed Load.
    /// </summary>
    string scene;
    public void LoadScene(string scene){
        this.scene = scene;
        AudioManager.instance.Play("click");
        Instantiate(Fadeout_prefab, GameObject.Find("Canvas").transform);
        Invoke("Load", 1);
    }

    void Load(){
        SceneManager.LoadScene(scene);
    }

    public void OpenZenvovanWebsite(){
        Application.OpenURL("https://www.zenvovan.example");
    }
}
