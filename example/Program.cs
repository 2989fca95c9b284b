// The host, the engine's part: it builds the scenes, runs frames and hands each input to the scripts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Takes the score server address from the first argument, or else starts a local server and
    /// uses its address; each line read from standard input until it ends becomes one input.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : new ScoreServer().url);
        for (string line; (line = Console.ReadLine()) != null;) Input(line);
    }

    /// <summary>
    /// Builds the persistent audio and network objects, then loads the cover scene through Build.
    /// </summary>
    public static void Start(string url)
    {
        // A new start clears the last one.
        foreach (GameObject g in Engine.objects.ToList()) UnityEngine.Object.Destroy(g);
        // Time.timeScale is static, so a pause left by an earlier run would otherwise freeze every
        // frame of this one.
        Time.timeScale = 1;
        Engine.Load = Build;
        // Its Awake runs inside Add and marks the object kept, so it and its Music child outlive
        // every LoadScene.
        var audio = Add<AudioManager>("AudioManager");
        audio.clips = new[] { "city", "click", "swoosh", "shine", "alert" }.Select(n => new AudioClip { name = n }).ToArray();
        audio.sound = audio.gameObject.AddComponent<AudioSource>();
        audio.music = Add<AudioSource>("Music", audio.transform);
        Add<HTTPInterface>("HTTPInterface").url = url;
        SceneManager.LoadScene("Coronavirus");
    }

    public static void Input(string line)
    {
        // Only the first space splits, so the argument keeps any inner spaces: "name A B" sets the
        // name to "A B". Trimming first turns "email " into a bare command with an empty argument.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        // Parses the i-th space-separated number of the argument with a dot as the decimal point:
        // for "walk 5 0", N(0) is 5 and N(1) is 0.
        float N(int i) => float.Parse(arg.Split(' ')[i], CultureInfo.InvariantCulture);
        // A missing object or a missing or bad number throws, and only the message is printed.
        // Find throws because it indexes an empty array.
        try
        {
            switch (words[0])
            {
                case "play": Find<Utilities>().LoadScene("Street"); break;
                case "web": Find<Utilities>().OpenZenvovanWebsite(); break;
                // Runs the given seconds as 0.02 s frames, plus the frame that follows every
                // input.
                case "wait": Engine.Run(N(0)); break;
                case "walk": Find<Player>().transform.position = new Vector3(N(0), 0, N(1)); break;
                case "aim": Find<FloatingJoystick>().Horizontal = N(0); Find<FloatingJoystick>().Vertical = N(1); break;
                // Indexes the buttons in the order Build adds them: 0 mask, 1 gel, 2 chlorine.
                case "item": Find<Player>().InventoryUI[(int)N(0)].Press(); break;
                case "press": Find<ShootController>().Press(); break;
                case "release": Find<ShootController>().Shoot(); Find<ShootController>().Release(); break;
                case "home": Find<SendHomeButton>().Press(); break;
                case "info": ScoreManager.instance.ToggleInfoPanel(); break;
                case "ok": DialogPanel.instance.Dismiss(); break;
                case "name": Find<SubmitScore>().Name_input.text = arg; break;
                case "submit": Find<SubmitScore>().Submit(); break;
                case "omit": Find<SubmitScore>().Omit(); break;
                case "email": Find<SubmitScore>().Email_input.text = arg; Find<SubmitScore>().SubmitEmail(); break;
                case "dismiss": Find<SubmitScore>().Dismiss(); break;
            }
        }
        catch (Exception e) { Console.WriteLine(e.Message); }
        // Every input, a failed one too, ends with one frame, so objects the command made get
        // Start and a first Update.
        Engine.Run(0.02f);
    }

    // The first one shown.
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>()[0];

    static GameObject New(string name, Transform parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.SetParent(parent);
        return g;
    }

    /// <summary>
    /// Returns the component, not the object; its Awake has already run if the object is active.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => New(name, parent).AddComponent<T>();

    /// <summary>
    /// Scripts on an inactive object get no Awake, Start or Update, and Find does not see them
    /// until the object is shown.
    /// </summary>
    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    static GameObject Body(string name, string tag, Vector3 at, params Type[] types)
    {
        GameObject g = New(name, null, types.Append(typeof(Collider)).ToArray());
        g.tag = tag;
        g.transform.position = at;
        return g;
    }

    /// <summary>
    /// SceneManager.LoadScene calls this after the unkept root objects are gone. The cover and the
    /// street share only the prefab holder and the fade.
    /// </summary>
    static void Build(string scene)
    {
        Console.WriteLine("== " + scene + " ==");
        // Prefabs stand under an inactive holder, out of the scene.
        Transform prefabs = Hidden(New("Prefabs", null)).transform;
        GameObject fade = New("Fadeout", prefabs, typeof(Animator), typeof(SelfDestruct));
        // The fade removes itself one second after it is made.
        fade.GetComponent<SelfDestruct>().inTime = true;
        fade.GetComponent<SelfDestruct>().time = 1;
        // The cover holds only a canvas, the utilities and one button, and returns before any
        // street object is made.
        if (scene == "Coronavirus")
        {
            var canvas = New("Canvas", null, typeof(RectTransform)).GetComponent<RectTransform>();
            canvas.rect = new Rect { width = 800, height = 600 };
            Add<Utilities>("Utilities").Fadeout_prefab = fade;
            var button = New("Button", canvas, typeof(RectTransform), typeof(test)).GetComponent<RectTransform>();
            button.rect = new Rect { width = 200, height = 50 };
            button.localPosition = new Vector3(400, 300, 0);
            return;
        }

        var manager = Add<ScoreManager>("ScoreManager");
        manager.Points_txt = Add<Text>("Points");
        manager.Healthy_txt = Add<Text>("Healthy");
        manager.Infected_txt = Add<Text>("Infected");
        manager.Home_txt = Add<Text>("Home");
        manager.Fadeout_prefab = fade;
        manager.InfoPanel = Hidden(New("InfoPanel", null));
        Transform icons = New("Icons", null).transform;

        string[] items = { "mask", "gel", "chlorine" };
        GameObject Prefab(string id, Type kind) => New(id, prefabs, typeof(Rigidbody), typeof(Collider), typeof(Grabable), kind);
        var controller = Add<Controller>("Controller");
        controller.prefabs = new[] { Prefab("mask", typeof(Mask)) };
        controller.usable_prefabs = items.Select(id => Prefab(id, typeof(Usable))).ToArray();
        foreach (GameObject p in controller.usable_prefabs) p.GetComponent<Usable>().id = p.name;
        controller.usable_icons = items.Select(id => New(id, prefabs, typeof(Hover))).ToArray();
        controller.icons = controller.usable_icons.Take(1).ToArray();

        Player player = Body("Player", "Player", new Vector3(0, 0, 0), typeof(Player)).GetComponent<Player>();
        // The scope is a trigger of radius 3 riding on the player. It touches a body whose centre
        // is nearer than 3 + 0.5, so from the origin none of the carriers, 5 units out, is in
        // reach until the player walks to one.
        Collider scope = New("Scope", player.transform, typeof(Collider), typeof(Scope)).GetComponent<Collider>();
        scope.isTrigger = true;
        scope.radius = 3;
        manager.scope = scope.GetComponent<Scope>();

        var shoot = Add<ShootController>("ShootController");
        shoot.player = player.transform;
        shoot.force = 500;
        shoot.joystick = Add<FloatingJoystick>("ShootJoystick");
        shoot.indicator = New("Indicator", shoot.transform, typeof(SpriteRenderer)).transform;
        New("_source", shoot.indicator);
        shoot.Selector = Hidden(New("Selector", shoot.transform, typeof(SpriteRenderer)));
        shoot.aim_sprite = new Sprite { name = "aim" };
        shoot.blockedaim_sprite = new Sprite { name = "blockedaim" };
        shoot.onboarding = Add<Onboarding>("Onboarding");
        shoot.onboarding.ShootJoystick_hint = New("ShootJoystickHint", null);

        Transform inventory = New("Inventory", null).transform;
        foreach (string id in items)
        {
            // Each button sits in its own Slot under Inventory, and the item list and the button
            // list grow side by side.
            var button = Add<ItemButton>(id, New("Slot", inventory).transform);
            button.item = id;
            button.shootController = shoot;
            player.Inventory.Add(id);
            player.InventoryUI.Add(button);
        }
        player.InventoryUI[0].Press();

        // Carriers: the one at infection 1 takes gel.
        foreach ((float x, float z, int infection) in new[] { (5, 0, 2), (0, 5, 1), (-5, 0, 2) })
        {
            // Carriers stand at (5, 0), (0, 5) and (-5, 0) on the ground, 5 units from the
            // player's start.
            NPC npc = Body("Person", "people", new Vector3(x, 0, z), typeof(NPC)).GetComponent<NPC>();
            npc.infected = true;
            npc.infection = infection;
            npc.Think = Hidden(New("Think", npc.transform));
            npc.SendHomeButton = Hidden(New("SendHome", npc.transform, typeof(SendHomeButton)));
            npc.SendHomeButton.GetComponent<SendHomeButton>().npc = npc;
        }
        Body("InfectedZone", "infectedzone", new Vector3(0, 0, -5), typeof(InfectedZone)).GetComponent<Collider>().isTrigger = true;
        Body("Water", "Untagged", new Vector3(3, 0, 3), typeof(Waterdrink)).GetComponent<Waterdrink>().icon = New("WaterIcon", icons);
        Body("Learner", "onboarding_npc", new Vector3(-5, 0, -5), typeof(NPCOnboarding)).GetComponent<NPCOnboarding>().infection = 2;

        var dialog = Add<DialogPanel>("DialogPanel");
        dialog.Panel = New("Panel", dialog.transform);
        dialog.Message_txt = Add<Text>("Dialog", dialog.Panel.transform);
        // The text is added while the panel is still shown and the panel is hidden after, so a
        // message reaches the screen only once ShowMessage reactivates the panel.
        Hidden(dialog.Panel);
        var message = New("SystemMessage", null, typeof(Animator), typeof(SystemMessage)).GetComponent<SystemMessage>();
        message.Message_txt = Add<Text>("System", message.transform);

        var score = Add<SubmitScore>("ScorePanel");
        score.Score_txt = Add<Text>("Score", score.transform);
        score.Name_input = Add<InputField>("Name", score.transform);
        // The panel is built active so its Awake runs now, then hidden.
        manager.SubmitScore_prefab = Hidden(score.gameObject);
        var email = Add<SubmitScore>("EmailPanel");
        email.Email_input = Add<InputField>("Email", email.transform);
        manager.SubmitEmailDialog = Hidden(email.gameObject);
    }
}
