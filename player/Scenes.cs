// The engine's part that Unity's scene files play: builds the intro and game scenes in code, wired as the
// Inspector would, with blank art, and registers them for SceneManager.LoadScene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GAF.Core;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// BuildGame fills the static fields below, and Player reads the scene through them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Categories names the library's fields and CategoryTags the tags and piece names; the two
    /// arrays are read together by index, so they must keep the same order and length, e.g. index 0
    /// pairs field hats with tag hat.
    /// </summary>
    public static readonly string[] Categories = { "hats", "sunglasses", "moustache", "bowtie", "diadem", "nose", "wig" };
    static readonly string[] CategoryTags = { "hat", "sunglasses", "moustache", "bowtie", "diadem", "nose", "wig" };
    /// <summary>
    /// Grid step for Tappable; colliders are half this size, so no two of them overlap.
    /// </summary>
    const float Spacing = 100;

    public static gamecontroller game;
    public static viewcontroller view;
    public static score score;
    public static messageBox message;
    public static musicController music;
    public static multiplayer match;
    public static library library;
    public static baul[] trunks;
    public static windowsTemplate[] templates;
    public static scoreMultiplayer[] playerScores;
    public static WindowReadyMP[] readyWindows;
    public static GameObject[][] playerWindows;
    public static GameObject retryPop;
    public static CameraShake cameraShake;
    /// <summary>
    /// Named assets that Player.Convert can pass to sent methods; BuildGame clears it, so it holds
    /// only the current game scene's assets.
    /// </summary>
    public static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Count of tappable objects placed so far, which picks each one's grid cell; BuildGame resets
    /// it so a rebuilt scene gets the same positions.
    /// </summary>
    static int placed;

    /// <summary>Opens the PlayerPrefs file, seeds Random, registers both scenes and asks for the first.</summary>
    public static void Start(string prefsFile, int? seed, int firstScene = 0)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        // Seeding happens before any scene is built, so every random choice of the scripts follows
        // from the seed; with no seed, Random keeps its current generator.
        if (seed is int s) UnityEngine.Random.InitState(s);
        SceneManager.Register(0, BuildIntro);
        SceneManager.Register(1, BuildGame);
        // LoadScene only records the index; the scene is built at the start of the next
        // Engine.RunFrame.
        SceneManager.LoadScene(firstScene, LoadSceneMode.Single);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before the active flag, so an object made inactive is inactive under
        // its parent from the start; scene building runs with Engine.loading set, so neither step
        // wakes scripts.
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>A tappable object: a collider of its own at a place no other collider takes.</summary>
    static BoxCollider Tappable(GameObject go)
    {
        placed++;
        // placed is raised first, so cells start at index 1 and fill rows of 20: the first object
        // goes to (100, 0, 0), the 20th to (0, 100, 0) and the 21st to (100, 100, 0). The position
        // setter subtracts the parent's world position, so these are world positions.
        go.transform.position = new Vector3(Spacing * (placed % 20), Spacing * (placed / 20), 0);
        var box = go.AddComponent<BoxCollider>();
        // A 50 by 50 box, half the spacing, leaves 50 units between neighbouring boxes; the z size
        // of 1 puts the front face at z -0.5.
        box.size = new Vector3(Spacing / 2, Spacing / 2, 1);
        return box;
    }

    static AudioSource Sound(GameObject parent, string name, float seconds)
    {
        var source = Make(name, parent).AddComponent<AudioSource>();
        // At 1000 samples a second the clip lasts the given seconds, e.g. 1.5 s gives 1500 samples
        // and a length of 1.5; AudioSource.isPlaying uses that length.
        source.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        return source;
    }

    static Animator Animated(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Animator>();

    /// <summary>
    /// Both objects are active roots, so Engine.LoadScene wakes the loader after the build, and the
    /// same frame that builds them runs its Start and Update.
    /// </summary>
    static void BuildIntro()
    {
        var logo = Make("logo");
        logo.AddComponent<GAFBakedMovieClip>();
        var loader = Make("loader").AddComponent<loadNextLevelforClips>();
        loader.logo = logo;
        loader.loading = 1;
    }

    /// <summary>
    /// System.Text.Json skips public fields unless IncludeFields is set; a missing levels.json
    /// throws out of the scene build and so out of RunFrame, since neither catches it.
    /// </summary>
    public static Level[] LoadLevels() =>
        JsonSerializer.Deserialize<Level[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levels.json")),
            new JsonSerializerOptions { IncludeFields = true });

    static void BuildGame()
    {
        // placed and assets are reset so a rebuild of the game scene gives the same positions and
        // assets.
        placed = 0;
        assets.Clear();
        // The prefab root is inactive, so the characters and costumes under it never receive Start
        // or Update; copies made with Instantiate keep their own active flag and come alive under
        // an active parent.
        var prefabs = Make("prefabs", null, false);
        // The library goes first because the windows, score and multiplayer built below take it.
        library = BuildLibrary(prefabs);

        var cameraObject = Make("MainCamera");
        // Camera.main looks objects up by this tag.
        cameraObject.tag = "MainCamera";
        // The camera sits at z -10 and the stub's rays start there, so a collider at z 0 with
        // depth 1 is hit at distance 9.5.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>();
        // Mask 1 is the bit of layer 0, which every object here keeps, so every enabled collider
        // can be hit.
        cameraObject.AddComponent<touchinput>().myLayerMask = 1;
        cameraObject.AddComponent<Animator>();
        cameraShake = cameraObject.AddComponent<CameraShake>();
        cameraShake.canvas = Make("Canvas").AddComponent<Canvas>();

        var controller = Make("gamecontroller");
        // game is set here because BuildWindow and BuildScore read game.gameObject.
        game = controller.AddComponent<gamecontroller>();
        var regulator = controller.AddComponent<DifficultyRegulatorPhase1>();
        regulator.gameController = game;
        game.difficulty_regulator_phase1 = regulator;
        game.library = library.gameObject;
        // Nine empty slots, as many as the largest template has windows.
        game.windows = new GameObject[9];

        var levels = Make("levels");
        var manager = levels.AddComponent<LevelManager>();
        manager.game_levels = LoadLevels();
        game.levels = levels;

        game.CurtainL = Animated("CurtainL", null).gameObject;
        game.CurtainR = Animated("CurtainR", null).gameObject;
        game.homeButton = Make("homeButton");
        game.homeButton.AddComponent<Button>();
        game.crossPromotion = Make("crossPromotion");
        game.crossPromotion.AddComponent<CrossPromotion>();

        var viewObject = Make("viewcontroller");
        view = viewObject.AddComponent<viewcontroller>();
        game.viewcontroller = viewObject;
        view.gamecontroller = controller;
        view.crossPromotion = game.crossPromotion.GetComponent<CrossPromotion>();

        music = BuildMusic();
        game.musiccontroller = music.gameObject;

        var splash = Make("splash");
        view.splash = splash;
        trunks = new baul[4];
        for (int i = 0; i < 4; i++)
        {
            var trunk = Make("trunk" + i, splash);
            var box = Tappable(trunk);
            // Only trunks 0 and 1 start with enabled colliders; the stub raycast skips disabled
            // ones, so a tap on trunk 2 or 3 finds nothing until a script enables its collider.
            box.enabled = i <= 1;
            trunk.AddComponent<Animator>();
            var b = trunk.AddComponent<baul>();
            b.trunk_number = i;
            b.gamecontroller = controller;
            b.viewcontroller = viewObject;
            b.tapSound = trunk.AddComponent<AudioSource>();
            b.particlesCanon = Make("particlesCanon", trunk);
            b.particlesCanon.AddComponent<ParticleSystem>();
            trunks[i] = b;
        }
        game.trunk_0 = trunks[0]; game.trunk_1 = trunks[1]; game.trunk_2 = trunks[2]; game.trunk_3 = trunks[3];

        var gameView = Make("game", null, false);
        gameView.AddComponent<Animator>();
        view.game = gameView;
        // Each window and hole gets the next mask number: template 2 takes 1–2, template 3 takes
        // 3–5, template 5 takes 6–10 and holes 11–12, template 7 takes 13–19 and 20–21, and
        // template 9 takes 22–30 and 31–32.
        int[] sizes = { 2, 3, 5, 7, 9 };
        templates = new windowsTemplate[5];
        game.windowsTemplates = new GameObject[5];
        int mask = 0;
        for (int t = 0; t < 5; t++)
        {
            // Templates start inactive under the inactive game view, so look lists none of them
            // until a script turns one on.
            var template = Make("template" + sizes[t], gameView, false).AddComponent<windowsTemplate>();
            template.windows = new GameObject[sizes[t]];
            for (int w = 0; w < sizes[t]; w++)
                template.windows[w] = BuildWindow($"window{sizes[t]}_{w}", template.gameObject, ++mask, false);
            if (sizes[t] >= 5)
            {
                template.hole1 = BuildWindow($"hole{sizes[t]}_1", template.gameObject, ++mask, true);
                template.hole2 = BuildWindow($"hole{sizes[t]}_2", template.gameObject, ++mask, true);
            }
            templates[t] = template;
            game.windowsTemplates[t] = template.gameObject;
        }
        score = BuildScore(gameView);
        game.score = score.gameObject;

        // The message box starts inactive; Player.Look shows its text only while its own flag is
        // set.
        var messageObject = Make("messageBox", null, false);
        messageObject.AddComponent<Animator>();
        message = messageObject.AddComponent<messageBox>();
        message.message = messageObject.AddComponent<Text>();
        FillMessages(message);
        game.message_box = messageObject;

        var review = Make("reviewController").AddComponent<reviewController>();
        review.gameController = controller;

        // Multiplayer is built last because it takes the library, music and trunks made above.
        BuildMultiplayer(viewObject, controller);
    }

    static library BuildLibrary(GameObject prefabs)
    {
        var lib = Make("library").AddComponent<library>();
        // Twelve friends named friend01 to friend12 by the "00" format, all Untagged, unlike the
        // two bad characters below.
        lib.friends = Enumerable.Range(1, 12).Select(i => Character($"friend{i:00}", prefabs, "Untagged")).ToArray();
        lib.badFlash = Character("badFlash", prefabs, "Flash");
        lib.badMonkey = Character("badMonkey", prefabs, "Monkey");
        for (int c = 0; c < Categories.Length; c++)
        {
            var pieces = new GameObject[3];
            var objects = new GameObject[3];
            for (int k = 0; k < pieces.Length; k++)
            {
                // Piece names run a to c, e.g. hat_a, hat_b, hat_c; each has an object version
                // such as "obj_of_hat_a" that carries the category tag, while the piece itself
                // stays Untagged.
                string piece = $"{CategoryTags[c]}_{(char)('a' + k)}";
                pieces[k] = Costume(piece, prefabs, "Untagged");
                objects[k] = Costume("obj_of_" + piece, prefabs, CategoryTags[c]);
            }
            // Type.GetField returns null for a name that is not a public field, so library needs
            // public fields named exactly as in Categories and with the "obj_" prefix, or SetValue
            // throws a NullReferenceException.
            typeof(library).GetField(Categories[c]).SetValue(lib, pieces);
            typeof(library).GetField("obj_" + Categories[c]).SetValue(lib, objects);
        }
        for (int k = 1; k <= 2; k++)
        {
            var sound = new GameSound();
            sound.name = "sound" + k;
            // Two sounds are registered as assets: sound1 at volume 0.5 and sound2 at volume 1.0,
            // each with clips of 0.5 and 0.7 s.
            sound.volume = 0.5f * k;
            sound.clips.Add(AudioClip.Create("voice" + k + "a", 500, 1, 1000, false));
            sound.clips.Add(AudioClip.Create("voice" + k + "b", 700, 1, 1000, false));
            assets[sound.name] = sound;
        }
        return lib;
    }

    static GameObject Character(string name, GameObject parent, string tag)
    {
        var go = Make(name, parent);
        go.tag = tag;
        go.AddComponent<Animator>();
        go.AddComponent<SortingGroup>();
        go.AddComponent<AudioSource>();
        go.AddComponent<CharacterSounds>();
        return go;
    }

    static GameObject Costume(string name, GameObject parent, string tag)
    {
        var go = Make(name, parent);
        go.tag = tag;
        // The Animator and SortingGroup sit on an "art" child, not on the costume root.
        var art = Make("art", go);
        art.AddComponent<Animator>();
        art.AddComponent<SortingGroup>();
        return go;
    }

    /// <summary>
    /// game and library must already be set, since the window reads game.gameObject and passes
    /// library to its tutorial.
    /// </summary>
    static GameObject BuildWindow(string name, GameObject template, int mask, bool hole)
    {
        var go = Make(name, template);
        // The collider is on the window root, so a raycast hit gives the window's own transform.
        Tappable(go);
        var feedback = Animated("feedback", go).gameObject;
        var background = Animated("background", go).gameObject;
        var friends = Make("friends", go);
        var things = Make("things", go);
        var sounds = Make("sounds", go);
        var auto = go.AddComponent<windowAuto>();
        // Both window scripts start disabled, so neither gets Start or Update until it is enabled.
        auto.enabled = false;
        auto.gamecontroller = game.gameObject;
        auto.feedback = feedback;
        auto.background = background;
        auto.friendParent = friends;
        auto.thingParent = things;
        // The three sources share one "sounds" child, so GetComponent<AudioSource> on it finds
        // only soundTap.
        auto.soundTap = sounds.AddComponent<AudioSource>();
        auto.soundWinner = sounds.AddComponent<AudioSource>();
        auto.soundWrong = sounds.AddComponent<AudioSource>();
        auto.maskNumber = mask;
        auto.player = 1;
        auto.isHoleWindow = hole;
        // A hole window gets an Animator on its root and no WindowTutorial.
        if (hole)
        {
            auto.holeAnimator = go.AddComponent<Animator>();
            return go;
        }
        var tutorial = go.AddComponent<WindowTutorial>();
        tutorial.enabled = false;
        tutorial.game_controller = game;
        tutorial.game_library = library;
        tutorial.background = background;
        tutorial.feedback = feedback;
        tutorial.friend_parent = friends;
        tutorial.thing_parent = things;
        tutorial.mask_number = mask;
        // The tutorial shares the window's three sources and gets a fourth for the monkey.
        tutorial.soundTap = auto.soundTap;
        tutorial.soundWinner = auto.soundWinner;
        tutorial.soundWrong = auto.soundWrong;
        tutorial.soundMonkey = sounds.AddComponent<AudioSource>();
        return go;
    }

    static score BuildScore(GameObject parent)
    {
        var go = Make("score", parent);
        var s = go.AddComponent<score>();
        s.gamecontroller = game.gameObject;
        s.items_library = library;
        s.particles = go.AddComponent<ParticleSystem>();
        s.monkey = Make("scoreMonkey", go, false);
        Animated("monkeyArt", s.monkey);
        s.showItemSound = go.AddComponent<AudioSource>();
        s.top_item_parent = Make("topItem", go);
        s.mid_item_parent = Make("midItem", go);
        s.low_item_parent = Make("lowItem", go);
        s.progress_bar_animator = Animated("progressBar", go);
        s.objects_show_amimator = Animated("objects", go);
        // Three stars and three backgrounds, all inactive at first.
        s.stars = Enumerable.Range(1, 3).Select(i => Make("star" + i, go, false)).ToArray();
        s.starsBackground = Enumerable.Range(1, 3).Select(i => Make("starBackground" + i, go, false)).ToArray();
        return s;
    }

    static musicController BuildMusic()
    {
        var go = Make("musiccontroller");
        var m = go.AddComponent<musicController>();
        // The mixer is made with new and only stores the values set on it.
        m.masterMixer = new AudioMixer { name = "master" };
        m.gameController = game;
        // Each length in seconds is how long the source counts as playing after Play, e.g.
        // finishRound for 2 s and flashSong for 10 s.
        m.splashSong = Sound(go, "splashSong", 40);
        m.song1 = Sound(go, "song1", 90);
        m.song2 = Sound(go, "song2", 80);
        m.song3 = Sound(go, "song3", 100);
        m.songB1 = Sound(go, "songB1", 95);
        m.songB2 = Sound(go, "songB2", 85);
        m.songB3 = Sound(go, "songB3", 75);
        m.flashSong = Sound(go, "flashSong", 10);
        m.finishRound = Sound(go, "finishRound", 2);
        m.finishLevel = Sound(go, "finishLevel", 3);
        m.curtainsOpen = Sound(go, "curtainsOpen", 1.5f);
        m.curtainsClose = Sound(go, "curtainsClose", 1.5f);
        return m;
    }

    static void FillMessages(messageBox box)
    {
        // English and Spanish have two messages each, the other languages one.
        box.messageEN = new[] { "Great!", "Well done!" };
        box.messageES = new[] { "¡Genial!", "¡Muy bien!" };
        box.messageDE = new[] { "Super!" };
        box.messagePT = new[] { "Ótimo!" };
        box.messageZH = new[] { "太棒了！" };
        box.messageJP = new[] { "すごい！" };
        box.messageRU = new[] { "Отлично!" };
        box.messageIT = new[] { "Ottimo!" };
        box.messageSW = new[] { "Bra jobbat!" };
        box.messageFR = new[] { "Bravo !" };
        box.messageCAT = new[] { "Molt bé!" };
        box.messageTH = new[] { "เยี่ยมมาก!" };
    }

    static void BuildMultiplayer(GameObject viewObject, GameObject controller)
    {
        // The multiplayer view and its controller start inactive, so their scripts wake only when
        // something activates them.
        var mpView = Make("multiplayerView", null, false);
        mpView.AddComponent<Animator>();
        view.multiplayer = mpView;
        var mpObject = Make("multiplayer", null, false);
        match = mpObject.AddComponent<multiplayer>();
        view.multiplayerController = mpObject;
        match.multiplayerView = mpView;
        match.library = library.gameObject;
        match.musiccontroller = music.gameObject;
        // Multiplayer is given trunks 1 to 3; trunk 0 is not passed to it.
        match.trunk_1 = trunks[1]; match.trunk_2 = trunks[2]; match.trunk_3 = trunks[3];
        match.totalWindows = 3;
        match.timeOnAirMin = 2f;
        match.timeOnAirMax = 3.5f;
        // The chained assignment turns on all seven costume categories.
        match.hats = match.sunglasses = match.moustache = match.bowtie = match.diadem = match.nose = match.wig = true;
        match.totalWinners = 1;
        match.totalExtras = 1;

        playerWindows = new GameObject[2][];
        playerScores = new scoreMultiplayer[2];
        readyWindows = new WindowReadyMP[2];
        var screens = new GameObject[2];
        for (int p = 0; p < 2; p++)
        {
            // Players are numbered 1 and 2 in names and fields, while the arrays use 0 and 1.
            int player = p + 1;
            screens[p] = Make($"p{player}Screen", mpView);
            var s = Make($"p{player}score", mpView).AddComponent<scoreMultiplayer>();
            s.player = player;
            s.multiplayer = mpObject;
            s.items_library = library;
            s.particles = s.gameObject.AddComponent<ParticleSystem>();
            s.monkey = Make($"p{player}scoreMonkey", s.gameObject, false);
            Animated("monkeyArt", s.monkey);
            s.message = Animated($"p{player}message", s.gameObject, false).gameObject;
            s.showItemSound = s.gameObject.AddComponent<AudioSource>();
            s.starSound = s.gameObject.AddComponent<AudioSource>();
            s.roundSound = s.gameObject.AddComponent<AudioSource>();
            s.finalSound = s.gameObject.AddComponent<AudioSource>();
            s.stars = Enumerable.Range(1, 3).Select(i => Make($"p{player}star{i}", s.gameObject, false)).ToArray();
            s.top_item_parent = Make("topItem", s.gameObject);
            s.mid_item_parent = Make("midItem", s.gameObject);
            s.low_item_parent = Make("lowItem", s.gameObject);
            s.progress_bar_animator = Animated("progressBar", s.gameObject);
            s.objects_show_amimator = Animated("objects", s.gameObject);
            playerScores[p] = s;

            playerWindows[p] = new GameObject[match.totalWindows];
            for (int w = 0; w < match.totalWindows; w++)
                playerWindows[p][w] = BuildPlayerWindow($"p{player}window{w}", screens[p], player, 40 + p * 10 + w, mpObject);

            var ready = Make($"ready{player}", mpView).AddComponent<WindowReadyMP>();
            ready.player = player;
            ready.multiplayerController = match;
            ready.gameLibrary = library;
            ready.friendParent = Make("friends", ready.gameObject);
            readyWindows[p] = ready;
            var button = Make($"readyButton{player}", mpView).AddComponent<Button>();
            if (p == 0) match.p1ReadyButton = button; else match.p2ReadyButton = button;
        }
        // Each score is given the other player's score as p2Score, so player 2's p2Score is player
        // 1's.
        playerScores[0].p2Score = playerScores[1];
        playerScores[1].p2Score = playerScores[0];
        match.p1Score = playerScores[0].gameObject; match.p2Score = playerScores[1].gameObject;
        match.p1Windows = playerWindows[0]; match.p2Windows = playerWindows[1];
        match.p1WindowReady = readyWindows[0]; match.p2WindowReady = readyWindows[1];
        match.p1Screen = screens[0]; match.p2Screen = screens[1];
        match.p1CostumesScreen = Make("p1CostumesScreen", mpView);
        match.p2CostumesScreen = Make("p2CostumesScreen", mpView);

        // retryPop is active itself but sits under the inactive multiplayer view, so it is
        // inactive in the hierarchy until that view is activated.
        retryPop = Make("retryPop", mpView);
        match.retryPop = retryPop;
        var retry = retryPop.AddComponent<retryView>();
        retry.multiplayercontroller = mpObject;
        retry.viewcontroller = viewObject;
    }

    /// <summary>
    /// Like BuildWindow, but for one player's screen: a tappable root with a disabled
    /// windowMultiplayer and four sources on its "sounds" child.
    /// </summary>
    static GameObject BuildPlayerWindow(string name, GameObject screen, int player, int mask, GameObject controller)
    {
        var go = Make(name, screen);
        Tappable(go);
        var sounds = Make("sounds", go);
        var w = go.AddComponent<windowMultiplayer>();
        w.enabled = false;
        w.multiplayercontroller = controller;
        w.player = player;
        w.maskNumber = mask;
        w.feedback = Animated("feedback", go).gameObject;
        w.background = Animated("background", go).gameObject;
        w.friendParent = Make("friends", go);
        w.thingParent = Make("things", go);
        w.soundTap = sounds.AddComponent<AudioSource>();
        w.soundWinner = sounds.AddComponent<AudioSource>();
        w.soundWrong = sounds.AddComponent<AudioSource>();
        w.soundMonkey = sounds.AddComponent<AudioSource>();
        return go;
    }
}
