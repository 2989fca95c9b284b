/*
 * Holds the street's prefab and icon arrays for lookup by object name, a send-home mode flag, and
 * a static instance set in Awake. Each lookup returns the first exact name match, or null when
 * none matches.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
    public static Controller instance;

    public bool sendinfectedhome;

    public GameObject[] prefabs;
    public GameObject[] icons;
    public GameObject[] usable_prefabs;
    public GameObject[] usable_icons;

    void Awake()
    {
        instance = this;
    }

    void Start(){
        // Nothing else starts the street's check.
        ScoreManager.instance.PeriodicCheck();
    }

    public GameObject GetPrefab(string name){
        return System.Array.Find(prefabs, prefab => prefab.name == name);
    }

    public GameObject GetIcon(string name){
        return System.Array.Find(icons, icon => icon.name == name);
    }

    public GameObject GetUsablePrefab(string name){
        return System.Array.Find(usable_prefabs, prefab => prefab.name == name);
    }

    public GameObject GetUsableIcon(string name){
        return System.Array.Find(usable_icons, icon => icon.name == name);
    }
}
