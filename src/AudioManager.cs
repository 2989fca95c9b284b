/*
 * Keeps one persistent instance that plays clips looked up by name: one-shot sounds on one source,
 * music by setting the other source's clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioClip[] clips;
    public AudioSource sound;
    public AudioSource music;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Play(string name){
        sound.PlayOneShot(System.Array.Find(clips, clip => clip.name == name));
    }

    public void SetMusic(string name){
        music.clip = System.Array.Find(clips, clip => clip.name == name);
        music.Play();
    }
}
