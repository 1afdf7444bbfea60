// The two scenes of the game, built in code as the engine's editor would lay them out. Art is a
// blank placeholder: objects are named boxes, sprites and sounds are empty holders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.Register("menu", Menu);
        Host.Register("game", Game);
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static GameObject Ui(string name, Transform parent)
    {
        return Make(name, parent, 0, 0, 0, typeof(RectTransform));
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A thing on the ground with a 1 x 1 x 1 box standing on it.</summary>
    static GameObject Thing(string name, string tag, float x, float z, params Type[] types)
    {
        GameObject g = Make(name, null, x, 0, z, types);
        g.tag = tag;
        g.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        return g;
    }

    static Sprite[] Sprites(string name, int n)
    {
        Sprite[] s = new Sprite[n];
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = name + i };
        return s;
    }

    static void Menu()
    {
        Transform canvas = Ui("Canvas", null).transform;
        MenuManager mm = new GameObject("MenuManager").AddComponent<MenuManager>();
        mm.MainMenu = (RectTransform)Ui("MainMenu", canvas).transform;
        mm.LevelMenu = (RectTransform)Ui("LevelMenu", canvas).transform;
        mm.star = Sprites("star", 5);
        mm.blocked = new Sprite { name = "blocked" };
        mm.lvlButton = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            GameObject b = Ui("Level" + (i + 1), mm.LevelMenu);
            b.AddComponent<Image>().sprite = new Sprite { name = "level" };
            Ui("Image", b.transform).AddComponent<Image>();
            Label("Text", b.transform, (i + 1).ToString());
            mm.lvlButton[i] = b;
        }
        mm.textLoading = Label("Loading", canvas, "LOADING...").gameObject;
        mm.textLoading.GetComponent<Text>().enabled = false;
        mm.playerInfo.LevelMax = 9;
    }

    static Bar MakeBar(string name, Transform parent, Color color, int max)
    {
        Bar bar = Ui(name, parent).AddComponent<Bar>();
        bar.barColor = color;
        bar.pmax = max;
        bar.BarIndicator = Ui("BarIndicator", bar.transform);
        bar.BarIndicator.AddComponent<Image>();
        bar.BarBack = Ui("BarBack", bar.transform);
        bar.BarBack.AddComponent<Image>();
        return bar;
    }

    static BotController Creature(string name, string tag, string type, int health, float x, float z)
    {
        BotController bot = Thing(name, tag, x, z, typeof(Rigidbody), typeof(Animation), typeof(AudioSource)).AddComponent<BotController>();
        bot.botType = type;
        bot.healthMax = health;
        bot.runSpeed = 1;
        bot.a1 = new AudioClip { name = "a1" };
        bot.a2 = new AudioClip { name = "a2" };
        bot.heddog = Make("Head", bot.transform, 0, 0.5f, 0.7f);
        return bot;
    }

    static void Person(string name, string type, float x, float z)
    {
        ManAI man = Thing(name, "ai_man", x, z).AddComponent<ManAI>();
        man.typeName = type;
        man.healthMax = 10;
        man.runSpeed = 3;
    }

    static GameObject Node(string name, float x, float z, float turn)
    {
        GameObject n = Make(name, null, x, 0.5f, z, typeof(Renderer), typeof(BoxCollider));
        n.tag = "Node";
        n.transform.rotation = Quaternion.Euler(new Vector3(0, turn, 0));
        n.AddComponent<Waypoint>().possibleNodes = new GameObject[4];
        return n;
    }

    static AI Walker(string name, float x, float z)
    {
        GameObject w = Make(name, null, x, 0, z, typeof(Animator));
        w.tag = "Player";
        AI ai = w.AddComponent<AI>();
        ai.speed = 2;
        return ai;
    }

    /// <summary>
    /// The goat starts at L1TR (0, 0, 0) on odd levels, with apples, a MedKit, rat food, hydrants
    /// and graves ahead (+z); at L2TR (30, 0, 0) on even levels, with the people ahead. Creatures
    /// roam around (-30, 0, 10), the walkers' nodes stand around (-16, 0, -24).
    /// </summary>
    static void Game()
    {
        Transform canvas = Ui("Canvas", null).transform;
        GameObject gameScreen = Ui("GameScreen", canvas);
        GameObject gameMenu = Ui("GameMenu", canvas);
        GameObject pause = Ui("PauseScreen", canvas);
        GameObject win = Ui("WinScreen", canvas);
        Ui("Image", win.transform).AddComponent<Image>();
        GameObject lose = Ui("LoseScreen", canvas);

        GameObject gmObject = new GameObject("GameManager");
        GameManager gm = gmObject.AddComponent<GameManager>();
        PlayerController pc = gmObject.AddComponent<PlayerController>();
        gm.screenGame = gameScreen;
        gm.screenPause = pause;
        gm.screenWin = win;
        gm.screenLose = lose;
        gm.star = Sprites("star", 4);
        gm.gameURL = "http://localhost/goat";

        GameObject player = Thing("Player", "playercat", 0, 0, typeof(Rigidbody));
        player.GetComponent<BoxCollider>().isTrigger = true;
        player.GetComponent<Rigidbody>().drag = 4;
        PlayerTriggerCollider ptc = player.AddComponent<PlayerTriggerCollider>();
        ptc.rb = player.GetComponent<Rigidbody>();
        optimizeLOD lod = player.AddComponent<optimizeLOD>();
        lod.dist = 150;
        lod.iupd = 3;
        lod.on = true;
        Make("Goat", player.transform, 0, 0, 0, typeof(Animation));
        gm.PL = player;
        pc.player = player;
        pc.PTC = ptc;
        pc.trJump = Make("trJump", player.transform, 0, 2, 2).transform;
        pc.trForward = Make("trForward", player.transform, 0, 0, 2).transform;
        pc.trCenter = Make("trCenter", player.transform, 0, 0.5f, 0).transform;
        pc.runSpeed = 5;
        pc.turnSpeed = 2;
        pc.attackSpeed = 1;
        pc.jumpSpeed = 2;
        pc.healthMax = pc.energyMax = pc.foodMax = 100;
        pc.L1TR = Make("L1TR", null, 0, 0, 0).transform;
        pc.L2TR = Make("L2TR", null, 30, 0, 0).transform;
        pc.TRASH = Host.Prefab(Make("TRASH", null, 0, 0, 0));
        pc.btrash = true;

        pc.barHealth = MakeBar("barHealth", gameScreen.transform, Color.red, 0);
        pc.barEnergy = MakeBar("barEnergy", gameScreen.transform, Color.green, 0);
        pc.barFood = MakeBar("barFood", gameScreen.transform, new Color(1, 1, 0), 0);
        pc.barHealthE = MakeBar("barHealthE", win.transform, Color.red, 100);
        pc.barEnergyE = MakeBar("barEnergyE", win.transform, Color.green, 100);
        pc.barFoodE = MakeBar("barFoodE", win.transform, new Color(1, 1, 0), 100);
        pc.counterXP = Label("counterXP", gameScreen.transform, "0");
        pc.counterLEVEL = Label("counterLEVEL", gameScreen.transform, "1");
        pc.winXP = Label("winXP", win.transform, "");
        pc.evolveXP = Label("evolveXP", win.transform, "");
        pc.textmission = Label("textmission", pause.transform, "").gameObject;
        pc.TEXTMISS = Label("TEXTMISS", gameScreen.transform, "");
        pc.btnFood = Ui("btnFood", gameScreen.transform);
        pc.btnFood.SetActive(false);
        Ui("btnMis", gameScreen.transform);
        Ui("TUTOR1", gameScreen.transform).AddComponent<TutorSc>();
        Ui("JoyStick", gameScreen.transform).AddComponent<CreateOnAwake>().transform.localPosition = new Vector3(50, 50, 0);
        new GameObject("SingleJoyBack").AddComponent<GUITexture>();

        ShowHideUrls urls = new GameObject("Urls").AddComponent<ShowHideUrls>();
        urls.menu = new[] { pause, win, lose };
        urls.btn1 = Ui("btnUrlGame", canvas);
        urls.btn1.AddComponent<BtnUrl>();
        urls.btn2 = Ui("btnUrlMore", canvas);
        urls.btn2.AddComponent<BtnUrl>();
        pause.SetActive(false);
        win.SetActive(false);
        lose.SetActive(false);

        Transform sounds = new GameObject("Sounds").transform;
        foreach (string s in new[] { "soundWin", "soundEat", "soundCity", "soundJump", "soundPunch1", "soundCoin", "soundGoat",
            "soundHealth", "soundKick", "soundManScream", "soundOuch", "soundBack", "soundDeath", "soundCatDie" })
        {
            Make(s, sounds, 0, 0, 0, typeof(AudioSource));
        }

        GameObject camera = Make("Camera", null, -16, 30, -24, typeof(Camera));
        camera.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        CameraGUI gui = camera.AddComponent<CameraGUI>();
        gui.stats = true;
        gui.nextScene = "menu";
        gui.AI = Host.Prefab(Walker("Walker", 0, 0).gameObject);
        GameObject ground = Make("Ground", null, 0, -0.5f, 0);
        ground.tag = "Ground";
        ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        for (int i = 1; i <= 5; i++) Thing("Apple", "food", 0, 4 * i);
        Thing("MedKit", "food", -4, 4);
        Thing("RatFood", "foodr", 4, 4);
        for (int i = 1; i <= 10; i++)
        {
            Thing("Hydrant" + i, "crash_t1", -8, 4 * i).AddComponent<MissionCounter>();
            Thing("Grave" + i, "crash_t2", 8, 4 * i).AddComponent<MissionCounter>();
        }
        for (int i = 0; i < 4; i++) Thing("TR", "TR", -6 + 4 * i, -12);
        Thing("gdHouse", "gd", -4, 20);
        Thing("gdFarHouse", "gd", 300, 300);

        GameObject car = Thing("Car", "car", 4, -6);
        car.GetComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        CarTrigger trigger = Thing("CarTrigger", "Untagged", 14, -6).AddComponent<CarTrigger>();
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.car = Make("TriggerCar", null, 14, 0, -2);
        trigger.carm = new[] { Make("carMarker1", null, 14, 0, 0, typeof(Renderer)), Make("carMarker2", null, 14, 0, 2, typeof(Renderer)) };
        carAI driver = Make("DriverCar", null, 50, 0, -30, typeof(NavMeshAgent)).AddComponent<carAI>();
        driver.GetComponent<NavMeshAgent>().speed = 5;
        driver.target = Make("CarTarget", null, 50, 0, 30).transform;

        BotController dog = Creature("Dog", "dog", "dog", 20, -30, 10);
        HealthIndicator hi = Make("HealthBar", dog.transform, 0, 2, 0).AddComponent<HealthIndicator>();
        hi.botc = dog;
        hi.ind = new GameObject[5];
        hi.indb = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            hi.ind[i] = Make("pip" + i, hi.transform, i * 0.2f, 0, 0);
            hi.indb[i] = Make("pipBack" + i, hi.transform, i * 0.2f, 0, 0);
        }
        Creature("Rat", "rat", "dog2", 10, -30, 16);
        // the second box stays a trigger when the bird dies and its first box is switched off
        BoxCollider birdFood = Creature("Bird", "bird", "bird", 5, -24, 10).gameObject.AddComponent<BoxCollider>();
        birdFood.center = new Vector3(0, 0.5f, 0);
        birdFood.isTrigger = true;
        Creature("Cat", "cat", "cat", 10, -36, 10);

        string[] types = { "man", "hippie", "man", "man", "man", "man", "emo", "man", "man", "man" };
        for (int i = 0; i < 10; i++) Person(types[i] == "man" ? "Man" + i : types[i], types[i], 22 + 4 * (i % 5), 6 + 6 * (i / 5));
        for (int i = 0; i < 3; i++) Person("Police" + i, "police", 26 + 4 * i, 18);
        Person("ManDog", "dog", 38, 18);

        Node("Node0", -20, -28, 0);
        Waypoint traffic = Node("Node1", -20, -20, 90).GetComponent<Waypoint>();
        traffic.trafficNode = true;
        traffic.trafficLight = Make("TrafficLight", null, -21, 0, -19, typeof(Light));
        traffic.trafficLight.AddComponent<TrafficLight>();
        Node("Node2", -12, -20, 180).GetComponent<Waypoint>().actionNode = true;
        Node("Node3", -12, -28, 270);
        Walker("Walker1", -22, -30);
        Walker("ActionWalker", -22, -18).doesActions = true;
        TestAnim anim = Make("TestAnim", null, 10, 0, -20, typeof(Animator)).AddComponent<TestAnim>();
        anim.animator = anim.GetComponent<Animator>();
        anim.value = 2;
    }
}
