// The scene "GameScene" built in code, as Unity would load it: the objects, their scripts, and the scripts'
// public fields wired as the scene's inspector would. Art is a blank placeholder. UI is laid out in screen
// pixels (540 x 960, origin bottom left), each position the centre of its rectangle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Session registers Build under this name and then loads the scene by it.
    /// </summary>
    public const string Name = "GameScene";

    /// <summary>Panels as a player sees them, and the scene's prefabs by tag (for engine events).</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();
    /// <summary>
    /// Panels gets every object made by Panel, in build order, and Session.Show lists those active
    /// in the hierarchy; Prefabs maps a tag to the last template registered with it, so the second
    /// ball set and the fourth Fire replace earlier entries, and Session.Other instantiates from
    /// it.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

    public static void Build()
    {
        // Both lists are static, so they are emptied first; a second Build would otherwise keep
        // objects from the earlier scene.
        Panels.Clear();
        Prefabs.Clear();
        GameObject cam = World("Main Camera", null, 0, 0, typeof(Camera));
        // The MainCamera tag lets Camera.main, used by the shake code, find this camera; at z -10
        // it faces the z 0 plane where everything else is placed.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);

        GameObject prefabs = new GameObject("Prefabs");
        // Templates live under this inactive root, so they stay out of play and out of
        // FindGameObjectsWithTag, which returns only active objects; Instantiate copies come out
        // active because each template's own active flag stays on.
        prefabs.SetActive(false);

        // The EventSystem sits here so EventSystem.current exists when ScreenExtension raycasts
        // for UI.
        World("ScreenExtension", null, 0, 0, typeof(EventSystem), typeof(ScreenExtension));
        World("IAPManager", null, 0, 0, typeof(IAPManager));
        World("JavaCallBradge", null, 0, 0, typeof(JavaCallBradge));
        // Quad must exist before BuildPlayer, which finds it by name.
        World("Quad", null, 0, -4.6f, typeof(QuadController), typeof(Collider2D));
        // A trigger seven units up; EdgeController destroys whatever reaches it.
        World("Edge", null, 0, 7f, typeof(EdgeController), typeof(Collider2D)).GetComponent<Collider2D>().isTrigger = true;

        GameObject particles = World("ParticleManager", null, 0, 0, typeof(ParticleManager));
        // Every still-empty object field of the particle manager is filled, and array fields get
        // eight entries each.
        Fill(particles.GetComponent<ParticleManager>(), particles, true, 8);

        GameObject audio = World("AudioManager", null, 0, 0, typeof(AudioManager), typeof(AudioSource));
        AudioManager audioManager = audio.GetComponent<AudioManager>();
        // Wired before Fill, so Fill skips it and only makes the clips, each a bare AudioClip
        // named after its field.
        audioManager.audioSource = audio.GetComponent<AudioSource>();
        Fill(audioManager, audio, true, 0);

        GameObject stage = World("SkinAnimation", null, 0, 0, typeof(SkinAnimation));
        SkinAnimation skins = stage.GetComponent<SkinAnimation>();
        skins.island = World("island", stage, 0, 0);
        // The island starts hidden with the tree beneath it; Fill then adds hidden objects for the
        // remaining fields and empty arrays.
        skins.island.SetActive(false);
        skins.tree = World("tree", skins.island, 0, 0);
        Fill(skins, stage, false, 0);

        BuildPlayer(prefabs);
    }

    static void BuildPlayer(GameObject prefabs)
    {
        // World sets the world position after parenting, so the children's coordinates below are
        // world positions near the player's -3.8, not offsets; they do inherit its 0.8 scale.
        GameObject playerObj = World("Player", null, 0, -3.8f, typeof(Collider2D), typeof(PlayerController));
        playerObj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        PlayerController p = playerObj.GetComponent<PlayerController>();
        p.fireSpeed = 30;
        p.playerMoveDuration = 0.05f;
        p.playerBody = World("playerBody", playerObj, 0, -3.7f, typeof(SpriteRenderer));
        p.leftWheel = World("leftWheel", playerObj, -0.3f, -4.1f, typeof(SpriteRenderer));
        p.rightWheel = World("rightWheel", playerObj, 0.3f, -4.1f, typeof(SpriteRenderer));
        p.quad = GameObject.Find("Quad");
        // Unparented and hidden until ShowCoinValue moves it to a picked-up coin.
        p.coinValue = World("coinValue", null, 0, 0, typeof(TextMesh));
        p.coinValue.SetActive(false);

        string[] sizes = { "Ball_s", "Ball_m", "Ball_l", "Ball_xl" };
        // Two template sets with the same four tags and sizes 0 to 3; the second set is the one
        // Prefabs keeps.
        p.balls = Many(4, i => Ball(prefabs, sizes[i], i));
        p.balls2 = Many(4, i => Ball(prefabs, sizes[i], i));
        p.sprites = Many(7, i => new Sprite { name = "ball" + i });
        p.sprites2 = Many(7, i => new Sprite { name = "ball2_" + i });
        p.coinsObjs = new[] { Prefab(prefabs, "Coin_y", 0.3f, 0.3f, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D)) };
        p.fires = Many(4, i => Prefab(prefabs, "Fire", 0.1f, 0.3f, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D)));
        p.Clouds = Many(2, i => Prefab(prefabs, "Cloud", 1.5f, 0.8f, typeof(SpriteRenderer)));
        p.cloudsSprites = Many(15, i => new Sprite { name = "cloud" + i });
        // ScreenshowPlayer indexes body and wheel sprites by the player skin, so it needs 0 to 3,
        // while CloudAnimation's cloud sprites cover skins 0 to 14.
        p.playerBodySprites = Many(4, i => new Sprite { name = "body" + i });
        p.playerWheelSprites = Many(4, i => new Sprite { name = "wheel" + i });
        p.skinSprites = Many(15, i => new Sprite { name = "skin" + i });
        p.skinMaterials = Many(15, i => new Material { name = "skin" + i });

        // Centred at 270,480 with size 540 x 960, the canvas covers the whole screen; every UI
        // position below is a centre in those pixels.
        GameObject canvas = Ui("Canvas", null, 270, 480, 540, 960, typeof(Canvas));
        p.PlayCanvas = canvas.GetComponent<Canvas>();

        p.MenuPannel = Panel("MenuPannel", canvas, true);
        p.menuTopPannel = Panel("menuTopPannel", p.MenuPannel, true);
        p.settingBGButton = Ui<Button>("settingBGButton", p.menuTopPannel, 40, 910, 60, 60, typeof(Image));
        p.audioButton = Ui<Button>("audioButton", p.menuTopPannel, 40, 910, 60, 60, typeof(Image));
        p.vibrateButton = Ui<Button>("vibrateButton", p.menuTopPannel, 40, 910, 60, 60, typeof(Image));
        p.settingButton = Ui<Button>("settingButton", p.menuTopPannel, 40, 910, 60, 60, typeof(Image));
        p.noadsButton = Ui<Button>("noadsButton", p.menuTopPannel, 120, 910, 80, 60, typeof(Image));
        p.coinText = Ui<Text>("coinText", p.menuTopPannel, 470, 910, 120, 50);
        p.bestScoreOrange = Ui<Text>("bestScore", p.menuTopPannel, 270, 780, 200, 50);
        p.besScorePurple = Ui<Text>("bestScorePurple", p.menuTopPannel, 270, 780, 200, 50);
        p.bestScoreBlue = Ui<Text>("bestScoreBlue", p.menuTopPannel, 270, 780, 200, 50);
        p.bestScoreYellow = Ui<Text>("bestScoreYellow", p.menuTopPannel, 270, 780, 200, 50);
        p.finger = Ui<RawImage>("finger", p.menuTopPannel, 270, 300, 80, 80);
        // Raycasting off keeps the hint and the label out of ScreenExtension's UI test, so a press
        // on them is not counted as a press on UI.
        p.finger.raycastTarget = false;
        Label("tapToPlay", p.menuTopPannel, 270, 380, "TapToPlay").raycastTarget = false;

        p.menuBottonPannel = Panel("menuBottonPannel", p.MenuPannel, true);
        // The four upgrade cards sit 135 pixels apart from x 67 to 472, each 125 wide, across the
        // 540-pixel width.
        p.fireSpeedButton = Upgrade(p.menuBottonPannel, "fireSpeed", 67, out p.fireSpeedValue, out p.fireSpeedPrice);
        p.firePowerButton = Upgrade(p.menuBottonPannel, "firePower", 202, out p.firePowerValue, out p.firePowerPrice);
        p.coinsRateButton = Upgrade(p.menuBottonPannel, "coinsRate", 337, out p.coinsRateValue, out p.coinsRatePrice);
        p.offlineEaringButton = Upgrade(p.menuBottonPannel, "offlineEaring", 472, out p.offlineEaringValue, out p.offlineEaringPrice);

        p.PlayPannel = Panel("PlayPannel", canvas, false);
        p.PlayingScore = Ui<Text>("PlayingScore", p.PlayPannel, 270, 900, 200, 60);

        p.GameOverPannel = Panel("GameOverPannel", canvas, false);
        p.GameOverScore = Ui<Text>("GameOverScore", p.GameOverPannel, 270, 650, 300, 80);
        p.GameOverBestScore = Ui<Text>("GameOverBestScore", p.GameOverPannel, 270, 570, 400, 60);
        // The continue offer and its skip hint show before the results, while the panels are hidden.
        p.continuButton = Ui<Button>("continuButton", canvas, 270, 420, 240, 80, typeof(Image));
        p.continuButton.gameObject.SetActive(false);
        // The counter and the skip hint are children of the button, so hiding the button hides
        // both; the hint is also hidden on its own.
        p.counter = Ui<Text>("counter", p.continuButton.gameObject, 270, 420, 60, 60);
        p.tapToSkip = Label("tapToSkip", p.continuButton.gameObject, 270, 150, "TapToSkip");
        p.tapToSkip.gameObject.SetActive(false);
        // Under the game-over panel, so the bonus shows only with the results.
        p.bonusPanel = Ui<RawImage>("bonusPanel", p.GameOverPannel, 270, 300, 300, 80);
        p.bonusCoinsText = Ui<Text>("bonusCoinsText", p.bonusPanel.gameObject, 270, 300, 200, 50);

        p.TutorialPannel = Panel("TutorialPannel", canvas, false);
        p.menuTutorialPannel = Panel("menuTutorialPannel", p.TutorialPannel, false);
        p.tutorialMask1 = Panel("tutorialMask1", p.TutorialPannel, false);
        p.tutorialMask2 = Panel("tutorialMask2", p.TutorialPannel, false);
        p.tutorialMask3 = Panel("tutorialMask3", p.TutorialPannel, false);
        p.tutorialMask4 = Panel("tutorialMask4", p.TutorialPannel, false);
        p.fingerTutorialText = Label("fingerTutorialText", p.TutorialPannel, 270, 500, "SwipeToMove");
        p.fingerTutorialImage = Ui<RawImage>("fingerTutorialImage", p.TutorialPannel, 270, 420, 80, 80);
        p.upgradeTutorialText = Label("upgradeTutorialText", p.TutorialPannel, 270, 300, "UpgradeHint");
        p.upgradeTutorialImage = Ui<RawImage>("upgradeTutorialImage", p.TutorialPannel, 67, 200, 80, 80);
        p.tapTutorialText = Label("tapTutorialText", p.TutorialPannel, 270, 500, "TapToStart");
        // Each tutorial hint starts hidden until its step shows it.
        foreach (Component c in new Component[] { p.fingerTutorialText, p.fingerTutorialImage, p.upgradeTutorialText, p.upgradeTutorialImage, p.tapTutorialText })
            c.gameObject.SetActive(false);
        p.fireTutorial = Ui<RawImage>("fireTutorial", p.TutorialPannel, 270, 150, 40, 40);

        p.quitPannel = Panel("quitPannel", canvas, false);
        Ui<Button>("quitOk", p.quitPannel, 200, 440, 120, 60, typeof(Image));
        Ui<Button>("quitCancel", p.quitPannel, 340, 440, 120, 60, typeof(Image));

        p.achivementPannel = Panel("achivementPannel", canvas, false);
        Ui<RawImage>("achivementImage", p.achivementPannel, 270, 520, 200, 200);
        p.skinImage = Ui<Image>("skinImage", p.achivementPannel, 270, 520, 160, 160);
        p.achivementDescribe = Ui<Text>("achivementDescribe", p.achivementPannel, 270, 380, 420, 60);

        p.offlinePannel = Panel("offlinePannel", canvas, false);
        // Tagged as well as named, so Session's send command can reach it either way.
        p.offlinePannel.tag = "offlinePannel";
        p.offlineCoin = Ui<Text>("offlineCoin", p.offlinePannel, 270, 520, 200, 60);
        Ui<Button>("collectButton", p.offlinePannel, 200, 380, 120, 60, typeof(Image));
        p.offlineDoubleButton = Ui<Button>("offlineDoubleButton", p.offlinePannel, 340, 380, 120, 60, typeof(Image));

        p.waitIAPPannel = Panel("waitIAPPannel", canvas, false);
        // The fields the scene's other menus (skins, player skins, progress, developer) hold.
        GameObject others = Panel("otherMenus", canvas, false);
        // Inactive and zero-sized; these buttons exist to fill the fields.
        p.playerSkins = Many(4, i => Ui<Button>("playerSkin" + i, others, 0, 0, 0, 0, typeof(Image)));
        p.playerSprites = Many(4, i => new Sprite { name = "player" + i });
        p.skins = Many(15, i => Ui<Button>("skin" + i, others, 0, 0, 0, 0, typeof(Image)));
        // Runs after all explicit wiring, so it fills only fields still null, such as textures,
        // under the hidden otherMenus panel; arrays left null become empty.
        Fill(p, others, true, 0);
    }

    static GameObject Ball(GameObject prefabs, string tag, int size)
    {
        // Size 0 to 3 gives scales 0.5, 0.7, 0.9 and 1.1.
        float scale = 0.5f + 0.2f * size;
        // The UI Text holds the ball's starting number, which BallController passes on when it
        // splits; the TextMesh child below counts hits down and the TextMeshPro child shows the
        // count.
        GameObject ball = Prefab(prefabs, tag, scale, scale, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Collider2D),
            typeof(Text), typeof(Shadow), typeof(BallController));
        // BallController uses size for the explosion and stops splitting at 0.
        ball.GetComponent<BallController>().size = size;
        World("label", ball, 0, 0, typeof(TextMeshPro));
        World("number", ball, 0, 0, typeof(TextMesh));
        World("shadowObj", ball, 0, 0, typeof(SpriteRenderer));
        return ball;
    }

    static GameObject Prefab(GameObject prefabs, string tag, float w, float h, params Type[] types)
    {
        // The tag doubles as the name, and Prefabs[tag] overwrites any earlier template with the
        // same tag.
        GameObject go = World(tag, prefabs, 0, 0, types);
        go.tag = tag;
        go.transform.localScale = new Vector3(w, h, 1);
        Prefabs[tag] = go;
        return go;
    }

    static Button Upgrade(GameObject parent, string name, float x, out Text value, out Text price)
    {
        // A card 125 x 150 centred at y 90; the icon is its only RawImage, which is what
        // rewardUpgradeCalledBack's GetComponentInChildren<RawImage> finds.
        Button button = Ui<Button>(name + "Button", parent, x, 90, 125, 150, typeof(Image));
        Ui<RawImage>(name + "Icon", button.gameObject, x, 60, 40, 40);
        value = Ui<Text>(name + "Value", button.gameObject, x, 130, 120, 40);
        price = Ui<Text>(name + "Price", button.gameObject, x, 60, 80, 40);
        return button;
    }

    static T[] Many<T>(int n, Func<int, T> make)
    {
        T[] items = new T[n];
        // make receives each index 0 to n-1 in order; n of 0 gives an empty array.
        for (int i = 0; i < n; i++) items[i] = make(i);
        return items;
    }

    static GameObject World(string name, GameObject parent, float x, float y, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // Parent first, then position, so x and y are world coordinates whatever the parent; a
        // null parent leaves the object at the root.
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, float x, float y, float w, float h, params Type[] types)
    {
        // RectTransform is listed first so the object is created with it and the cast below holds;
        // sizeDelta then sets width and height about the centre.
        GameObject go = World(name, parent, x, y, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        return go;
    }

    static T Ui<T>(string name, GameObject parent, float x, float y, float w, float h, params Type[] more) where T : Component
    {
        GameObject go = Ui(name, parent, x, y, w, h, more);
        // GetComponent comes first so a T already listed in more is not added a second time.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, float x, float y, string key)
    {
        // Every label is 420 x 60 and carries a LocalizationText holding its key.
        Text text = Ui<Text>(name, parent, x, y, 420, 60, typeof(LocalizationText));
        text.GetComponent<LocalizationText>().key = key;
        return text;
    }

    static GameObject Panel(string name, GameObject parent, bool active)
    {
        // Each panel covers the full 540 x 960 screen.
        GameObject panel = Ui(name, parent, 270, 480, 540, 960);
        panel.SetActive(active);
        // Registered whether active or not; Show filters by activeInHierarchy, so a panel under a
        // hidden parent is not listed.
        Panels.Add(panel);
        return panel;
    }

    /// <summary>Fills each still-empty public field: placeholders for art and sound, objects under the parent for the rest.</summary>
    static void Fill(object script, GameObject parent, bool active, int arrayLength)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields already set by the wiring above are left alone.
            if (f.GetValue(script) != null) continue;
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Only UnityEngine.Object fields and arrays of them are filled; numbers, strings and
            // other types stay as they are.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
            if (!f.FieldType.IsArray) { f.SetValue(script, Make(type, f.Name, parent, active)); continue; }
            Array items = Array.CreateInstance(type, arrayLength);
            // Entries are named after the field plus the index, e.g. sprites0; arrayLength 0
            // leaves an empty array.
            for (int i = 0; i < arrayLength; i++) items.SetValue(Make(type, f.Name + i, parent, active), i);
            f.SetValue(script, items);
        }
    }

    static object Make(Type type, string name, GameObject parent, bool active)
    {
        // Assets such as Sprite, AudioClip, Texture and Material are created bare and named; only
        // components and GameObjects get a scene object.
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(type);
            placeholder.name = name;
            return placeholder;
        }
        // Under a UI parent the new child gets a RectTransform, elsewhere a plain transform, both
        // at the origin.
        bool ui = parent.transform is RectTransform;
        GameObject go = ui ? Ui(name, parent, 0, 0, 0, 0) : World(name, parent, 0, 0);
        go.SetActive(active);
        // A GameObject field gets the object itself, a component field a newly added component of
        // that type.
        return type == typeof(GameObject) ? go : go.AddComponent(type);
    }
}
