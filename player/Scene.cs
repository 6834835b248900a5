/*
 * Builds the whole playable scene in code. Build clears the engine and the Host button map,
 * registers prefabs, and creates the root objects and panels. It then hands these to helpers that
 * add the game scripts and assign the fields those scripts use, and finally runs one frame. The
 * helpers share what Build passes down, such as the panels and one array of five plane sprites.
 * BuildPlane reads the GameManager that BuildManagers added, so BuildManagers must run first. Part
 * ties each shop button to its Type.Method command in Host.buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code from the scripts, with every field that they read wired, the
/// inspector data in plain numbers, named blank placeholders for sprites and clips, and the prefabs
/// registered with Resources.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Clears any earlier scene, builds the scene on the current save and runs its first frame.
    /// </summary>
    public static void Build()
    {
        // Clearing the button map as well keeps Host.Tap from checking Button components left over
        // from an earlier build.
        Engine.Clear();
        Host.buttons.Clear();
        // Prefabs are registered before any script is added or any frame runs.
        RegisterPrefabs();

        // A null parent makes a root object; the camera sits 10 units back on z.
        GameObject camera = Child("Main Camera", null, true);
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);

        // The menu, the top scores, the upgrades and the loading screen are active at start; the
        // other panels wait for their first activation, where they wake.
        GameObject menu = Child("PanelMenu", null, true);
        // An inactive panel takes its children out of the hierarchy too, so Host cannot see or tap
        // anything under it until something activates it.
        GameObject play = Child("PanelPlay", null, false);
        GameObject writeName = Child("PanelWriteName", null, false);
        GameObject endLevel = Child("PanelEndLevel", null, false);
        GameObject endLevel2 = Child("PanelEndLevel2", null, false);
        GameObject exit = Child("PanelExit", null, false);
        GameObject intruction = Child("PanelIntruction", null, false);
        GameObject top = Child("PanelTop", null, true);
        GameObject upgradesPanel = Child("PanelUpgrades", null, true);

        // One array is shared by reference with ChangedSpritePlan.plan, Upgrades.plane and
        // EndLevel.plan, so all three see the same five placeholders.
        Sprite[] planes = Named<Sprite>("Plane0", "Plane1", "Plane2", "Plane3", "Plane4");
        // BuildManagers comes first because BuildPlane fetches the GameManager from the object it
        // returns.
        GameObject managers = BuildManagers(menu, play, writeName, endLevel, endLevel2, exit, intruction, top, upgradesPanel);
        BuildPlane(managers, play, planes);
        BuildTopScore(top, writeName);
        BuildUpgrades(upgradesPanel, planes);
        BuildEndLevel(endLevel, endLevel2, planes);
        // ExitGame's panel field is the same object that carries it.
        exit.AddComponent<ExitGame>().panelExit = exit;
        Intruction pages = intruction.AddComponent<Intruction>();
        // Screen1 starts active and Screen2 inactive.
        pages.screen1 = Child("Screen1", intruction.transform, true);
        pages.screen2 = Child("Screen2", intruction.transform, false);
        Child("Loading", null, true).AddComponent<Loading>();
        // This frame runs only after every field is wired.
        Engine.Frame();
    }

    private static GameObject BuildManagers(GameObject menu, GameObject play, GameObject writeName, GameObject endLevel, GameObject endLevel2, GameObject exit, GameObject intruction, GameObject top, GameObject upgradesPanel)
    {
        // All manager scripts share one root object, so each can be fetched from it with
        // GetComponent.
        GameObject managers = Child("Managers", null, true);
        managers.AddComponent<GameManager>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        managers.AddComponent<MapManager>().Map = Child("Map", null, true);
        UIController ui = managers.AddComponent<UIController>();
        managers.AddComponent<Social>();
        managers.AddComponent<SaveData>();
        managers.AddComponent<RessetData>();
        managers.AddComponent<LoadData>();

        ui.panelMenu = menu;
        ui.panelPlay = play;
        ui.panelWriteName = writeName;
        ui.panelEndLevel = endLevel;
        ui.panelEndLevel2 = endLevel2;
        ui.panelExitGame = exit;
        ui.panelIntruction = intruction;
        ui.panelTop = top;
        ui.panelUpgrades = upgradesPanel;

        // Index 0 is SoundOn and 1 is SoundOff. Each sound toggle gets an Image: one on the menu,
        // and one on the flight panel, which stays hidden until PanelPlay is activated.
        audio.volume = Named<Sprite>("SoundOn", "SoundOff");
        audio.sound = Child("Sound", menu.transform, true);
        audio.sound.AddComponent<Image>();
        audio.sound1 = Child("Sound1", play.transform, true);
        audio.sound1.AddComponent<Image>();
        // Each clip array keeps the order of the names given, so _clipBackground[1] is PlayMusic
        // and _clipPlan[7] is HaCanhThanhCong.
        audio._clipBackground = Named<AudioClip>("MenuMusic", "PlayMusic");
        audio._clipPlan = Named<AudioClip>("CatCanh3May", "CatCanhBoing", "CatCanhGypsy", "HaCanh3May", "HaCanhBoing", "HaGypsy", "Maybayroi", "HaCanhThanhCong");
        // A call with one name gives a one-element array, and [0] takes its single placeholder for
        // a plain clip field.
        audio._clipLevelUp = Named<AudioClip>("LevelUp")[0];
        audio._clipMuaDo = Named<AudioClip>("MuaDo")[0];
        audio._clipMenuButton = Named<AudioClip>("MenuButton")[0];
        audio._clipTinhQuangDuong = Named<AudioClip>("TinhQuangDuong")[0];
        audio._clipBonus = Named<AudioClip>("Coin", "Fuel");
        audio._clipDangBay = Named<AudioClip>("DangBay")[0];
        audio._clicpCanhBao = Named<AudioClip>("CanhBao")[0];
        audio._clipMayBayRoi = Named<AudioClip>("MayBayRoi")[0];
        // Each sound gets its own child object with an AudioSource, and the field receives that
        // GameObject. Only AudioTinhQuangDuong, AudioCanhBao and AudioMayBayBay start with a clip.
        audio.audioBackground = Source("AudioBackground", managers, null);
        audio.audioPlan = Source("AudioPlan", managers, null);
        audio.audioLevelUp = Source("AudioLevelUp", managers, null);
        audio.audioMuaDo = Source("AudioMuaDo", managers, null);
        audio.audioButton = Source("AudioButton", managers, null);
        audio.audioTinhQuangDuong = Source("AudioTinhQuangDuong", managers, audio._clipTinhQuangDuong);
        audio.audioBonus = Source("AudioBonus", managers, null);
        audio.audioCanhBao = Source("AudioCanhBao", managers, audio._clicpCanhBao);
        audio.audioMayBayBay = Source("AudioMayBayBay", managers, audio._clipDangBay);
        return managers;
    }

    /// <summary>
    /// The plane with its four animated children, and the flight screen's gauges.
    /// </summary>
    private static void BuildPlane(GameObject managers, GameObject play, Sprite[] planes)
    {
        GameObject planeObject = Child("Plane", null, true);
        // Propeller0 to Propeller3 each carry an Animator, and only Propeller0 starts active.
        for (int i = 0; i < 4; i++)
        {
            Child("Propeller" + i, planeObject.transform, i == 0).AddComponent<Animator>();
        }
        Plane plane = planeObject.AddComponent<Plane>();
        planeObject.AddComponent<ChangedSpritePlan>().plan = planes;
        planeObject.AddComponent<ChangedSpeed>();
        planeObject.AddComponent<SpriteRenderer>();
        // Host.Hit uses this object as the plane's side of every contact it asks Engine.Touch for.
        planeObject.AddComponent<Collider2D>();

        // The start button and gauges live under PanelPlay, so they are active themselves but
        // hidden until that panel turns on. Hand starts inactive even then.
        plane.btKhoidong = Child("BtKhoiDong", play.transform, true);
        plane.btKhoidong.AddComponent<Animator>();
        plane.clockAlpha = Child("ClockAlpha", play.transform, true);
        plane.clockAlpha.AddComponent<Animator>();
        plane.clockFuell = Child("ClockFuel", play.transform, true);
        plane.kimxang = Child("KimXang", play.transform, true);
        plane.docao = Child("DoCao", play.transform, true);
        plane.docao.AddComponent<Animator>();
        plane.hand = Child("Hand", play.transform, false);
        // Labels named Name, Money and Day recur under other panels, so Host's show by name prints
        // the first active one in scene order.
        plane.txtName = Label("Name", play.transform);
        plane.txtMoney = Label("Money", play.transform);
        plane.txtDay = Label("Day", play.transform);

        // GameManager is wired to the plane object and to the clockAlpha and docao objects that
        // Plane also holds.
        GameManager game = managers.GetComponent<GameManager>();
        game.plan = planeObject;
        game.alpha = plane.clockAlpha;
        game.docao = plane.docao;
    }

    /// <summary>
    /// Six stored slots, five shown; the name is typed on its own panel.
    /// </summary>
    private static void BuildTopScore(GameObject top, GameObject writeName)
    {
        TopScore scores = top.AddComponent<TopScore>();
        top.AddComponent<Animator>();
        scores.panelWriteName = writeName;
        // This is the only InputField the scene builds, so Host's type command works only while
        // PanelWriteName is active.
        scores.fieldName = Child("FieldName", writeName.transform, true).AddComponent<InputField>();
        scores.dialog = Label("Dialog", writeName.transform);
        // Row0 to Row4 each add Name, Distance and Day labels to these three arrays at the same
        // index.
        scores.arrayName = new Text[5];
        scores.arrayDistance = new Text[5];
        scores.arrayDay = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            Transform row = Child("Row" + i, top.transform, true).transform;
            scores.arrayName[i] = Label("Name", row);
            scores.arrayDistance[i] = Label("Distance", row);
            scores.arrayDay[i] = Label("Day", row);
        }
        // The stored arrays hold six entries, one more than the rows. Names start null, and
        // distances and days start at 0.
        scores.myName = new string[6];
        scores.myDistance = new int[6];
        scores.myDay = new int[6];
    }

    /// <summary>
    /// The shop: five plane children first (for ConfirmColorText), then each price label under its
    /// button. Prices rise with the plane; stats are per plane.
    /// </summary>
    private static void BuildUpgrades(GameObject panel, Sprite[] planes)
    {
        // Of Plan0 to Plan4, only Plan0 starts active.
        for (int i = 0; i < 5; i++)
        {
            Child("Plan" + i, panel.transform, i == 0);
        }
        Upgrades upgrades = panel.AddComponent<Upgrades>();
        UIUpgrades shop = panel.AddComponent<UIUpgrades>();
        CheckButtonUpgrades check = panel.AddComponent<CheckButtonUpgrades>();
        panel.AddComponent<Animator>();
        shop.PanelUpgrades = panel;
        shop.txtDay = Label("Day", panel.transform);
        shop.txtMoney = Label("Money", panel.transform);
        upgrades._Uplane = Child("PlaneImage", panel.transform, true);
        upgrades._Uplane.AddComponent<Image>();
        upgrades.plane = planes;
        // Each Part call creates a button with the given name and records its Button in
        // Host.buttons under the buy command text. It returns the Price label beneath that button.
        upgrades.txtPlan = Part(panel, "BtPlan", "Upgrades.BuyPlan");
        upgrades.txtdongcoday = Part(panel, "BtDongCoDay", "Upgrades.BuyDongCoDay");
        upgrades.txtdongcow = Part(panel, "BtDongCo", "Upgrades.BuyDongCo");
        upgrades.txtkhoiluong = Part(panel, "BtKhoiLuong", "Upgrades.BuyKhoiLuong");
        upgrades.txtmasat = Part(panel, "BtMaSat", "Upgrades.BuyMaSat");
        upgrades.txttaylai = Part(panel, "BtTayLai", "Upgrades.BuyTayLai");
        upgrades.txtthuong1 = Part(panel, "BtThuong1", "Upgrades.BuyThuong1");
        upgrades.txtthuong2 = Part(panel, "BtThuong2", "Upgrades.BuyThuong2");
        upgrades.txtnhienlieu = Part(panel, "BtNhienLieu", "Upgrades.BuyNhienLieu");
        // txtText[i] is the label of the part whose flag is Is(i+1).
        check.txtText = new Text[] { upgrades.txtdongcoday, upgrades.txtdongcow, upgrades.txtkhoiluong, upgrades.txtmasat, upgrades.txttaylai, upgrades.txtthuong1, upgrades.txtthuong2, upgrades.txtnhienlieu };

        // Every table has five entries. The first nine are a base price times 1 to 5, so
        // pricekhoiluong at index 2 is 120 × 3 = 360. pricethuong1 rises by 20 from 50, and
        // pricethuong2 by 10 from 30.
        upgrades.pricePlane = new int[] { 1000, 2000, 3000, 4000, 5000 };
        upgrades.pricedongcoday = new int[] { 100, 200, 300, 400, 500 };
        upgrades.pricedongco = new int[] { 110, 220, 330, 440, 550 };
        upgrades.pricekhoiluong = new int[] { 120, 240, 360, 480, 600 };
        upgrades.pricemastat = new int[] { 130, 260, 390, 520, 650 };
        upgrades.pricetaylai = new int[] { 140, 280, 420, 560, 700 };
        upgrades.pricenhienlieu = new int[] { 150, 300, 450, 600, 750 };
        upgrades.pricethuong11 = new int[] { 80, 160, 240, 320, 400 };
        upgrades.pricethuong21 = new int[] { 90, 180, 270, 360, 450 };
        upgrades.pricethuong1 = new int[] { 50, 70, 90, 110, 130 };
        upgrades.pricethuong2 = new int[] { 30, 40, 50, 60, 70 };
        // Each stat moves one step per index. Both accelerations rise by 0.05 and fuel use falls
        // by 0.1. Both tocdoroi values are negative and shrink toward zero. tocdomax rises by 2
        // from 10, and tocdokhitangtoc is always tocdomax plus 5.
        upgrades.giatocRun = new float[] { 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };
        upgrades.giatocFly = new float[] { 0.2f, 0.25f, 0.3f, 0.35f, 0.4f };
        upgrades.tieuthuFuel = new float[] { 0.8f, 0.7f, 0.6f, 0.5f, 0.4f };
        upgrades.tocdoroi1 = new float[] { -0.3f, -0.28f, -0.26f, -0.24f, -0.22f };
        upgrades.tocdoroi2 = new float[] { -0.5f, -0.45f, -0.4f, -0.35f, -0.3f };
        upgrades.tocdomax = new float[] { 10f, 12f, 14f, 16f, 18f };
        upgrades.tocdokhitangtoc = new float[] { 15f, 17f, 19f, 21f, 23f };
        // maxSpeed starts at the first entry of tocdomax, 10.
        upgrades.maxSpeed = upgrades.tocdomax[0];
    }

    /// <summary>
    /// The landing panel (distance slider, level-up panel, final dialog) and the flight summary.
    /// </summary>
    private static void BuildEndLevel(GameObject panel, GameObject summaryPanel, Sprite[] planes)
    {
        EndLevel end = panel.AddComponent<EndLevel>();
        // Five distances from 100 to 300 in steps of 50.
        end.distanceCity = new int[] { 100, 150, 200, 250, 300 };
        end.plan = planes;
        end.slider = Child("Slider", panel.transform, true).AddComponent<Slider>();
        end.iPlan = Child("IPlan", panel.transform, true).AddComponent<Image>();
        end.txtDistance = Label("Distance", panel.transform);
        end.txtDistacneCity = Label("DistanceCity", panel.transform);
        end.txtDay = Label("Day", panel.transform);
        // The level-up panel and the final dialog start inactive, so the three labels made under
        // Dialog stay hidden until it is activated.
        end.panelLevelUP = Child("PanelLevelUP", panel.transform, false);
        end.panelLevelUP.AddComponent<LevelUP>();
        end.dialog = Child("Dialog", panel.transform, false);
        end.txmyname = Label("MyName", end.dialog.transform);
        end.txdistance = Label("MyDistance", end.dialog.transform);
        end.txday = Label("MyDay", end.dialog.transform);

        // Each of the four flight values gets a label and a matching Money label, plus Day and a
        // total Money label.
        EndLevel2 summary = summaryPanel.AddComponent<EndLevel2>();
        summary.txtDay = Label("Day", summaryPanel.transform);
        summary.txtDistance = Label("Distance", summaryPanel.transform);
        summary.txtAltitude = Label("Altitude", summaryPanel.transform);
        summary.txtDuration = Label("Duration", summaryPanel.transform);
        summary.txtMaxSpeed = Label("MaxSpeed", summaryPanel.transform);
        summary.txtMDistance = Label("MoneyDistance", summaryPanel.transform);
        summary.txtMAltitude = Label("MoneyAltitude", summaryPanel.transform);
        summary.txtMDuration = Label("MoneyDuration", summaryPanel.transform);
        summary.txtMMaxSpeed = Label("MoneyMaxSpeed", summaryPanel.transform);
        summary.txtMoney = Label("Money", summaryPanel.transform);
    }

    /// <summary>
    /// Prefabs/Coin (child 1 holds the Text) and the five city maps, each with a solid Road and
    /// the Boder, Bonus1 and Bonus2 triggers.
    /// </summary>
    private static void RegisterPrefabs()
    {
        // Prefab roots are made with new GameObject rather than Child, so they get no parent and
        // no SetActive call.
        GameObject coin = new GameObject("Coin");
        Resources.Register("Prefabs/Coin", coin);
        coin.AddComponent<Coin>();
        // Icon is created before Text, so Text ends up as child 1; the icon gets a blank CoinIcon
        // sprite.
        Child("Icon", coin.transform, true).AddComponent<Image>().sprite = Named<Sprite>("CoinIcon")[0];
        Label("Text", coin.transform);
        // Every city map gets the same four parts at the same local positions.
        foreach (string city in new string[] { "Phap", "Anh", "NewYork", "Au", "AiCap" })
        {
            GameObject map = new GameObject(city);
            Resources.Register("Prefabs/" + city, map);
            // Road is solid at (33, -1.4). Boder at x = 60 and the bonuses at (20, 4) and (40, 6)
            // are triggers. Host's hit command chooses among same-named parts by nearness to the
            // plane.
            Collider(map, "Road", new Vector3(33f, -1.4f, 0f), false);
            Collider(map, "Boder", new Vector3(60f, 0f, 0f), true);
            Collider(map, "Bonus1", new Vector3(20f, 4f, 0f), true);
            Collider(map, "Bonus2", new Vector3(40f, 6f, 0f), true);
        }
    }

    /// <summary>
    /// localPosition is set after parenting, so each position is relative to its map.
    /// </summary>
    private static void Collider(GameObject map, string name, Vector3 position, bool trigger)
    {
        GameObject part = Child(name, map.transform, true);
        part.transform.localPosition = position;
        part.AddComponent<Collider2D>().isTrigger = trigger;
    }

    /// <summary>
    /// A price label under the button that the buy method is wired to.
    /// </summary>
    private static Text Part(GameObject panel, string name, string buy)
    {
        GameObject button = Child(name, panel.transform, true);
        // The key is the exact text Host.Tap receives as its command, and registering the same key
        // again replaces the earlier button.
        Host.buttons[buy] = button.AddComponent<Button>();
        return Label("Price", button.transform);
    }

    /// <summary>
    /// The parent is set before SetActive, and a null parent leaves the object at the root.
    /// </summary>
    private static GameObject Child(string name, Transform parent, bool active)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        child.SetActive(active);
        return child;
    }

    private static Text Label(string name, Transform parent)
    {
        return Child(name, parent, true).AddComponent<Text>();
    }

    /// <summary>
    /// Returns the new GameObject, which carries an AudioSource with the given clip, or no clip
    /// when null.
    /// </summary>
    private static GameObject Source(string name, GameObject parent, AudioClip clip)
    {
        GameObject source = Child(name, parent.transform, true);
        source.AddComponent<AudioSource>().clip = clip;
        return source;
    }

    /// <summary>
    /// Named blank placeholders (sprites, clips).
    /// </summary>
    private static T[] Named<T>(params string[] names) where T : Object, new()
    {
        // Each call makes fresh placeholders that carry only a name, so two calls with one name
        // give two distinct assets.
        T[] assets = new T[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            assets[i] = new T();
            assets[i].name = names[i];
        }
        return assets;
    }
}
