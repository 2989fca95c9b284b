/*
 * Drives the host through its text inputs and asserts on what it prints and on the live objects.
 * Each test restarts the host with the console redirected to a fresh writer, so a test's screen
 * holds everything printed since its own start. The score server is one static instance shared by
 * all tests, so its list of posts keeps growing and tests check only the last post or a change in
 * the count. Parallel runs are turned off because the engine's object list, the clock and the
 * console are all global.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The tests play the start program's scenes through its inputs, and read the screen.
public class GameTests
{
    static readonly ScoreServer server = new ScoreServer();
    readonly StringWriter screen = new();

    /// <summary>
    /// Returns the whole screen so far, not just what these inputs printed, so a DoesNotContain
    /// also covers earlier output.
    /// </summary>
    string Play(params string[] inputs)
    {
        foreach (string line in inputs) Program.Input(line);
        return screen.ToString();
    }

    /// <summary>
    /// Output is redirected before Start so the cover's scene header lands on this test's screen.
    /// </summary>
    string Cover(params string[] inputs)
    {
        System.Console.SetOut(screen);
        Program.Start(server.url);
        return Play(inputs);
    }

    /// <summary>
    /// Waiting a second covers the fade before the street loads. The website test shows the switch
    /// comes between 0.94 and 1.06 s after play.
    /// </summary>
    string Street(params string[] inputs) => Cover(new[] { "play", "wait 1" }.Concat(inputs).ToArray());

    // Sends every carrier home in send-home mode, then waits for the score panel.
    string End(params string[] inputs) =>
        Street(new[] { "wait 5.5", "walk 5 0", "home", "walk 0 5", "home", "walk -5 0", "home", "wait 10" }.Concat(inputs).ToArray());

    static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();
    static NPC Person(float x) => All<NPC>().First(n => n.transform.position.x == x);

    // Tells whether a usable prefab dropped on an object is still there.
    static bool Drop(string item, string at)
    {
        // The prefab sits under the hidden holder, so only this copy wakes. It is placed on the
        // first active object with that name and given six frames (five for 0.1 s plus the
        // trailing one).
        GameObject g = Object.Instantiate(Controller.instance.GetUsablePrefab(item), null);
        g.transform.position = GameObject.Find(at).transform.position;
        Program.Input("wait 0.1");
        return g;
    }

    [Fact]
    public void ThrowsTheSelectedItemWhereItAimsAndSelectsTheNext()
    {
        Assert.Contains("swoosh\nPoints: 1", Street("aim 1 0", "press", "release", "wait 0.5"));
        Assert.Equal("gel", All<ShootController>()[0].selected_item);
    }

    [Fact]
    public void PressWithNothingLeftShowsTheBlockedAimAndTheHintHides()
    {
        Street("release", "release", "release", "press");
        Assert.Equal("blockedaim", All<ShootController>()[0].indicator.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(GameObject.Find("ShootJoystickHint"));
    }

    [Fact]
    public void MaskIsLeftByAContainedPersonAndGoesWithItsIconAfterOneAndAHalfSeconds()
    {
        Street();
        Person(5).contained = true;
        Play("aim 1 0", "release", "wait 1.3");
        // Counting from the throw, the release frame plus the 1.3 s wait and its trailing frame
        // make 1.34 s. The next 0.32 s reaches 1.66 s, so the two checks fall on either side of
        // one and a half seconds.
        Assert.Single(All<Mask>());
        Play("wait 0.3");
        Assert.Empty(All<Mask>());
        Assert.Empty(All<Hover>());
    }

    [Fact]
    public void GelTreatsThePersonAtInfectionOneAndChlorineCleansTheZone()
    {
        string screen = Street("item 1", "aim 0 1", "release", "item 1", "aim 0 -1", "release", "wait 1");
        Assert.Contains("Points: 2", screen);
        Assert.DoesNotContain("Exception", screen);
        Assert.Null(GameObject.Find("InfectedZone"));
    }

    [Fact]
    public void UsableItemsWorkOnlyOnTheirTargets()
    {
        Street();
        Assert.True(Drop("gel", "Person") && Drop("chlorine", "Person") && Drop("gel", "Learner"));
        Assert.False(Drop("mask", "Learner"));
        Assert.True(Drop("mask", "Learner"));
        Assert.Equal(0, ScoreManager.instance.points);
    }

    [Fact]
    public void ScopeShowsAHealthyBubbleAndSendHomeButtonsOnlyInSendHomeMode()
    {
        Street("walk 5 0");
        Assert.False(Person(5).SendHomeButton.activeSelf);
        Play("walk 0 0", "wait 5", "walk 5 0");
        Assert.True(Person(5).SendHomeButton.activeSelf && !Person(5).Think.activeSelf);
        Person(-5).infected = false;
        Person(-5).infection = 0;
        Play("walk -5 0");
        Assert.True(Person(-5).Think.activeSelf);
    }

    /// <summary>
    /// The learner is not an NPC, so only the three carriers count as infected.
    /// </summary>
    [Fact]
    public void HudShowsTheCounts() => Assert.Contains("Points: 0\nHealthy: 0\nInfected: 3\nHome: 0\n", Street());

    [Fact]
    public void StreetCheckWaitsWhileAnyoneIsHealthyAndWhileTheGameIsPaused()
    {
        Street();
        Person(5).infection = 0;
        Play("wait 5.5");
        Person(5).infection = 2;
        Play("info", "wait 5", "info");
        Assert.False(Controller.instance.sendinfectedhome);
        Assert.Contains("Dialog: Al parecer", Play("wait 5"));
        Assert.DoesNotContain("Lo logré", Play("wait 5"));
    }

    /// <summary>
    /// Healthy is missing between these lines because a text prints only when its value changes,
    /// and sending an infected person home leaves the healthy count as it was.
    /// </summary>
    [Fact]
    public void SendsAPersonHome() => Assert.Contains("Points: 1\nInfected: 2\nHome: 1", Street("wait 5.5", "walk 5 0", "home"));

    [Fact]
    public void StreetEndsOnceNobodyIsLeftAndTheScoreIsSent()
    {
        Assert.Contains("Dialog: ¡Lo logré!", End());
        Assert.Contains("shine\nScore: 3", Play("submit", "ok"));
        // The server stub decodes the form, so the fields show as plain name=value pairs joined by
        // &. The score of 3 is the three points from sending each carrier home.
        Assert.Equal("/register alias=Sin nombre&score=3", server.posts.Last());
        Assert.NotNull(GameObject.Find("EmailPanel"));
    }

    [Fact]
    public void EmailIsSentWhenNotEmptyThenTheCoverComesBack()
    {
        // The trailing space is trimmed away, so the email is empty and nothing new is posted; the
        // last post is still the register.
        End("name Ana", "submit", "ok", "email ");
        Assert.Equal("/register alias=Ana&score=3", server.posts.Last());
        Assert.EndsWith("city\n== Coronavirus ==\n", Play("email a@b.c", "ok"));
        Assert.Equal("/email email=a@b.c", server.posts.Last());
    }

    [Fact]
    public void OmitAsksForTheEmailAndDismissGoesBackToTheCover()
    {
        int posts = server.posts.Count;
        Assert.EndsWith("== Coronavirus ==\n", End("omit", "ok", "dismiss"));
        Assert.Equal(posts, server.posts.Count);
    }

    [Fact]
    public void WithoutTheServerNothingIsSentAndNoDialogOpens()
    {
        int posts = server.posts.Count;
        End();
        // After the street ends, the address is switched to a loopback port where no server
        // answers, so the request made on submit fails.
        HTTPInterface.instance.url = "http://127.0.0.1:1";
        Assert.EndsWith("no internet\n", Play("submit", "ok"));
        Assert.Equal(posts, server.posts.Count);
    }

    [Fact]
    public void InfoPanelPausesAndResumes()
    {
        Assert.EndsWith("alert\n", Street("info"));
        Assert.Equal(0, Time.timeScale);
        Assert.EndsWith("click\n", Play("info"));
    }

    [Fact]
    public void SystemMessageHidesAfterItsFullTimeOrWhenDismissed()
    {
        Street();
        SystemMessage message = SystemMessage.instance;
        message.ShowMessage("a");
        Play("wait 3");
        message.ShowMessage("b");
        Play("wait 3");
        Assert.Equal("ShowMessage", message.GetComponent<Animator>().state);
        // Timings count from the latest ShowMessage: 3.02 s after "b" it still shows, and 4.64 s
        // after it has hidden.
        Play("wait 1.6");
        Assert.Equal("Hide", message.GetComponent<Animator>().state);
        message.ShowMessage("c");
        message.Dismiss();
        Assert.Equal("Hide", message.GetComponent<Animator>().state);
    }

    [Fact]
    public void SelfDestructRemovesItsObjectInTimeOrWhenCalled()
    {
        Street();
        GameObject fade = Object.Instantiate(ScoreManager.instance.Fadeout_prefab, null);
        Play("wait 1.1");
        // This is 1.12 s after the fade was made, past its one-second time.
        Assert.False(fade);
        fade = Object.Instantiate(ScoreManager.instance.Fadeout_prefab, null);
        fade.GetComponent<SelfDestruct>().SelfDestroy();
        Assert.False(fade);
    }

    [Fact]
    public void UtilitiesOpenTheWebsiteAndChangeSceneAfterTheFade()
    {
        Assert.Contains("open https://www.zenvovan.example", Cover("web"));
        Assert.DoesNotContain("Street", Play("play", "wait 0.9"));
        Assert.Contains("Street", Play("wait 0.1"));
    }

    [Fact]
    public void WaterIsDrunkOnTouchingThePlayerOnly()
    {
        Assert.DoesNotContain("Exception", Street("aim 1 1", "release", "wait 1"));
        Assert.NotNull(GameObject.Find("Water"));
        // Walking onto the water's spot at (3, 0, 3) makes the player touch it.
        Play("walk 3 3");
        Assert.Equal(1, ScoreManager.instance.points);
    }

    [Fact]
    public void ScrollingButtonWrapsAboveTheTop()
    {
        Cover("wait 0.7");
        Assert.Equal(650, GameObject.Find("Button").transform.position.y);
    }
}
