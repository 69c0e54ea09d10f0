using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Soomla.Store.Example;
using UnityEngine;

/// <summary>
/// The game's scenes, laid out in code as the scene files would have them, with blank placeholder
/// objects for the art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// MainScene turns these layer numbers into bit masks with 1 &lt;&lt; layer, so HeroLayer 8
    /// gives mask 256 and GuiLayer 5 gives 32; Cameras puts the UI camera on NguiLayer.
    /// </summary>
    const int GuiLayer = 5, HeroLayer = 8, Tk2dLayer = 9, NguiLayer = 10;
    /// <summary>
    /// At 100 pixels a world unit, -3 places the hero 300 pixels below the screen centre.
    /// </summary>
    const float HeroY = -3f;

    /// <summary>
    /// Each Cameras call sets this to its scene's new NGUI camera, and MainScene reads it to wire
    /// the tutorial and movement scripts.
    /// </summary>
    static Camera uiCamera;

    /// <summary>The player's screen and platform, and the scenes in build order.</summary>
    public static void Register()
    {
        // Builders size cameras and colliders from Screen.width and Screen.height, so these values
        // have to be set before any scene loads.
        Screen.width = 720;
        Screen.height = 1280;
        Screen.dpi = 320f;
        Application.platform = RuntimePlatform.Android;
        Engine.AddScene("Preloader", Preloader);
        Engine.AddScene("Main", MainScene);
        Engine.AddScene("Costumes", Costumes);
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Credits", Credits);
        Engine.AddScene("Inventory", Inventory);
    }

    static void Preloader()
    {
        // Only the cameras are needed here; the returned main camera goes unused.
        Cameras();
        var preloader = Make("Preloader").AddComponent<PreloaderController>();
        // The branding and the four black fades start inactive, and each fade field gets a blank
        // object carrying the component type it asks for.
        Fill(preloader, "ranidagamesbranding", "blackAlpha1", "blackAlpha2", "blackAlpha3", "blackAlpha4");
        // These handlers are attached after Fill because the fade fields stay null until Fill
        // fills them; each finished fade starts the next step.
        preloader.blackAlpha1.onFinished += preloader.ShowRenrivik;
        preloader.blackAlpha2.onFinished += preloader.ShowBlackAlpha3;
        preloader.blackAlpha3.onFinished += preloader.ShowMainMenu;
        preloader.blackAlpha4.onFinished += preloader.ShowFader;
    }

    static void MainScene()
    {
        Camera main = Cameras();
        // The tag and layer set below let lookups by tag and HeroLayer's mask find the hero.
        GameObject heroObject = Make("Hero", null, HeroY);
        heroObject.tag = "Player";
        heroObject.layer = HeroLayer;
        heroObject.AddComponent<BoxCollider2D>();
        HeroView hero = heroObject.AddComponent<HeroView>();
        HeroMovement movement = heroObject.AddComponent<HeroMovement>();

        var core = Make("GameCore").AddComponent<GameCore>();
        core.hero = hero;
        // The gem template becomes an asset rather than staying a scene object.
        core.gemPrefab = Engine.MakeAsset(Make("Gem"));
        Fill(Make("SoundAndMusic").AddComponent<SoundAndMusicController>());

        // Builds one child look per Costume value except none, each with a tk2dSprite, in enum
        // order. The Costumes scene later prices the looks by this order.
        hero.costume = Enum.GetValues(typeof(Costume)).Cast<Costume>().Where(c => c != Costume.none).Select(c =>
        {
            GameObject look = Make(c.ToString(), heroObject.transform);
            look.AddComponent<tk2dSprite>();
            return new CostumeCollection { costumeType = c, costumeGameObject = look };
        }).ToArray();
        var end = Make("EndScore").AddComponent<EndScoreController>();
        hero.endScoreController = end;
        // Fill skips costume and endScoreController because they are already set; only the caption
        // gets a blank, and it starts inactive.
        Fill(hero, "DontLetMeGoCaption");

        GameObject playfield = Make("Playfield");
        playfield.layer = Tk2dLayer;
        // Covers the whole view in world units: 720/100 by 1280/100 gives 7.2 by 12.8.
        playfield.AddComponent<BoxCollider2D>().size = new Vector2(Screen.width / 100f, Screen.height / 100f);

        var tutorial = Make("Tutorial").AddComponent<TutorialController>();
        tutorial.tk2dCamera = main;
        tutorial.nguiCamera = uiCamera;
        Fill(tutorial);
        movement.tutorialController = tutorial;
        movement.toolkit2dCamera = main;
        movement.nguiCamera = uiCamera;
        // Each mask holds a single layer's bit, e.g. 1 << 10 = 1024 for NGUI.
        movement.guiLayerMask = 1 << GuiLayer;
        movement.tk2dLayerMask = 1 << Tk2dLayer;
        movement.nguiLayerMask = 1 << NguiLayer;
        movement.heroLayerMask = 1 << HeroLayer;

        var score = Make("GameScore").AddComponent<GameScoreController>();
        score.scoreLabel = Make("ScoreLabel", score.transform).AddComponent<UILabel>();
        score.scoreLabel.text = "0";
        score.scoreLineHolderPrefab = ScoreLine();
        score.bestScoreLineHolderPrefab = Line(Make("BestScoreLine").AddComponent<BestScoreLineController>());

        var background = Make("Background").AddComponent<BackgroundController>();
        background.gameScoreController = score;
        Fill(background);
        // 12.8 is one screen height, so this background starts just above the view; the second
        // sits 2.5 units higher still.
        background.background1_1.transform.localPosition = new Vector3(0f, 12.8f);
        background.background2_2.transform.localPosition = new Vector3(0f, 15.3f);
        // Set before Fill(score), so Fill leaves this field alone instead of giving it a blank.
        score.backgroundToScore = background.background2_2;
        Fill(score);

        var patterns = Make("Patterns").AddComponent<PatternController>();
        // Sets the fields pattern1Prefab through pattern37Prefab by name, one built template each.
        for (int n = 1; n <= 37; n++) typeof(PatternController).GetField("pattern" + n + "Prefab").SetValue(patterns, Pattern(n));

        var title = Make("Title").AddComponent<TitleController>();
        // Fades the title from opaque to clear once its script enables the tween, then calls Hide.
        Fade(title, 1f, 0f).onFinished += title.Hide;
        Fill(title);
        var buttons = Make("Buttons").AddComponent<ButtonsController>();
        Fade(buttons, 1f, 0f).onFinished += buttons.Hide;
        Fill(buttons, "nosoundButton", "blackSprite");

        end.OtherScoreLabel = score.scoreLabel;
        end.Holder = Make("Holder", end.transform);
        end.newRecord = Make("NewRecord", end.transform);
        // Holder and newRecord get fades from clear to opaque. They are switched off only after
        // their tweens are added.
        Fade(end.Holder.AddComponent<TweenAlpha>(), 0f, 1f);
        Fade(end.newRecord.AddComponent<TweenAlpha>(), 0f, 1f);
        end.Holder.SetActive(false);
        end.newRecord.SetActive(false);
        Fill(end);

        Make("GameplayMusic").AddComponent<GameplayMusicController>();
        Make("Ads").AddComponent<AdsController>();
        Make("Adjust").AddComponent<AdjustController>();
        var playGames = Make("PlayGames").AddComponent<GooglePlayGamesController>();
        playGames.leaderboardID = "best_score";
        Fill(playGames);
        Fill(Make("Analytics").AddComponent<GoogleAnalyticsTrackerScript>());
        Make("FadeRemover").AddComponent<ScreenFadeRemover>();
    }

    /// <summary>The obstacle scripts that no Pattern_N holds, each in a pattern without a class.</summary>
    static readonly Dictionary<int, Type> obstacles = new Dictionary<int, Type>
    {
        { 7, typeof(Pattern_7_Handler) }, { 9, typeof(Pattern_9_Handler) },
        { 15, typeof(Pattern_15Controller) }, { 8, typeof(SquareRotator) }, { 10, typeof(SquareLeftRightMover) },
        { 11, typeof(RotateAround) }, { 14, typeof(RotateHalf) }, { 20, typeof(RotateCross) },
        { 21, typeof(RectangleWobble) }, { 23, typeof(ExpandingSquare) }, { 24, typeof(ExpandingSquareSlowLarge) },
        { 25, typeof(SquareHeartBeat) }, { 28, typeof(Poping) },
    };

    /// <summary>
    /// The patterns placed in view, with pattern 13's lifecycle: they summon the next group on a
    /// timer and leave upwards once their laser has fired.
    /// </summary>
    static readonly int[] inView = { 13, 14, 27, 28 };

    static GameObject Pattern(int n)
    {
        GameObject root = Make("Pattern" + n);
        // Every pattern template carries PatternOnce with its number, whatever else it holds.
        root.AddComponent<PatternOnce>().patternNumber = n;
        // Looks for a class named Pattern_N in the game assembly; a null result means the pattern
        // has no class of its own.
        Type own = typeof(GameCore).Assembly.GetType("Pattern_" + n);
        if (own != null) Fill(root.AddComponent(own));
        if (inView.Contains(n))
        {
            var lazer = Make("LazerHolder", root.transform).AddComponent<LazerHolder>();
            // Pattern 13 reuses the Pattern_13 that its own class lookup already added; the others
            // in view get a new one.
            lazer.pattern_13 = root.GetComponent<Pattern_13>() ?? root.AddComponent<Pattern_13>();
            Fill(lazer, "laser", "laserCollider");
        }
        else if (own == null) root.AddComponent<Pattern_15>();
        if (obstacles.TryGetValue(n, out Type type))
        {
            Component obstacle = Make("Obstacle", root.transform).AddComponent(type);
            // These speeds and radii are set before Fill; Fill only fills null object fields,
            // never numbers.
            if (obstacle is RotateAround around) around.radius = around.speed = 2f;
            if (obstacle is RotateHalf half) half.radius = half.speed = 2f;
            if (obstacle is RectangleWobble wobble) wobble.speed = 1f;
            Fill(obstacle);
        }
        return Engine.MakeAsset(root);
    }

    static GameObject ScoreLine()
    {
        var line = Make("ScoreLine").AddComponent<ScoreLineController>();
        line.ScoreTextHolder = Make("ScoreTextHolder", line.transform);
        // Five digit sprites, Char0 to Char4, under the text holder.
        line.chars = Enumerable.Range(0, 5).Select(i => Make("Char" + i, line.ScoreTextHolder.transform).AddComponent<tk2dSprite>()).ToArray();
        return Line(line);
    }

    /// <summary>A line across the screen that the hero passes through.</summary>
    static GameObject Line(MonoBehaviour line)
    {
        // Spans the screen's width, 7.2 units, with a thin 0.2-unit height.
        line.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(Screen.width / 100f, 0.2f);
        Fill(line);
        return Engine.MakeAsset(line.gameObject);
    }

    static void Costumes()
    {
        Cameras();
        var costumes = Make("Costumes").AddComponent<CostumeController>();
        Fill(costumes);
        GameObject carousel = Make("Carousel");
        var center = carousel.AddComponent<UICenterOnChild>();
        var items = new List<CostumeItem>();
        // Reads the hero through GameCore.Hero, which depends on the Main scene. Program.Start
        // loads Main and runs one frame before it loads this scene.
        foreach (CostumeCollection look in GameCore.Hero.costume)
        {
            var item = Make(look.costumeType.ToString(), carousel.transform).AddComponent<CostumeItem>();
            item.costume = look.costumeType;
            // items.Count is this look's index before it is added, so the third look costs 100 × 2
            // = 200 gems. White costs 0 wherever it falls.
            item.gemCost = look.costumeType == Costume.white ? 0 : 100 * items.Count;
            Fill(item, "spiralIcon");
            items.Add(item);
        }
        var equip = carousel.AddComponent<CostumeEquipBuyUseController>();
        equip.centerOnChild = center;
        // Read after each item's Fill, which gave every item its particle object.
        equip.particles = items.Select(i => i.particle).ToArray();
        equip.gemLabel = costumes.gemLabel;
        // The equip script's blanks go under a separate object, so the carousel's children are
        // only the items that "center NAME" looks up.
        Fill(equip, Make("CostumeButtons").transform);
        Make("FadeRemover").AddComponent<ScreenFadeRemover>();
    }

    static void Shop()
    {
        Cameras();
        Fill(Make("Shop").AddComponent<ShopController>());
        GameObject carousel = Make("Carousel");
        var center = carousel.AddComponent<UICenterOnChild>();
        foreach (ShopItemType type in Enum.GetValues(typeof(ShopItemType)))
        {
            // Each item is named after its enum value so that it can be found by name.
            GameObject item = Make(type.ToString(), carousel.transform);
            item.AddComponent<ShopItem>().shopItemType = type;
            item.AddComponent<UISprite>();
            if (type == ShopItemType.noads) item.AddComponent<NoAdsController>();
            if (type == ShopItemType.unlock_all_costumes) item.AddComponent<UnlockAllCostumesController>();
        }
        var swoof = Make("Swoof").AddComponent<SwoofSoundHanlder>();
        swoof.centerOnChild = center;
        Fill(swoof);
        var buyer = Make("ShopItemController").AddComponent<ShopItemController>();
        buyer.swoofSoundHandler = swoof;
        Fill(buyer);
        Fill(Make("SpecialOffers").AddComponent<SpecialOfferController>(), "SpecialOffer1", "SpecialOffer2");
        Make("FadeRemover").AddComponent<ScreenFadeRemover>();
    }

    static void Credits()
    {
        Cameras();
        Fill(Make("Credits").AddComponent<CreditsTapController>());
        Make("FadeRemover").AddComponent<ScreenFadeRemover>();
    }

    /// <summary>NGUI's inventory example, reached only by name.</summary>
    static void Inventory()
    {
        Cameras();
        var database = Make("Database").AddComponent<InvDatabase>();
        string[] names = { "Sword", "Shield", "Armour" };
        for (int i = 0; i < names.Length; i++)
        {
            // Item ids run from 0 to 2, and each slot is cast from the id plus one: Shield has id
            // 1 and slot value 2.
            database.items.Add(new InvBaseItem { id = i, name = names[i], slot = (InvBaseItem.Slot)(i + 1), attachment = Engine.MakeAsset(Make(names[i])) });
        }
        GameObject player = Make("Player");
        var equipment = player.AddComponent<InvEquipment>();
        // The ids 0 and 1 select Sword and Shield from the database built above.
        player.AddComponent<EquipItems>().itemIDs = new[] { 0, 1 };
        Make("WeaponPoint", player.transform).AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
        Make("RandomItem").AddComponent<EquipRandomItem>().equipment = equipment;
        var slot = Make("WeaponSlot").AddComponent<UIEquipmentSlot>();
        slot.equipment = equipment;
        slot.slot = InvBaseItem.Slot.Weapon;
        var storage = Make("Storage").AddComponent<UIItemStorage>();
        // Slot 0 of the storage holds a legendary copy of database item 0, the Sword.
        storage.Replace(0, new InvGameItem(0, database.items[0]) { quality = InvGameItem.Quality.Legendary });
        storage.gameObject.AddComponent<UIStorageSlot>().storage = storage;
    }

    /// <summary>The main camera, 100 pixels a world unit with (0, 0) at the centre, and NGUI's.</summary>
    static Camera Cameras()
    {
        GameObject main = Make("Main Camera");
        main.tag = "MainCamera";
        // Placed 10 units back along z, looking at the plane z = 0.
        main.transform.position = new Vector3(0f, 0f, -10f);
        GameObject ui = Make("UI Camera");
        ui.layer = NguiLayer;
        uiCamera = ui.AddComponent<Camera>();
        ui.AddComponent<UICamera>();
        // An orthographic size of 1280/200 = 6.4 makes the view 12.8 units tall: 100 pixels a
        // unit, with (0, 0) at the centre.
        uiCamera.orthographicSize = Screen.height / 200f;
        Camera camera = main.AddComponent<Camera>();
        camera.orthographicSize = Screen.height / 200f;
        return camera;
    }

    static GameObject Make(string name, Transform parent = null, float y = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        // Set after parenting, so y is measured from the parent; x and z always start at 0.
        go.transform.localPosition = new Vector3(0f, y, 0f);
        return go;
    }

    /// <summary>A fade that waits for its script to enable it.</summary>
    static TweenAlpha Fade(Component owner, float from, float to)
    {
        // Reuses a TweenAlpha already on the object. Setting value to from shows the start alpha
        // before the tween runs.
        var fade = owner.GetComponent<TweenAlpha>() ?? owner.gameObject.AddComponent<TweenAlpha>();
        fade.from = fade.value = from;
        fade.to = to;
        fade.duration = 0.5f;
        fade.enabled = false;
        return fade;
    }

    /// <summary>
    /// Blanks become children of the script's own object.
    /// </summary>
    static void Fill(Component script, params string[] inactive) { Fill(script, script.transform, inactive); }

    /// <summary>
    /// Gives each unset object field of the script a blank child named after the field: a game
    /// object, or one with the engine or plug-in component that the field asks for. Particles start
    /// off and switch themselves off again; the named fields start off too. Clip fields get a
    /// blank clip named after the field.
    /// </summary>
    static void Fill(Component script, Transform parent, params string[] inactive)
    {
        // Only public instance fields are filled; private fields and static fields are never
        // touched.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields already set keep their values, which is why builders wire references before
            // calling Fill.
            if (type.IsValueType || field.GetValue(script) != null) continue;
            if (type == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip(field.Name));
                continue;
            }
            bool component = typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Engine).Assembly && !type.IsAbstract;
            if (type != typeof(GameObject) && !component) continue;
            GameObject blank = Make(field.Name, parent);
            // Matches any case, e.g. a field named gemParticles. Such blanks start inactive.
            if (field.Name.ToLowerInvariant().Contains("particle"))
            {
                blank.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
                blank.SetActive(false);
            }
            // Names in inactive must match the field name exactly, including case.
            if (inactive.Contains(field.Name)) blank.SetActive(false);
            // A component field takes one already on the blank, such as one added just above,
            // before adding a new one.
            field.SetValue(script, type == typeof(GameObject) ? blank : blank.GetComponent(type) ?? blank.AddComponent(type));
        }
    }
}
