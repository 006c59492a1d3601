// The game's scenes, built as the Unity editor would hold them: only the objects and references that
// the scripts use, no art. The battle world lies at height 111, above the depth 110 that a swallowed
// object sinks to.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders["battle"] = Battle;
        SceneManager.builders["mainGamePlay"] = () => Level(true);
        for (int i = 1; i <= 10; i++)
            SceneManager.builders[i.ToString()] = () => Level(false);
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject Ui(string name, Transform parent, bool shown = true)
    {
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent);
        g.SetActive(shown);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "", bool shown = true)
    {
        var label = Ui(name, parent, shown).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(1, count).Select(make).ToArray();

    static Collider Body(GameObject g, float radius, bool trigger = false)
    {
        var c = g.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    // A hole: its trigger, name, crown (hidden) and particles.
    static GameObject Hole(string name, float x, float z)
    {
        var g = Make(name, null, x, 111f, z);
        Body(g, 1f, true);
        Make("Name", g.transform, x, 112f, z).AddComponent<TextMesh>();
        Make("Crown", g.transform, x, 113f, z).SetActive(false);
        Make("Particles", g.transform, x, 111f, z).AddComponent<ParticleSystem>();
        return g;
    }

    static void Store(Transform canvas)
    {
        Make("Purchaser", null, 0f, 0f, 0f, "Purchaser").AddComponent<Purchaser>();
        Ui("RemoveAdsButton", canvas);
        new GameObject("PopulateInappButton").AddComponent<PopulateInappButton>();
    }

    static void Battle()
    {
        var canvas = Ui("Canvas", null).transform;
        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.mainPanel = Ui("MainPanel", canvas);
        gm.inputField = Ui("NameField", gm.mainPanel.transform).AddComponent<InputField>();
        gm.inputField.onEndEdit = gm.ChangePlayerName;
        foreach (var (name, colour) in new[] { ("Red", new Color(1f, 0f, 0f)), ("Green", new Color(0f, 1f, 0f)), ("Blue", new Color(0f, 0f, 1f)) })
            Ui(name, gm.mainPanel.transform).AddComponent<Image>().color = colour;
        Ui("PlayButton", gm.mainPanel.transform);
        gm.gameplayPanel = Ui("GameplayPanel", canvas, false);
        gm.timerText = Label("TimerText", gm.gameplayPanel.transform);
        gm.scoreText = Many(4, i => Label("Row" + i, gm.gameplayPanel.transform));
        Ui("PauseButton", gm.gameplayPanel.transform);
        gm.eliminatedText = Label("EliminatedText", canvas, "", false);
        gm.pausePanel = Ui("PausePanel", canvas, false);
        Ui("ResumeButton", gm.pausePanel.transform);
        gm.gameoverPanel = Ui("GameoverPanel", canvas, false);
        gm.statusText = Label("StatusText", gm.gameoverPanel.transform);
        gm.finalScoreTexts = Many(8, i => Label("Final" + i, gm.gameoverPanel.transform));
        gm.homeButton = Ui("HomeButton", gm.gameoverPanel.transform, false);
        gm.replayButton = Ui("ReplayButton", gm.gameoverPanel.transform, false);
        gm.dirImages = Many(7, i => (RectTransform)Ui("Arrow" + i, canvas, false).transform);
        gm.scoreList = new int[8];
        gm.namesList = new string[8];
        gm.enemyNames = new[] { "Alex", "Bo", "Cleo", "Dan", "Eve", "Finn", "Gus" };
        gm.playerMaterial = new Material();

        var p = Hole("Player", 0f, 0f).AddComponent<PlayerController>();
        p.gameObject.AddComponent<Renderer>().material = gm.playerMaterial;
        p.enabled = false;
        p.hole = p.transform;
        p.speed = 8f;
        p.nameText = p.GetComponentInChildren<TextMesh>();
        p.crown = p.transform.GetChild(1).gameObject;
        gm.player = p;

        var points = Make("WanderPoints", null, 0f, 111f, 0f).transform;
        foreach (var (x, z) in new[] { (-20f, -20f), (20f, -20f), (-20f, 20f), (20f, 20f), (0f, 25f), (0f, -25f), (25f, 0f), (-25f, 0f) })
            Make("Point", points, x, 111f, z);
        var starts = new[] { (5f, 10f), (15f, -5f), (5f, -15f), (-5f, -15f), (-15f, -5f), (-5f, 10f), (0f, 15f) };
        var enemies = Many(7, i =>
        {
            var (x, z) = starts[i - 1];
            var e = Hole("Enemy" + i, x, z).AddComponent<EnemyController>();
            e.gameObject.AddComponent<NavMeshAgent>();
            e.enabled = false;
            e.hole = e.transform;
            e.randPoints = points;
            e.nameText = e.GetComponentInChildren<TextMesh>();
            e.crown = e.transform.GetChild(1).gameObject;
            e.eyeLeft = Make("EyeLeft", e.transform, x - 0.3f, 111.5f, z).transform;
            e.eyeRight = Make("EyeRight", e.transform, x + 0.3f, 111.5f, z).transform;
            return e;
        });
        (gm.enemy1, gm.enemy2, gm.enemy3, gm.enemy4, gm.enemy5, gm.enemy6, gm.enemy7) = (enemies[0], enemies[1], enemies[2], enemies[3], enemies[4], enemies[5], enemies[6]);
        gm.enemyTransforms = enemies.Select(e => e.transform).ToArray();

        // Things to swallow: a grid over the ground, a row of food east of the player and a crate south of it.
        string[] kinds = { "Small", "ExtraSmall", "Small", "Medium", "Small", "Large", "Tree", "ExtraLarge" };
        float[] radii = { 0.5f, 0.3f, 0.5f, 1f, 0.5f, 1.5f, 0.5f, 2f };
        for (int i = 0; i < 64; i++)
        {
            int k = (i + i / 8) % 8;
            Body(Make(kinds[k], null, -17.5f + 5f * (i % 8), 111f, -17.5f + 5f * (i / 8), kinds[k]), radii[k]);
        }
        for (int i = 1; i <= 4; i++)
            Body(Make("Food" + i, null, 3f * i + 1f, 111f, 0f, "Small"), 0.5f);
        Body(Make("Crate", null, 0f, 111f, -5f, "Medium"), 1f);

        var cam = Make("Main Camera", null, 0f, 126f, 15f, "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 20f;
        cam.AddComponent<CamController>().player = p.transform;

        // Traffic: three spawners with their cars, and a walker.
        gm.sp = Make("CarSpawn", null, 0f, 111f, 0f).AddComponent<carSpawn>();
        var corners = new[] { (30f, 30f), (30f, -30f), (-30f, -30f), (-30f, 30f) };
        foreach (var (x, z) in corners)
            Make("Waypoint", gm.sp.transform, x, 111f, z);
        gm.sp.spawnPoint = gm.sp.transform.GetChild(0);
        gm.sp.noOfInstances = 3;
        gm.sp.spawnObject = Host.Prefab(new GameObject("Car"));
        gm.sp.spawnObject.AddComponent<car>().speed = 10f;
        gm.sp1 = new GameObject("CarSpawn1").AddComponent<carSpawn1>();
        gm.sp1.spawnPoints = corners.Select(c => Make("Stop", null, c.Item1 + 5f, 111f, c.Item2 + 5f)).ToArray();
        gm.sp1.spawnObject = Host.Prefab(new GameObject("Car1"));
        gm.sp1.spawnObject.AddComponent<car1>().speed = 10f;
        gm.sp2 = new GameObject("CarSpawn2").AddComponent<carSpawn2>();
        gm.sp2.spawnPoints = corners.Select(c => Make("Stop", null, c.Item1 - 5f, 111f, c.Item2 - 5f)).ToArray();
        gm.sp2.spawnObject = Host.Prefab(new GameObject("Car2"));
        gm.sp2.spawnObject.AddComponent<car2>().speed = 10f;
        var path = Make("HumanPath", null, 0f, 111f, 0f).transform;
        foreach (var (x, z) in corners)
            Make("Waypoint", path, x / 3f, 111f, z / 3f);
        Make("Human", path, 10f, 111f, 10f).AddComponent<Human>().speed = 2f;

        Store(canvas);
    }

    // mainGamePlay (with its menu), or a level: the same play, with main's panel hidden.
    static void Level(bool menu)
    {
        var canvas = Ui("Canvas", null).transform;
        var m = new GameObject("Main").AddComponent<main>();
        m.again = m;
        m.mainPanel = Ui("MainPanel", canvas, menu);
        m.highScore = Label("BestText", m.mainPanel.transform);
        m.changePanel = Ui("ChangePanel", m.mainPanel.transform, false);
        m.changeTxt = Label("ChangeText", m.mainPanel.transform, "Change Color");
        m.Check = Many(8, i => Ui("Check" + i, m.changePanel.transform));
        m.player = Many(8, i => new Color(i / 8f, 1f - i / 8f, 0.5f));
        m.playerColor = new Material();
        m.pauseBtn = Ui("PauseButton", canvas, false);
        m.pausePanel = Ui("PausePanel", canvas, false);
        m.controlPanel = Ui("ControlPanel", canvas);
        m.controller = Ui("Controller", canvas, false);

        var hole = Make("Hole", null, 0f, 0f, 0f);
        Body(hole, 2f, true);
        var body = Make("Body", null, 0f, -1f, 0f).AddComponent<Rigidbody>();
        body.useGravity = false;
        hole.AddComponent<onTrigger>().g = body;
        foreach (var (name, x, z) in new[] { ("Box1", 5f, 0f), ("Box2", 0f, 6f), ("Box3", -7f, 0f) })
            Body(Make(name, null, x, 0f, z, "aboveGround"), 0.5f);
        Body(Make("Taxi", null, 0f, 0f, -8f, "cars"), 0.5f);
        Body(Make("Rock", null, 8f, 0f, 8f), 0.5f);
        var q = Make("Quad", null, 0f, 0f, 0f);
        q.AddComponent<Renderer>().material = new Material();
        q.AddComponent<quad>();
        if (!menu)
            return;

        var sel = new GameObject("GameModeSelection").AddComponent<gameModeSelection>();
        sel.selectionPanel = Ui("SelectionPanel", m.mainPanel.transform);
        sel.freerunBtn = Ui("FreerunButton", sel.selectionPanel.transform);
        sel.lvlSlecBtn = Ui("LevelButton", sel.selectionPanel.transform);
        sel.lvlSlecPanel = Ui("LevelPanel", m.mainPanel.transform, false);
        sel.unlock = Many(10, i => Ui("Lock" + i, sel.lvlSlecPanel.transform));
        sel.freerunMainPanel = Ui("FreerunPanel", m.mainPanel.transform, false);
        sel.playBtn = Ui("PlayButton", sel.freerunMainPanel.transform, false);
        sel.changeBtn = Ui("ChangeButton", sel.freerunMainPanel.transform, false);

        new GameObject("CrossPromo").AddComponent<crosspromostart>();
        var banner = Ui("Banner", canvas).AddComponent<crosspromobanner>();
        Ui("BannerImage", banner.transform);
        Ui("BannerClose", banner.transform);
        var big = Ui("BigBanner", canvas).AddComponent<crosspromobannerbig>();
        big.button = Ui("BigBannerButton", big.transform).AddComponent<Button>();
        big.button.gameObject.AddComponent<Image>();
        Ui("BigBannerClose", big.transform);

        Store(canvas);
        Ui("PurchaseTesting", canvas).AddComponent<PurchaseTesting>().purchaseTxt = Label("PurchaseText", canvas);
    }
}
