// What the Unity scene and the prefabs under Resources would hold: the scene's objects and every
// prefab that the game loads by name, each object named after the field that holds it and each
// field set as the editor would set it. Sprites and clips are blank named placeholders.
using Assets.Main.src;
using Assets.Main.src.app.model;
using Assets.Main.src.app.popup.options;
using Assets.Main.src.app.storage;
using Assets.Main.src.user;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    public static void Build()
    {
        // Prefabs are registered before any scene object exists, so every path is in Resources
        // before a component could ask for it.
        RegisterPrefabs();
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("GameModel").AddComponent<GameModel>();
        GameObject sound = new GameObject("SoundModel");
        SoundModel soundModel = sound.AddComponent<SoundModel>();
        // The audio source sits on the model's own object, and each of the six SoundEnum effects
        // gets a clip named after it.
        soundModel.AudioSource = sound.AddComponent<AudioSource>();
        soundModel.ButtonClickClip = new AudioClip("ButtonClick");
        soundModel.HitPlayerClip = new AudioClip("HitPlayer");
        soundModel.HitWallClip = new AudioClip("HitWall");
        soundModel.GameOverClip = new AudioClip("GameOver");
        soundModel.GoalClip = new AudioClip("Goal");
        soundModel.SuccessClip = new AudioClip("Success");
        new GameObject("AdsHelper").AddComponent<AdsHelper>();
        new GameObject("LocalStorage").AddComponent<LocalStorage>();
        GameObject context = new GameObject("MainContext");
        context.AddComponent<MainContext>().GoogleAnalyticsV3 = context.AddComponent<GoogleAnalyticsV3>();
        new GameObject("UserManager").AddComponent<UserManager>();
        new GameObject("FacebookHelper").AddComponent<FacebookHelper>();
        new GameObject("ScreenHolder").AddComponent<ScreenHolder>();
    }

    static void RegisterPrefabs()
    {
        // Each view prefab's root is named after its path, and each button after the view field it
        // fills, which is the name the click command looks for.
        StartScreenView startView = Prefab<StartScreenView>("StartScreen");
        Label("Title", startView.gameObject, "Air Hockey", 0, 300);
        startView.SingleplayerButton = Button("SingleplayerButton", startView.gameObject, "Single play", 0, 100);
        startView.MultiplayerButton = Button("MultiplayerButton", startView.gameObject, "Two players", 0, 0);
        startView.OptionsButton = Button("OptionsButton", startView.gameObject, "Options", 0, -100);
        startView.TalneNexButton = Button("TalneNexButton", startView.gameObject, "Studio", 0, -300);

        // The level screen prefab holds only its view; the playing field is a separate prefab
        // under Levels/LevelDefault.
        Prefab<LevelScreenView>("LevelScreen");

        OptionsPopupView optionsView = Prefab<OptionsPopupView>("OptionsPopup");
        // Popups hang their controls on a Panel child at the root's centre, so the positions below
        // are offsets from that panel.
        optionsView.Panel = Child("Panel", optionsView.gameObject, 0, 0);
        optionsView.BackButton = Button("BackButton", optionsView.Panel, "Back", 0, 100);
        optionsView.SoundButton = Toggle("SoundButton", optionsView.Panel, 0, 0);
        // This exit button has no label, unlike the in-game popup's, which reads Home.
        optionsView.ExitButton = Button("ExitButton", optionsView.Panel, "", 0, -100);
        optionsView.ExitSprite1 = new Sprite("Quit");
        optionsView.ExitSprite2 = new Sprite("Home");

        OptionsPopupInGameView ingameView = Prefab<OptionsPopupInGameView>("OptionsPopupIngame");
        ingameView.Panel = Child("Panel", ingameView.gameObject, 0, 0);
        ingameView.BackButton = Button("BackButton", ingameView.Panel, "Back", 0, 150);
        ingameView.RestartButton = Button("RestartButton", ingameView.Panel, "Restart", 0, 50);
        ingameView.SoundButton = Toggle("SoundButton", ingameView.Panel, 0, -50);
        ingameView.ExitButton = Button("ExitButton", ingameView.Panel, "Home", 0, -150);

        GameOverPopupView gameOverView = Prefab<GameOverPopupView>("GameOverPopup");
        gameOverView.Panel = Child("Panel", gameOverView.gameObject, 0, 0);
        // Both result images sit at the same spot, 200 above the panel's centre, with the two
        // scores side by side below them.
        gameOverView.VictoryImage = Picture("VictoryImage", gameOverView.Panel, "Victory", 0, 200);
        gameOverView.DefeatImage = Picture("DefeatImage", gameOverView.Panel, "Defeat", 0, 200);
        gameOverView.Score1Text = Label("Score1Text", gameOverView.Panel, "", -100, 50);
        gameOverView.Score2Text = Label("Score2Text", gameOverView.Panel, "", 100, 50);
        gameOverView.AgainButton = Button("AgainButton", gameOverView.Panel, "Again", 0, -100);
        gameOverView.BackButton = Button("BackButton", gameOverView.Panel, "Back", 0, -200);

        TutorialPopupView tutorialView = Prefab<TutorialPopupView>("TutorialPopup");
        tutorialView.Panel = Child("Panel", tutorialView.gameObject, 0, 0);
        tutorialView.PlayButton = Button("PlayButton", tutorialView.Panel, "Play", 0, -100);

        TutorialScorePopupView tutorialScoreView = Prefab<TutorialScorePopupView>("TutorialScorePopup");
        tutorialScoreView.Panel = Child("Panel", tutorialScoreView.gameObject, 0, 0);
        tutorialScoreView.Button = Button("Button", tutorialScoreView.Panel, "OK", 0, -100);

        InternetConnectPopupView internetView = Prefab<InternetConnectPopupView>("InternetConnectPopup");
        internetView.Panel = Child("Panel", internetView.gameObject, 0, 0);
        internetView.Button = Button("Button", internetView.Panel, "OK", 0, -100);

        FacebookConnectPopupView facebookView = Prefab<FacebookConnectPopupView>("FacebookConnectPopup");
        facebookView.Panel = Child("Panel", facebookView.gameObject, 0, 0);
        facebookView.Button = Button("Button", facebookView.Panel, "Connect", 0, -100);

        // The field goes in last; the effect prefabs it needs are registered by Level on the way.
        Resources.Register("Levels/LevelDefault", Level());
    }

    /// <summary>
    /// A field of 600 by 900 around the origin. _wallTop and _wallBottom mark the goal lines; the
    /// end walls leave a goal mouth 200 wide in each.
    /// </summary>
    static GameObject Level()
    {
        GameObject level = new GameObject("LevelDefault");
        LevelEngineAir engine = level.AddComponent<LevelEngineAir>();
        // With 7, the goal that brings either score to 7 ends the match.
        engine._maxScore = 7;
        Picture("Field", level, "Field", 0, 0);
        GameObject particles = Child("BackgroundParticles", level, 0, 0);
        particles.AddComponent<ParticleHelper>();
        // Five particle pictures, all starting at the field's centre under the object that holds
        // ParticleHelper.
        for (int i = 0; i < 5; i++)
        {
            Picture("Particle" + i, particles, "Particle", 0, 0);
        }

        // The puck starts at the origin; its rigidbody keeps the default dynamic type, unlike the
        // kinematic paddles.
        engine._puck = Child("_puck", level, 0, 0);
        engine._puck.AddComponent<Rigidbody2D>();
        engine._puck.AddComponent<CircleCollider2D>().radius = 30;
        PuckScript puck = engine._puck.AddComponent<PuckScript>();
        puck.Image = Child("Image", engine._puck, 0, 0);
        // The puck's visible sprite is a SpriteRenderer on a child, not a UI Image like most
        // pictures here.
        puck.Image.AddComponent<SpriteRenderer>().sprite = new Sprite("Puck");
        puck.Shadow = Picture("Shadow", engine._puck, "PuckShadow", 0, 0);
        puck.PartcleSystemShadow = Picture("PartcleSystemShadow", engine._puck, "PuckTrail", 0, 0);
        // The sparks prefab is registered under Levels/ParticleSparks as well as held by the puck.
        puck.ParticleSparks = Effect("Levels/ParticleSparks", "ParticleSparks", 0.5f);

        // _player1 starts at y -300, 150 inside the bottom goal line at -450, and _player2 at 300,
        // mirrored at the top.
        engine._player1 = Paddle("_player1", level, engine._puck, -300);
        engine._player2 = Paddle("_player2", level, engine._puck, 300);
        // Side walls are 20 thick and centred at x ±310, so their inner faces lie on the field's
        // edges at ±300; being 940 tall, they reach y ±470 and close the corners behind the end
        // walls.
        engine._wallLeft = Wall("_wallLeft", level, engine._puck, -310, 0, 20, 940);
        engine._wallRight = Wall("_wallRight", level, engine._puck, 310, 0, 20, 940);
        // Goal-line markers only: they have no collider, so the puck passes them.
        engine._wallTop = Child("_wallTop", level, 0, 450);
        engine._wallBottom = Child("_wallBottom", level, 0, -450);
        // End walls 200 wide at x ±200 cover -300 to -100 and 100 to 300, leaving the mouth from
        // -100 to 100 open; centred at y ±460 and 20 thick, their inner faces lie on the goal
        // lines at ±450.
        Wall("WallTopLeft", level, engine._puck, -200, 460, 200, 20);
        Wall("WallTopRight", level, engine._puck, 200, 460, 200, 20);
        Wall("WallBottomLeft", level, engine._puck, -200, -460, 200, 20);
        Wall("WallBottomRight", level, engine._puck, 200, -460, 200, 20);

        // Score texts sit at x 270: score1 below the centre line at y -60, score2 above it at 60.
        engine._score1Text = Label("_score1Text", level, "0", 270, -60).gameObject;
        engine._score2Text = Label("_score2Text", level, "0", 270, 60).gameObject;
        // _light1 is near the top end at y 440, _light2 near the bottom at -440.
        engine._light1 = Light("_light1", level, 440);
        engine._light2 = Light("_light2", level, -440);
        engine._goalText1 = Label("_goalText1", level, "GOAL!", 0, 200).gameObject;
        engine._goalText2 = Label("_goalText2", level, "GOAL!", 0, -200).gameObject;
        // Both goal texts start hidden.
        engine._goalText1.SetActive(false);
        engine._goalText2.SetActive(false);
        // Each effect removes itself after its timer: the goal bursts after 1 s, the flash after
        // 0.3 s, the sparks after 0.5 s.
        engine._goalParticleRed = Effect("Levels/GoalParticleRed", "GoalParticleRed", 1);
        engine._goalParticleBlue = Effect("Levels/GoalParticleBlue", "GoalParticleBlue", 1);
        engine._particleFlash = Effect("Levels/ParticleFlash", "ParticleFlash", 0.3f);

        // The options button sits at (320, 500), outside the 600 by 900 field; its trigger
        // collider of radius 30 registers contact without pushing anything.
        engine._optionsButton = Picture("_optionsButton", level, "Options", 320, 500);
        engine._optionsButton.AddComponent<CircleCollider2D>().radius = 30;
        engine._optionsButton.GetComponent<CircleCollider2D>().isTrigger = true;
        engine._optionsButton.AddComponent<ButtonIngameScript>();
        // Masks lie at y ±500, beyond the end walls at ±460.
        engine._mask1 = Picture("_mask1", level, "Mask", 0, 500);
        engine._mask2 = Picture("_mask2", level, "Mask", 0, -500);
        engine._tapToPause = Label("_tapToPause", level, "Tap the button to pause", 0, 100).gameObject;
        return level;
    }

    static GameObject Paddle(string name, GameObject level, GameObject puck, float y)
    {
        GameObject paddle = Picture(name, level, "Paddle", 0, y);
        // Kinematic, so forces and collisions don't move the paddle, yet it still pushes the
        // dynamic puck.
        paddle.AddComponent<Rigidbody2D>().isKinematic = true;
        // Radius 40 against the puck's 30, so paddle and puck touch when their centres are 70
        // apart.
        paddle.AddComponent<CircleCollider2D>().radius = 40;
        paddle.AddComponent<PlayerScript>()._puck = puck;
        return paddle;
    }

    static GameObject Wall(string name, GameObject level, GameObject puck, float x, float y, float width, float height)
    {
        // A wall has no sprite: only a box collider of width by height centred on (x, y), and a
        // WallScript that holds the puck.
        GameObject wall = Child(name, level, x, y);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        wall.AddComponent<WallScript>()._puck = puck;
        return wall;
    }

    static GameObject Light(string name, GameObject level, float y)
    {
        GameObject light = Child(name, level, 0, y);
        GoalLightScript script = light.AddComponent<GoalLightScript>();
        // Both lamps share one spot; the unlit sprite shows and the lit one starts hidden.
        script.Light1 = Picture("Light1", light, "LightOff", 0, 0);
        script.Light2 = Picture("Light2", light, "LightOn", 0, 0);
        script.Light2.SetActive(false);
        return light;
    }

    /// <summary>A prefab that removes itself after its timer.</summary>
    static GameObject Effect(string path, string name, float timer)
    {
        // With no parent the effect is a root object, named after its sprite, such as
        // GoalParticleRed.
        GameObject effect = Picture(name, null, name, 0, 0);
        effect.AddComponent<ParticlesSparkScript>()._timer = timer;
        Resources.Register(path, effect);
        return effect;
    }

    /// <summary>A prefab under Resources whose root holds the view, named after its path.</summary>
    static T Prefab<T>(string path) where T : Component, new()
    {
        // The root is named after the path, such as StartScreen; it is registered before the view
        // is added, and the view is what is returned.
        GameObject root = new GameObject(path);
        Resources.Register(path, root);
        return root.AddComponent<T>();
    }

    static GameObject Child(string name, GameObject parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        // With no parent the object stays at the root.
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // Set after parenting, so x and y are always relative to the parent.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Picture(string name, GameObject parent, string sprite, float x, float y)
    {
        GameObject go = Child(name, parent, x, y);
        // The sprite is a blank placeholder carrying only the given name.
        go.AddComponent<Image>().sprite = new Sprite(sprite);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, float x, float y)
    {
        Text label = Child(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, string text, float x, float y)
    {
        // A button's sprite bears the button's own name and its Text sits on the same object:
        // BackButton shows sprite BackButton with text Back.
        Button button = Picture(name, parent, name, x, y).AddComponent<Button>();
        button.gameObject.AddComponent<Text>().text = text;
        return button;
    }

    static Button Toggle(string name, GameObject parent, float x, float y)
    {
        // A toggle is a Button labelled Sound with a ToggleButton holding the SoundOn and SoundOff
        // sprites.
        Button button = Button(name, parent, "Sound", x, y);
        ToggleButton toggle = button.gameObject.AddComponent<ToggleButton>();
        toggle.FirstSprite = new Sprite("SoundOn");
        toggle.SecondSprite = new Sprite("SoundOff");
        return button;
    }
}
