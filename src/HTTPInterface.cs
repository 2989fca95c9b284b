/*
 * Keeps one persistent object holding the score server address. POST sends a form to a path
 * appended to that address and hands the status code and body to the callback. NetAccess requests
 * the bare address and reports whether it could be reached.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class HTTPInterface : MonoBehaviour
{
    public static HTTPInterface instance;

    // The score server's address, a setting of the scene.
    public string url;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void POST(string path, WWWForm form, Action<long, string> callback){
        StartCoroutine(Post(path, form, callback));
    }

    IEnumerator Post(string path, WWWForm form, Action<long, string> callback){
        // The path is appended as it stands, so "/register" lands right after the address.
        UnityWebRequest request = UnityWebRequest.Post(url + path, form);
        yield return request.SendWebRequest();
        callback(request.responseCode, request.downloadHandler.text);
    }
}

public static class NetAccess
{
    public static IEnumerator Internet(Action<bool> action){
        UnityWebRequest request = UnityWebRequest.Get(HTTPInterface.instance.url);
        yield return request.SendWebRequest();
        action(!request.isNetworkError);
    }
}
