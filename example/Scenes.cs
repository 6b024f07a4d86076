/*
 * Builds the MainMenu and Gameplay scenes out of the game's components each time SceneManager
 * reports a load, and gives Program its input calls. Click and Slide act only when the selectable
 * and every CanvasGroup above it take input. Touch and Frames send trigger and collision messages
 * from the nearest tagged object to the player. Objects come from Make, components from Add, and
 * menus from MakeMenu, whose animator follows IsOpen. On an active object each component is woken
 * as it is added, so the order of Make and Add calls decides what a component finds in Awake.
 */
using System;
using System.Linq;
using Gamestrap;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part, in place of the engine's scene files: builds the MainMenu and Gameplay scenes out
/// of the game's components, wired as the scripts expect, and acts as the event system.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Removing first stops a second Register from subscribing Build twice, which would build
        // each scene twice and leave Find returning the first copy.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == ESceneNames.MainMenu.ToString()) MainMenu();
        if (scene.name == ESceneNames.Gameplay.ToString()) Gameplay();
    }

    /// <summary>Clicks a button as the event system would: only when it and its menu take input.</summary>
    public static bool Click(string name)
    {
        var button = GameObject.Find(name).GetComponent<Button>();
        // A refused click returns false without invoking any listener; Program prints this result
        // for the Save Me button.
        if (!TakesInput(button)) return false;
        button.onClick.Invoke();
        return true;
    }

    public static bool Slide(string name, float value)
    {
        var slider = GameObject.Find(name).GetComponent<Slider>();
        // Uses the same gate as Click; the value is assigned as given, with no clamping done here.
        if (!TakesInput(slider)) return false;
        slider.value = value;
        return true;
    }

    /// <summary>Runs frames; while grounded, the player touches the nearest terrain tile in each.</summary>
    public static void Frames(int count, bool grounded = true)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(() =>
            {
                var player = GameObject.Find("Player");
                // Outside Gameplay there is no Player, so the frame runs with no contacts.
                if (!grounded || player == null) return;
                // The nearest tile by centre distance counts as the one underneath; the contact
                // comes after the Rigidbody step and before Update, in the order Engine.Frame
                // uses.
                var under = GameObject.FindGameObjectsWithTag("Terrain").OrderBy(t => Distance(t, player)).FirstOrDefault();
                if (under != null) player.SendMessage("OnCollisionStay", new Collision(under));
            });
    }

    /// <summary>The player's trigger touches the nearest object with the tag.</summary>
    public static void Touch(string tag)
    {
        var player = GameObject.Find("Player");
        // Without an active Player, the distance lambda throws as soon as one tagged object
        // exists; with no tagged object, nothing is sent.
        var other = GameObject.FindGameObjectsWithTag(tag).OrderBy(o => Distance(o, player)).FirstOrDefault();
        if (other != null) player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    /// <summary>
    /// Measures centre to centre and ignores size, so a large tile whose centre is far away loses
    /// to a nearer one.
    /// </summary>
    static float Distance(GameObject a, GameObject b) => (a.transform.position - b.transform.position).magnitude;

    /// <summary>Turns the head, as the viewer's tracking would.</summary>
    public static void Look(float pitch, float yaw, float roll) =>
        GameObject.Find("Head").transform.eulerAngles = new Vector3(pitch, yaw, roll);

    /// <summary>The levels the main menu's two mixers hold, read through the volume slider's VolumeChange.</summary>
    public static (float normal, float cardboard) Mixers()
    {
        var volume = GameObject.Find("Volume Slider").GetComponent<VolumeChange>();
        volume.NormalMixerGroup.GetFloat("MasterVolume", out float normal);
        volume.CardboardMixerGroup.GetFloat("CardboardMasterVolume", out float cardboard);
        return (normal, cardboard);
    }

    static bool TakesInput(Selectable selectable)
    {
        // Walks from the selectable itself up through every ancestor; a single CanvasGroup with
        // interactable false anywhere on that path blocks input.
        for (var t = selectable.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) return false;
        return selectable.interactable;
    }

    static void MainMenu()
    {
        Menu main = MakeMenu("Main Menu"), settings = MakeMenu("Settings Menu"), highScores = MakeMenu("High Score Menu");
        // Add runs after AddComponent has already woken the manager, so CurrentMenu is in place
        // from Start on, not in Awake or OnEnable.
        var manager = Add<MenuManager>(Make("Menu Manager"), m => m.CurrentMenu = main);
        var events = Add<SetActiveObject>(Make("Events"));
        // One clip, one group and two mixers are shared, so VolumeChange, MuteMaster and
        // ResetSettings all act on the same mixers.
        var click = new AudioClip { name = "Click" };
        var effects = new AudioMixerGroup { name = "Sound Effects" };
        AudioMixer normal = new AudioMixer("MasterVolume"), cardboard = new AudioMixer("CardboardMasterVolume");
        // Main-menu buttons get a ButtonSound with the shared click and group; Gameplay buttons
        // come straight from MakeButton and get none.
        Button MenuButton(string name, Menu menu, params Action[] listeners)
        {
            var button = MakeButton(name, menu, listeners);
            Add<ButtonSound>(button.gameObject, s => { s.sound = click; s.mixerGroup = effects; });
            return button;
        }

        var loader = Add<SceneLoader>(Make("Scene Loader"));
        MenuButton("Play Button", main, () => loader.LoadScene(ESceneNames.Gameplay.ToString()));
        MenuButton("Settings Button", main, () => manager.ShowMenu(settings));
        MenuButton("High Scores Button", main, () => manager.ShowMenu(highScores));
        Make("High Score Text", main.gameObject, typeof(Text), typeof(DisplayScore));
        Add<DisplayPlayerPrefs>(Make("Cash Text", main.gameObject, typeof(Text)), d => d.key = "Cash");

        // The loop variable is shared, but Add invokes the lambda at once, so the keys read
        // HighScore0 to HighScore3.
        for (int i = 0; i < 4; i++)
            Add<DisplayPlayerPrefs>(Make("High Score " + i, highScores.gameObject, typeof(Text)), d => d.key = "HighScore" + i);
        var reset = Make("High Score Reset");
        // The object is deactivated before ResetHighScores is added, so the component is not woken
        // at AddComponent; it gets Awake only when the object becomes active, which the button
        // asks of events.Enable.
        reset.SetActive(false);
        reset.AddComponent<ResetHighScores>();
        MenuButton("Reset High Scores Button", highScores, () => events.Enable(reset));
        MenuButton("High Score Back Button", highScores, () => manager.ShowMenu(main));

        var volume = Make("Volume Slider", settings.gameObject, typeof(Slider));
        Add<VolumeChange>(volume, v => { v.NormalMixerGroup = normal; v.CardboardMixerGroup = cardboard; });
        Sprite muted = new Sprite { name = "Muted" }, unmuted = new Sprite { name = "Unmuted" };
        var mute = MenuButton("Mute Button", settings).gameObject;
        // The icon starts as the unmuted sprite, the same one ResetSettings is given.
        mute.AddComponent<Image>().sprite = unmuted;
        Add<MuteMaster>(mute, m => { m.muted = muted; m.unmuted = unmuted; m.NormalMixerGroup = normal; m.CardboardMixerGroup = cardboard; });
        Slider graphics = QualitySlider("Graphics Slider", settings, "GraphicsQuality", 2f), shadows = QualitySlider("Shadows Slider", settings, "ShadowsQuality", 1f);
        var resetSettings = Add<ResetSettings>(Make("Settings Reset"), r =>
        {
            r.SoundSlider = volume.GetComponent<Slider>();
            r.GraphicsSlider = graphics;
            r.ShadowsSlider = shadows;
            r.image = mute.GetComponent<Image>();
            r.unmuted = unmuted;
            r.mixerGroup = normal;
        });
        MenuButton("Reset Settings Button", settings, resetSettings.ResetToDefault);
        MenuButton("Settings Back Button", settings, () => manager.ShowMenu(main));
        // Made last and at the root, so it wakes with every other main-menu object already in
        // place.
        Make("Quality Settings", null, typeof(LoadQualitySettings));
    }

    static Slider QualitySlider(string name, Menu menu, string key, float value)
    {
        var slider = Make(name, menu.gameObject, typeof(Slider)).GetComponent<Slider>();
        // The value is set before SliderChangePlayerPrefsInt exists, so this initial value never
        // reaches that component.
        slider.value = value;
        Add<SliderChangePlayerPrefsInt>(slider.gameObject, s => s.Key = key);
        return slider;
    }

    static void Gameplay()
    {
        var prefabs = Make("Prefabs");
        // Prefabs is deactivated before its children are made, so the templates under it are never
        // woken and stay invisible to Find and FindGameObjectsWithTag. Copies made by Instantiate
        // have no parent and come out active.
        prefabs.SetActive(false);
        var obstacle = Make("Obstacle", prefabs);
        // The tag sits on the child trigger, not on the obstacle root, so Touch("Obstacle")
        // reaches the trigger.
        Make("Obstacle Trigger", obstacle, typeof(Collider)).tag = "Obstacle";
        var point = Make("Point", prefabs, typeof(Collider));
        point.tag = "Point";
        var coin = Make("Coin", prefabs, typeof(Collider), typeof(Spin));
        GameObject center = Tile("Center Tile", prefabs, obstacle, point, coin), side = Tile("Side Tile", prefabs, obstacle, point, coin);

        var start = Make("Start Tile");
        start.tag = "Terrain";
        var rig = Make("Camera Rig");
        var head = Make("Head", rig);
        var reticle = Make("Reticle");
        Add<RecticleManager>(head, r => r.gaze = reticle);
        var scoreObject = Make("Score Text", null, typeof(Text), typeof(Animator));
        var score = scoreObject.GetComponent<Text>();
        score.text = "0";
        Controlled(scoreObject.GetComponent<Animator>());
        // MenuComponent's Awake runs inside this AddComponent, because the object is an active
        // root, and caches the Animator made above; the Animator must therefore exist first.
        var scoreText = scoreObject.AddComponent<MenuComponent>();
        Menu startMenu = MakeMenu("Start Menu"), endMenu = MakeMenu("End Menu"), bottomMenu = MakeMenu("Bottom Menu");
        Add<BottomMenuManager>(head, b => { b.from = 50f; b.to = 90f; b.Menu = bottomMenu; b.ScoreText = scoreText; });

        var player = Make("Player", null, typeof(Rigidbody), typeof(AudioSource), typeof(CardboardAudioSource), typeof(Freeze));
        var body = player.GetComponent<Rigidbody>();
        var freeze = player.GetComponent<Freeze>();
        player.GetComponent<AudioSource>().clip = new AudioClip { name = "Jump" };
        Add<PlayerController>(player, p => { p.head = head; p.maxSpeed = 12f; p.factor = 1f; });
        // Program's pitch 330 lies between to 300 and from 345 here, and its 30 lies between
        // Crouch's 15 and 40; 60 lies within BottomMenuManager's 50 to 90.
        var jump = Add<Jump>(player, j => { j.head = head; j.from = 345f; j.to = 300f; j.force = 4f; });
        Add<Crouch>(player, c => { c.head = head; c.from = 15f; c.to = 40f; c.transitionSpeed = 5f; });
        Add<Footsteps>(player, f => { f.rb = body; f.player = player; f.jump = jump; });
        Add<AddScore>(player, a => a.ScoreText = score);
        Add<PickUpManager>(player, p => p.CoinPickUpClip = new AudioClip { name = "Coin" });
        var save = Add<SaveProgress>(Make("Save Progress"));
        Add<StartEndManager>(player, s =>
        {
            s.StartMenu = startMenu;
            s.EndMenu = endMenu;
            s.ScoreText = scoreText;
            s.Head = head;
            s.SaveProgress = save;
            s.ScoreTextUI = score;
        });
        Add<LevelGenerator>(player, l =>
        {
            l.StartSegment = start;
            l.CenterSegmentPrefabs = new[] { center };
            l.SideSegmentPrefabs = new[] { side };
            l.MeshCenter = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(60f, 20f, 1f)) };
        });
        Add<FollowPlayer>(rig, f => { f.player = player; f.offset = new Vector3(0f, 1.6f, 0f); });

        var events = Make("Events", null, typeof(SetActiveComponent), typeof(SetActiveObject));
        var setComponent = events.GetComponent<SetActiveComponent>();
        // The listeners run in the order added, as UnityEvent does: unfreeze, bottom menu, score
        // text, then closing the start menu.
        MakeButton("Play Button", startMenu, freeze.Unfreeze, () => setComponent.EnableBottomMenu(head),
            () => setComponent.EnableScoreText(scoreText), () => startMenu.IsOpen = false);
        Add<PauseGame>(Make("Pause Image", bottomMenu.gameObject, typeof(Animator)), p => p.Player = body);

        Add<DisplayUpdatedScore>(Make("End Score Text", endMenu.gameObject, typeof(Text)));
        Add<DisplayUpdatedPlayerPrefs>(Make("Cash Text", endMenu.gameObject, typeof(Text)), d => d.key = "Cash");
        var saveMe = MakeButton("Save Me Button", endMenu);
        var price = Add<SaveMePriceController>(saveMe.gameObject, s => s.PriceText = Make("Price Text", saveMe.gameObject, typeof(Text)).GetComponent<Text>());
        // Because of this order, Saved runs before ToggleAlreadySaved and before the player is
        // unfrozen.
        saveMe.onClick.AddListener(price.Saved);
        saveMe.onClick.AddListener(save.ToggleAlreadySaved);
        saveMe.onClick.AddListener(freeze.Unfreeze);
        saveMe.onClick.AddListener(() => endMenu.IsOpen = false);
        saveMe.onClick.AddListener(() => setComponent.EnableBottomMenu(head));
        saveMe.onClick.AddListener(() => setComponent.EnableScoreText(scoreText));
        var loader = Add<SceneLoader>(Make("Scene Loader"));
        MakeButton("Menu Button", endMenu, () => loader.LoadScene(ESceneNames.MainMenu.ToString()));
        MakeButton("Restart Button", endMenu, () => loader.LoadScene(ESceneNames.Gameplay.ToString()));
        var slowMo = Make("Slow Motion");
        // The object is inactive before SlowMo is added, so factor 0.5 is already set when Awake
        // runs, once the object becomes active.
        slowMo.SetActive(false);
        Add<SlowMo>(slowMo, s => s.factor = 0.5f);
        MakeButton("Slow Motion Button", endMenu, () => events.GetComponent<SetActiveObject>().Enable(slowMo));
    }

    /// <summary>A track tile: its placers put an obstacle, random obstacles or points, and coins on its spots.</summary>
    static GameObject Tile(string name, GameObject prefabs, GameObject obstacle, GameObject point, GameObject coin)
    {
        var tile = Make(name, prefabs);
        tile.tag = "Terrain";
        var spots = Enumerable.Range(0, 6).Select(i => Make("Spot " + i, tile).transform).ToArray();
        // x alternates between -2 and 2, and z steps by 8 from -20; spot 3 sits at (2, 0, 4), and
        // spot 5 at (2, 0, 20).
        for (int i = 0; i < spots.Length; i++) spots[i].localPosition = new Vector3(i % 2 * 4f - 2f, 0f, i * 8f - 20f);
        // The ranges split the six spots: spot 0 goes to ObjectPlacer, spots 1 and 2 to
        // RandomObjectPlacer, and spots 3 to 5 to CoinPlacer.
        Add<ObjectPlacer>(tile, p => { p.EmptyTransforms = spots[..1]; p.ObjectPrefab = obstacle; p.RandomRotation = true; });
        Add<RandomObjectPlacer>(tile, p =>
        {
            p.EmptyTransforms = spots[1..3];
            p.ObjectPrefabs = new[] { obstacle, point };
            p.ChanceForObject = new[] { 1, 3 };
            p.ChanceForSpawn = 80;
        });
        Add<CoinPlacer>(tile, p => { p.EmptyTransforms = spots[3..]; p.CoinlePrefab = coin; p.ChanceForSpawn = 70; });
        return tile;
    }

    static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        // The parent is set before any component is added, so under an inactive parent nothing is
        // woken; on an active object, each Behaviour gets Awake and OnEnable at once.
        go.transform.parent = parent?.transform;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        var component = go.AddComponent<T>();
        // set runs after AddComponent, so on an active object the values it assigns are missing in
        // Awake and OnEnable and present from Start on.
        set?.Invoke(component);
        return component;
    }

    /// <summary>A menu whose animator controller moves to "Open" or "Closed" as IsOpen says.</summary>
    static Menu MakeMenu(string name)
    {
        // RectTransform takes the Transform's place as the first component, and the Animator and
        // CanvasGroup exist before Menu is added and woken.
        var go = new GameObject(name, typeof(RectTransform), typeof(Animator), typeof(CanvasGroup));
        Controlled(go.GetComponent<Animator>());
        return go.AddComponent<Menu>();
    }

    /// <summary>
    /// While IsOpen is never set, GetBool gives false and the state becomes "Closed" at the next
    /// Update.
    /// </summary>
    static void Controlled(Animator animator) => animator.controller = a => a.GetBool("IsOpen") ? "Open" : "Closed";

    static Button MakeButton(string name, Menu menu, params Action[] listeners)
    {
        var button = Make(name, menu.gameObject, typeof(Button)).GetComponent<Button>();
        foreach (var listener in listeners) button.onClick.AddListener(listener);
        return button;
    }
}
