// The host's part that Unity's editor would hold: the four scenes and the prefabs, built in code with blank art
// and sound, each object named so a typed command can reach it.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Fish ids run from 1 to this count: MainMenu fills JudgeCanGetNewFish's list with 1 to 13,
    /// and Shop builds FishEntry1 to FishEntry13.
    /// </summary>
    public const int FishCount = 13;
    public const int GuideCount = 8;
    /// <summary>
    /// Host.Start calls Setup each time it runs; this flag makes later calls return before building
    /// the prefabs or registering the scenes again.
    /// </summary>
    static bool ready;

    /// <summary>Registers the prefabs and the scene builders once.</summary>
    public static void Setup()
    {
        if (ready) return;
        ready = true;
        Engine.Build(Prefabs);
        // Each scene name is paired with the method that builds it, and "Level_01", the name
        // Host.Start loads, goes with MainMenu.
        SceneManager.Register("Level_01", MainMenu);
        SceneManager.Register("Level_Shop", Shop);
        SceneManager.Register("MainScene", Round);
        SceneManager.Register("GameOver", Results);
    }

    /// <summary>
    /// Parenting comes before the position, so x and y are local to the parent and z is always 0;
    /// the active flag is applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Host.Show prints a position only for objects whose transform is not a RectTransform, so
    /// objects made here list without one. The active flag comes before x and y here, unlike in
    /// Obj.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The name is what a typed click command looks for. Host.Click only considers objects active
    /// in the hierarchy, so an inactive button or one under an inactive parent is refused.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject go = Ui(name, parent, active);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// A solid box centred on x, y with the given size; callers that need a trigger set isTrigger
    /// on the result.
    /// </summary>
    static BoxCollider2D Box(string name, GameObject parent, float x, float y, float width, float height)
    {
        BoxCollider2D box = Obj(name, parent, x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() { return Obj(name, parent).AddComponent<T>(); }

    static void Sounds()
    {
        VoiceContorller v = Add<VoiceContorller>("VoiceContorller");
        v.audioSource = v.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field of VoiceContorller is loaded from Resources under the
        // field's own name, so a new clip field gets filled with no change here.
        foreach (var f in typeof(VoiceContorller).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(v, Resources.Load<AudioClip>(f.Name));
        Add<QuitGame>("QuitGame");
    }

    // Elements are triggers; the player forms are solid and carry a Rigidbody2D, so the arena's edge holds them in.
    static GameObject Prefab(string name, string tag, string layer, float radius, float width = 0, float height = 0)
    {
        // LayerMask.NameToLayer gives -1 for an unknown layer name, which the Max turns into layer
        // 0.
        GameObject go = new GameObject(name) { tag = tag, layer = System.Math.Max(0, LayerMask.NameToLayer(layer)) };
        go.AddComponent<GameElement>();
        // A positive radius gives a circle; otherwise the box size is used, as for the two power
        // bars.
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        else go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.GetComponent<Collider2D>().isTrigger = tag != "Player";
        if (tag == "Player") go.AddComponent<Rigidbody2D>();
        // The element table's prefab column is read with Resources.Load by name, so these names
        // are the ones its rows can point to.
        Resources.Register(name, go);
        return go;
    }

    static void Prefabs()
    {
        Prefab("DieBall", "Die", "Default", 0.5f).AddComponent<DownAddFroce>();
        Prefab("BigFood", "Big", "Default", 0.5f);
        Prefab("SmallFood", "Small", "CoinAndSmall", 0.5f);
        Prefab("Coin", "Coin", "CoinAndSmall", 0.5f);
        Prefab("Boss", "Boss", "Default", 1.5f).AddComponent<PursuitPlayer>().speed = 0.2f;
        // Both power bars share tag and layer: HoriPower is 24 wide and 1 tall, and VerPower is
        // the same turned upright.
        Prefab("HoriPower", "Power", "Power", 0, 24, 1);
        Prefab("VerPower", "Power", "Power", 0, 1, 24);
        Prefab("SpecailCoin", "SpecailCoin", "Default", 0.5f);
        string[] forms = { "PlayerSmall", "PlayerNormal", "PlayerBig" };
        for (int i = 0; i < 3; i++)
        {
            // A radius of 0.4 + 0.3 i gives 0.4, 0.7 and 1.0 for the small, normal and big forms.
            GameObject p = Prefab(forms[i], "Player", "Default", 0.4f + 0.3f * i);
            p.AddComponent<SkeletonAnimation>();
            p.AddComponent<PlayAnimRabbit>().attackAnimation1 = "daiji";
            p.AddComponent<PlayerMove>();
        }
        // PaoPao, DieEffect0 to DieEffect4 and ExitEffect are empty objects, which Round loads by
        // these names for GameController, CreatOtherElement and SetExit.
        Resources.Register("PaoPao", new GameObject("PaoPao"));
        for (int i = 0; i < 5; i++) Resources.Register("DieEffect" + i, new GameObject("DieEffect" + i));
        Resources.Register("ExitEffect", new GameObject("ExitEffect"));
        Resources.Register("ShowFish", new GameObject("ShowFish"));
        foreach (string name in new[] { "CoinFly", "SpecailCoinFly" })
        {
            GameObject fly = new GameObject(name);
            // IsCoin is true only for CoinFly. Round adds CoinFly and then SpecailCoinFly to
            // CoinOrSpecailPrefabList, so they sit at index 0 and 1.
            fly.AddComponent<UI_CoinAndSpecailMoveTo>().IsCoin = name == "CoinFly";
            Resources.Register(name, fly);
        }
        foreach (string name in new[] { "AdCoinAward", "TaskAward", "SpecailAward" })
        {
            // Results loads the three awards in this same order into AddCoinAndSpecailPrafabs.
            GameObject award = new GameObject(name);
            award.AddComponent<RectTransform>();
            Resources.Register(name, award);
        }
    }

    // The guide: entries in a content panel dragged from "DragBg".
    static UI_DragElementDirction Guide(GameObject parent, bool active)
    {
        GameObject panel = Ui("ZhiNanPanel", parent, active);
        UI_DragElementDirction drag = panel.AddComponent<UI_DragElementDirction>();
        drag.ZhiNanObj = panel;
        drag.ZhiNanPanel = panel;
        GameObject dragBg = Ui("DragBg", panel);
        // GuideContent starts 300 up inside DragBg, and BgMove holds its RectTransform; the cast
        // holds because Ui added one.
        GameObject content = Ui("GuideContent", dragBg, true, 0, 300);
        drag.BgMove = (RectTransform)content.transform;
        for (int i = 0; i < GuideCount; i++)
        {
            // Every child name carries the index, so each entry's parts are told apart by name,
            // and each entry's id equals its index.
            SetElementDirction entry = Ui("GuideEntry" + i, content).AddComponent<SetElementDirction>();
            entry.id = i;
            entry.HeadImage = Ui("Head" + i, entry.gameObject).AddComponent<Image>();
            entry.nameText = Label("Name" + i, entry.gameObject);
            entry.Dirction = Label("Dirction" + i, entry.gameObject);
        }
        return drag;
    }

    static void MainMenu()
    {
        Sounds();
        Add<GooglePlayTest>("GooglePlayTest");
        GameObject canvas = Ui("Canvas");
        // MenuBg starts hidden while the guide panel starts shown; GuideBtn later shows the panel
        // and hides MenuBg.
        GameObject menuBg = Ui("MenuBg", canvas, false);
        UI_DragElementDirction guide = Guide(canvas, true);
        guide.SetBgObj = menuBg;
        // This button is a child of the guide panel, so it can be clicked only while that panel is
        // active.
        Btn("GuideExitBtn", guide.gameObject, guide.ShouYeTuiChuClick);
        UI_Game game = Ui("UI_Game", canvas).AddComponent<UI_Game>();
        game.m_LogoAnimator = Ui("Logo", canvas).AddComponent<Animator>();
        game.SetPage = Ui("SetPage", canvas, false);
        game.OurGamePage = Ui("OurGamePage", canvas, false);
        game.Tx = Ui("Tx", canvas);
        // GuideBtn sits under SetPage, which starts inactive, so a click on it is refused until
        // SetPage is shown.
        Btn("GuideBtn", game.SetPage, () => { guide.ZhiNanPanel.SetActive(true); menuBg.SetActive(false); });
        Btn("StartBtn", canvas, game.StartGameBtn);
        Btn("SetBtn", canvas, game.ClickSetBtn);
        Btn("OurGameBtn", canvas, game.ClickOurGameBtn);
        Btn("ShopBtn", canvas, game.ClickShopBtn);
        Btn("RankListBtn", canvas, game.ClickRankListBtn);
        JudgeCanGetNewFish judge = Ui("JudgeCanGetNewFish", canvas).AddComponent<JudgeCanGetNewFish>();
        judge.RedObj = Ui("ShopRed", canvas);
        for (int id = 1; id <= FishCount; id++) judge.FishIdList.Add(id);
        // The title holds a line break, which Show prints as \n. If TextSpacing is a mesh effect,
        // Show also skips the break when listing each letter's x.
        Label("Title", canvas, "Escape\nthe Deep").gameObject.AddComponent<TextSpacing>()._textSpacing = 2f;
    }

    static void Shop()
    {
        Sounds();
        GameObject canvas = Ui("Canvas");
        DragShopBg shop = canvas.AddComponent<DragShopBg>();
        // BgMove is the parent the fish entries are built under.
        shop.BgMove = Ui("BgMove", canvas).transform;
        Ui("Panel", shop.BgMove.gameObject);
        // ShowKuang starts hidden and holds the whole detail box, so its buttons, CloseBtn
        // included, cannot be clicked until it is shown. The three price panels start hidden too.
        shop.ShowKuang = Ui("ShowKuang", canvas, false);
        GameObject box = shop.ShowKuang;
        shop.FishNameText = Label("FishNameText", box);
        shop.ShowFishTransfrom = Ui("ShowFishPos", box).transform;
        shop.CoinBg = Ui("CoinBg", box, false);
        shop.NeedCoinText = Label("NeedCoinText", shop.CoinBg);
        shop.SpecailCoinBg = Ui("SpecailCoinBg", box, false);
        shop.NeedSpecailCoinText = Label("NeedSpecailCoinText", shop.SpecailCoinBg);
        shop.OtherBg = Ui("OtherBg", box, false);
        shop.FishNeedText = Label("FishNeedText", shop.OtherBg);
        shop.CurrentFinishText = Label("CurrentFinishText", shop.OtherBg);
        shop.StartGame = Label("StartGame", box).gameObject;
        shop.StartGameBtn = Btn("StartGameBtn", box, shop.ClickStartBtn, false);
        // These two Images are later siblings of StartGameBtn and of the price panels, so
        // Host.Click reports those buttons as covered while either Image is active. For example,
        // CoinBuyBtn's parent CoinBg has BugFishZheZhao after it. CloseBtn is made after both
        // Images and so stays clickable.
        shop.BugFishZheZhao = Ui("BugFishZheZhao", box, false);
        shop.BugFishZheZhao.AddComponent<Image>();
        shop.NeedUrlZheZhao = Btn("NeedUrlZheZhao", box, shop.ClickZheZhao, false);
        shop.NeedUrlZheZhao.AddComponent<Image>();
        Btn("CloseBtn", box, shop.TuichuKuang);
        Btn("ReturnBtn", canvas, shop.ReturnBtn);
        BugFishAndShow book = Ui("BugFishAndShow", canvas).AddComponent<BugFishAndShow>();
        book.LightMaterial = new Material { name = "Light" };
        book.AnMaterial = new Material { name = "An" };
        Btn("CoinBuyBtn", shop.CoinBg, book.OnClickBug);
        Btn("SpecailBuyBtn", shop.SpecailCoinBg, book.OnClickBug);
        Btn("OtherGetBtn", shop.OtherBg, book.OnClickBug);
        JugdeCanGetFishRedShow red = Ui("JugdeCanGetFishRedShow", canvas).AddComponent<JugdeCanGetFishRedShow>();
        // For fish id n, FishList, FishIdList and AllRedList each gain their nth entry here, so
        // index n - 1 in all three lists refers to the same fish.
        for (int id = 1; id <= FishCount; id++)
        {
            GameObject entry = Ui("FishEntry" + id, shop.BgMove.gameObject);
            entry.AddComponent<Button>();
            entry.AddComponent<FishData>().FishId = id;
            SkeletonGraphic picture = Ui("Fish" + id, entry).AddComponent<SkeletonGraphic>();
            picture.material = book.AnMaterial;
            book.FishList.Add(picture);
            red.FishIdList.Add(id);
            red.AllRedList.Add(Ui("Red" + id, entry));
        }
        FishFreeMove swim = Ui("SwimFish", canvas).AddComponent<FishFreeMove>();
        Ui("SwimFishBody", swim.gameObject);
        // SwimFish is limited to -300 to 300 and starts with IsRight true.
        swim.LeftMax = -300;
        swim.RightMax = 300;
        swim.IsRight = true;
    }

    static void Round()
    {
        Sounds();
        GameObject cam = Obj("Main Camera");
        // An orthographic size of 15 shows 30 units from top to bottom, which takes in the edge at
        // y ±13.5.
        cam.AddComponent<Camera>().orthographicSize = 15;
        BgMusicController music = Add<BgMusicController>("BgMusicController");
        music.audioSource = music.gameObject.AddComponent<AudioSource>();
        music.BgMusic = Resources.Load<AudioClip>("BgMusic");
        music.SpecailBgMusic = Resources.Load<AudioClip>("SpecailBgMusic");
        Add<LoadPlayerPrafabs>("LoadPlayerPrafabs").SelectId = 8;
        // The die balls' walls (triggers that DownAddFroce bounces off by name), then the solid edge just inside
        // PlayerMove's limits, broken at the exit slots (x ±20, y ±6), where each slot's door stands; a die ball
        // never touches a wall and the edge at once.
        string[] walls = { "Top", "Bottem", "Left", "Right" };
        float[,] wallBox = { { 0, 15.5f, 50, 1 }, { 0, -17.5f, 50, 1 }, { -21.5f, 0, 1, 40 }, { 21.5f, 0, 1, 40 } };
        // The walls sit 2 units outside the edge at the top and sides and 4 units below it.
        for (int i = 0; i < 4; i++) Box(walls[i], null, wallBox[i, 0], wallBox[i, 1], wallBox[i, 2], wallBox[i, 3]).isTrigger = true;
        // Each side edge is three pieces, spanning y 8 to 14, -4 to 4 and -14 to -8. The 4-unit
        // gaps between them are centred on y ±6 and filled by the 1 by 4 doors, which sit at slot
        // x ±20 moved 0.5 inward to ±19.5, the edge's own x.
        float[,] edge = { { 0, 13.5f, 40, 1 }, { 0, -13.5f, 40, 1 }, { 19.5f, 11, 1, 6 }, { 19.5f, 0, 1, 8 }, { 19.5f, -11, 1, 6 }, { -19.5f, 11, 1, 6 }, { -19.5f, 0, 1, 8 }, { -19.5f, -11, 1, 6 } };
        for (int i = 0; i < 8; i++) Box("Edge" + i, null, edge[i, 0], edge[i, 1], edge[i, 2], edge[i, 3]);

        GameObject canvas = Ui("Canvas");
        UI_GamePage page = canvas.AddComponent<UI_GamePage>();
        page.CoinText = Label("CoinText", canvas);
        page.SpecailCoinText = Label("SpecailCoinText", canvas);
        page.TimeText = Label("TimeText", canvas);
        page.TaskText = Label("TaskText", canvas);
        page.QuanAndGou = Ui("QuanAndGou", canvas, false);
        page.LookAdObj = Ui("LookAdObj", canvas, false);
        page.ShowPanel = Ui("ShowPanel", canvas, false);
        page.TaskAnimator = Ui("TaskAnimator", canvas).AddComponent<Animator>();
        page.ZhiNanAnimator = Ui("ZhiNanAnimator", canvas).AddComponent<Animator>();

        GameController game = Add<GameController>("GameController");
        game.scale = 0;
        game.PaoPaoPrefab = Resources.Load<GameObject>("PaoPao");
        game.FirstEnterZhiYin = Ui("FirstEnterZhiYin", canvas, false);
        game.GetCoinAndSpecailParsent = Obj("CoinFlyParent", null, -10, 12).transform;
        game.CoinObj = Obj("CoinTarget", null, -13, 12).transform;
        game.SpecailObj = Obj("SpecailTarget", null, -7, 12).transform;
        game.CoinOrSpecailPrefabList.Add(Resources.Load<GameObject>("CoinFly"));
        game.CoinOrSpecailPrefabList.Add(Resources.Load<GameObject>("SpecailCoinFly"));
        GameObject start = Btn("StartBtn", canvas, game.ClickStart);

        CreatOtherElement creat = Add<CreatOtherElement>("CreatOtherElement");
        for (int i = 0; i < 5; i++) creat.DieEffectList.Add(Resources.Load<GameObject>("DieEffect" + i));
        // The warnings are added as Top, Bottom, Left, Right, the order of Dir's members, and
        // start hidden.
        foreach (string side in new[] { "Top", "Bottom", "Left", "Right" }) creat.PowerWarnList.Add(Ui("PowerWarn" + side, canvas, false));
        // All four boss positions lie beyond x ±32, outside the walls at ±21.5.
        creat.BossPstList.AddRange(new[] { new Vector3(-32, 5, 0), new Vector3(34, 3, 0), new Vector3(-33, -5, 0), new Vector3(35, -3, 0) });

        GameConTask task = Add<GameConTask>("GameConTask");
        task.TaskPanel = Ui("TaskPanel", canvas);
        task.DuiGou = Ui("DuiGou", task.TaskPanel, false);
        task.BarPanel = Ui("BarPanel", task.TaskPanel);
        task.TaskDirText = Label("TaskDirText", task.TaskPanel);
        task.TaskBarSlider = Ui("TaskBarSlider", task.BarPanel).AddComponent<Slider>();
        task.TaskBarText = Label("TaskBarText", task.BarPanel);
        task.AwardCoinText = Label("AwardCoinText", task.TaskPanel);

        SetExit exit = Add<SetExit>("SetExit");
        exit.PowerEffect = Resources.Load<GameObject>("ExitEffect");
        PowerController power = Add<PowerController>("PowerController");
        power.PowerEffectCount = 4;
        for (int i = 0; i < 4; i++)
        {
            // Slots 0 and 1 are on the left at x -20, and 2 and 3 on the right at x 20; even slots
            // are at y 6, odd ones at y -6.
            GameObject slot = Obj("ExitSlot" + i, exit.gameObject, i < 2 ? -20 : 20, i % 2 == 0 ? 6 : -6);
            Obj("ExitFrame" + i, slot);
            Box("ExitDoor" + i, slot, i < 2 ? 0.5f : -0.5f, 0, 1, 4);
            exit.PowerList.Add(slot.transform);
            // Power slots sit at x -15, -5, 5 and 15, all at y 14, and only the first three get a
            // PowerSpark.
            GameObject gap = Obj("PowerSlot" + i, power.gameObject, -15 + 10 * i, 14);
            Obj("PowerPylon" + i, gap);
            if (i < 3) Obj("PowerSpark" + i, gap);
            power.PowerList.Add(gap.transform);
        }

        JoyStick stick = Ui("JoyStick", canvas, false).AddComponent<JoyStick>();
        stick.viewport = (RectTransform)Ui("JoyViewport", stick.gameObject).transform;
        stick.viewport.sizeDelta = new Vector2(200, 200);
        stick.content = (RectTransform)Ui("JoyKnob", stick.viewport.gameObject).transform;
        RectTransform touch = (RectTransform)Ui("TouchArea", canvas, false).transform;
        // TouchArea is sized to the screen as read when the scene is built.
        touch.sizeDelta = new Vector2(Screen.width, Screen.height);
        touch.gameObject.AddComponent<ImputDownFigerToPlayerMove>();
        // The start button's other entries: it hides itself, and steering is shown from then on.
        start.GetComponent<Button>().onClick.AddListener(() => { start.SetActive(false); stick.gameObject.SetActive(true); touch.gameObject.SetActive(true); });
        UI_DragElementDirction guide = Guide(canvas, true);
        // This guide uses page.ShowPanel as SetBgObj and closes with TuiChuClick, where the main
        // menu's guide uses MenuBg and ShouYeTuiChuClick.
        guide.SetBgObj = page.ShowPanel;
        Btn("GuideExitBtn", guide.gameObject, guide.TuiChuClick);
    }

    static void Results()
    {
        Sounds();
        Add<GooglePlayTest>("GooglePlayTest");
        Add<FyberUIManger>("FyberUIManger");
        Add<Demo>("Demo");
        GameObject canvas = Ui("Canvas");
        GameOver over = canvas.AddComponent<GameOver>();
        // This is set before the reflection loop, which fills a Transform field only while it is
        // still null, so m_Canvas keeps the canvas.
        over.m_Canvas = canvas.transform;
        foreach (string name in new[] { "AdCoinAward", "TaskAward", "SpecailAward" }) over.AddCoinAndSpecailPrafabs.Add(Resources.Load<GameObject>(name));
        // Every public Text field gets a new label and every public GameObject field a new UI
        // object, each named after the field, so commands can reach them by GameOver's field
        // names.
        foreach (var f in typeof(GameOver).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(over, Label(f.Name, canvas));
            else if (f.FieldType == typeof(Transform)) { if (f.GetValue(over) == null) f.SetValue(over, Ui(f.Name, canvas).transform); }
            else if (f.FieldType == typeof(GameObject)) f.SetValue(over, Ui(f.Name, canvas));
        }
        // The keys are objects the loop above has just made; a null or repeated key would make
        // this initializer throw.
        var clicks = new Dictionary<GameObject, UnityAction>
        {
            { over.LookAdAddCoinObj, over.LookAdAddCoin }, { over.m_PaiHangBang, over.RankListClick }, { over.DoubleAwardObj, over.LookAdGetDouble },
            { over.GetAwargObj, over.GetSingleAward }, { over.ShareObject, over.ShareClick },
        };
        foreach (var c in clicks) c.Key.AddComponent<Button>().onClick.AddListener(c.Value);
        Btn("MainMenuBtn", canvas, over.ReturnMainClick);
        Btn("FishBoxBtn", canvas, over.FishBoxClick);
        Btn("OneMoreBtn", canvas, over.OneMoreClick);
        Btn("LookAdOneMoreBtn", canvas, over.LookAdOneMoreClick);
    }
}
