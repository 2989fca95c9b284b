// Stand-in for the game's score server, on a loopback port: it answers every request 200, and
// prints and keeps the path and form fields of each POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

public class ScoreServer
{
    public readonly string url;
    public readonly List<string> posts = new List<string>();
    readonly HttpListener listener = new HttpListener();

    public ScoreServer()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        listener.BeginGetContext(Answer, null);
    }

    void Answer(IAsyncResult result)
    {
        HttpListenerContext context = listener.EndGetContext(result);
        listener.BeginGetContext(Answer, null);
        if (context.Request.HttpMethod == "POST")
        {
            string post = context.Request.Url.AbsolutePath + " " + WebUtility.UrlDecode(new StreamReader(context.Request.InputStream).ReadToEnd());
            lock (posts) posts.Add(post);
            Console.WriteLine("server: " + post);
        }
        context.Response.Close("ok"u8.ToArray(), false);
    }
}
