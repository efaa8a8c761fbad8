/*
 * Builds each scene by creating GameObjects through the small helpers at the end, adding
 * components and filling the public fields those scripts read. Register hands the three builders
 * to Host under the names that Host.Load and SceneManager.LoadScene are given, so loading a name
 * runs its builder. Act1 lays out a level along x from the wall at -4 to the wall at 93, with the
 * player, HUD labels, pickups, gadgets, enemies and the goal sign. The objects that scripts spawn
 * from (controller, animals, chooser, explosion, laserball) are passed through Host.Prefab.
 * Positions are world positions even for children, so a child repeats its parent's coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes' set-ups, in place of the engine's scene files: only what the scripts look up or need, wired as
/// their public fields ask. Art and sound are blank placeholders with a name. The world is in units (the floor's
/// top at y 0), the UI in pixels of a 1280 x 720 screen.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program opens MenuScene when it is given no scene name.
    /// </summary>
    public static void Register()
    {
        Host.Register("MenuScene", Menu);
        Host.Register("Act1", Act1);
        Host.Register("GameOverScene", GameOver);
    }

    static void Menu()
    {
        // The canvas sits at the origin while its children use pixel positions, so (640, 360) is
        // the middle of the 1280 x 720 screen.
        Transform canvas = Make("Canvas", 0, 0).AddComponent<Canvas>().transform;
        GameObject background = Make("Background", 640, 360, canvas);
        background.AddComponent<Image>().sprite = Art("MenuBackground");
        background.AddComponent<BackgroundColor>();
        // The clouds start centred at x 640; the menu tests see them scroll left one pixel a frame
        // down to 0 and then jump back to 640.
        GameObject clouds = Make("ScrollingBackground", 640, 475, canvas);
        clouds.AddComponent<Image>().sprite = Art("Clouds");
        clouds.AddComponent<ScrollBackground>();
        GameObject menu = Make("Menu", 640, 300, canvas);
        MenuSelection selection = menu.AddComponent<MenuSelection>();
        // Entry 0 is Start at y 300 and entry 1 is Exit at y 240, so the array order is the order
        // the arrows move through.
        selection.textArray = new[] { Label("Start", 640, 300, canvas, "Start"), Label("Exit", 640, 240, canvas, "Exit") };
        selection.selectSound = Clip("Select");
        menu.AddComponent<AudioSource>();
    }

    static void Act1()
    {
        GameObject controller = new GameObject("GameController") { tag = "GameController" };
        GameController game = controller.AddComponent<GameController>();
        game.zoneName = Art("ZoneName");
        game.zone = Art("Zone");
        game.act = Art("Act");
        game.banner = Art("Banner");
        game.gotThrough = Art("GotThrough");
        game.character = Art("Character");
        game.timeBonus = Art("TimeBonus");
        game.ringBonus = Art("RingBonus");
        game.total = Art("Total");
        game.counter = Clip("Counter");
        game.finishCounter = Clip("FinishCounter");
        game.anotherLife = Clip("AnotherLife");
        game.winSound = Clip("WinSound");
        game.font = new Font { name = "HudFont" };
        controller.AddComponent<AudioSource>();
        controller.AddComponent<DontDestroy>();
        // Loader holds what Host.Prefab returns for the controller, not the controller variable
        // itself; the tests reach the live controller through GameController.instance.
        Make("Loader", 0, 0).AddComponent<Loader>().gameController = Host.Prefab(controller);

        Transform canvas = Make("Canvas", 0, 0).AddComponent<Canvas>().transform;
        GameObject fade = Make("FadeScreen", 640, 360, canvas);
        // Black with alpha 0 makes the fade start fully see-through; the goal test expects it
        // opaque black once the menu has loaded.
        fade.AddComponent<RawImage>().color = new Color(0, 0, 0) { a = 0 };
        fade.AddComponent<FadeScreen>();

        // The MainCamera tag is what Program.Print looks up for its camera line, and the start at
        // x 2 is the low end of the width range set next.
        CameraController view = Make("Main Camera", 2, 1.66f, null, "MainCamera").AddComponent<CameraController>();
        view.MinMax_Width = new Vector2(2, 83);
        view.MinMax_Height = new Vector2(1.5f, 4);

        // A centre at y 0.16 with the 0.16 radius set below puts the bottom of the circle on the
        // floor's top at y 0.
        GameObject player = Make("Player", 0, 0.16f, null, "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>().radius = 0.16f;
        player.AddComponent<PhysicsController>();
        PlayerController hud = player.AddComponent<PlayerController>();
        // HUD text in pixels: rings at y 620, score at 680, minutes and seconds side by side at
        // 650, lives near the bottom at 60.
        hud.rings_text = Label("Rings", 100, 620, canvas);
        hud.lives_text = Label("Lives", 100, 60, canvas);
        hud.score_text = Label("Score", 100, 680, canvas);
        hud.time_minutes = Label("Minutes", 80, 650, canvas);
        hud.time_seconds = Label("Seconds", 120, 650, canvas);
        StateMachine states = player.AddComponent<StateMachine>();
        states.sonicIdle = Art("Idle");
        states.sonicUp = Art("LookUp");
        states.sonicDown = Art("LookDown");
        // The sprite and both sound objects are children placed at the player's own start point,
        // since positions are given in world units.
        GameObject look = Make("PlayerSprite", 0, 0.16f, player.transform);
        Draw(look, "Idle");
        look.AddComponent<Animator>();
        GameObject voice = Make("PlayerSounds", 0, 0.16f, player.transform);
        voice.AddComponent<AudioSource>();
        voice.AddComponent<AudioController>().sounds = new[] { Clip("Jump"), Clip("Spin"), Clip("Damage") };
        GameObject others = Make("OtherSounds", 0, 0.16f, player.transform);
        others.AddComponent<AudioSource>();
        others.AddComponent<OtherAudioController>().sounds = new[] { Clip("EnemyDeath"), Clip("Ring"), Clip("Death") };
        // The camera starts aimed at the player; the goal test checks it switches to the sign once
        // the sign is touched.
        view.currentAim = player;

        // The floor, with a pit from x 64 to 68, and a wall at each end.
        Box(Make("Floor", 30.5f, -0.5f, null, "Floor"), 67, 1, false);
        // The first floor, 67 wide about x 30.5, runs from -3 to 64, and this one, 24 wide about
        // 80, from 68 to 92; both are 1 tall with their top at y 0.
        Box(Make("Floor", 80, -0.5f, null, "Floor"), 24, 1, false);
        // The walls fill x -4 to -3 and 92 to 93, from y 0 up to 5.
        Box(Make("Wall", -3.5f, 2.5f), 1, 5, false);
        Box(Make("Wall", 92.5f, 2.5f), 1, 5, false);
        // The trigger fills the pit from x 64 to 68 at y -2 to -1, below the floor's top.
        Box(Make("Deadbox", 66, -1.5f, null, "Deadbox"), 4, 1, true);

        // These rings span y 0.15 to 0.45, low enough for the player's circle, which reaches y
        // 0.32, to touch them while running along the floor.
        for (int x = 3; x <= 7; x++) Ring(x, 0.3f);
        // This ring also gets a body and a solid circle beside the trigger box Ring gives it, so
        // unlike the five above it is moved by physics.
        GameObject bouncing = Ring(11.5f, 1);
        bouncing.AddComponent<Rigidbody2D>();
        bouncing.AddComponent<CircleCollider2D>().radius = 0.15f;
        bouncing.AddComponent<RingBehaviour>();

        // The spring's trigger spans y 0 to 0.4 at x 46 and carries a straight-up force of 600.
        GameObject spring = Make("Spring", 46, 0.2f);
        Draw(spring, "Spring");
        Box(spring, 0.5f, 0.4f, true);
        spring.AddComponent<ForceApplier>().force = new Vector2(0, 600);
        spring.AddComponent<AudioSource>().clip = Clip("Spring");
        spring.AddComponent<SpringSound>().player = player;
        // The booster has no script of its own; only its Imp_UP tag sets it apart.
        GameObject booster = Make("Booster", 38, 0.2f, null, "Imp_UP");
        Draw(booster, "Booster");
        Box(booster, 0.5f, 0.4f, true);
        // The spin zone is a trigger from y 0 to 3 at x 50.
        GameObject spinner = Make("SpinZone", 50, 1.5f);
        Box(spinner, 0.5f, 3, true);
        spinner.AddComponent<StateChanger>().state = "SpinningState";

        // The switch opens Block1 ahead and closes Block2 behind; its triggers and state changers are overhead.
        GameObject toggle = Make("Switch", 54, 0.5f);
        Draw(toggle, "Switch");
        Box(toggle, 0.5f, 1, true);
        GH_52 swap = toggle.AddComponent<GH_52>();
        // Each block is a solid 0.5 by 2 box from y 0 to 2: Block1 at x 56 starts present and
        // Block2 at x 52 starts inactive, as do trigger2 and stateChanger2.
        swap.block1 = Block("Block1", 56, true);
        swap.block2 = Block("Block2", 52, false);
        // The triggers sit at y 3.75 to 4.25 and the state changers at 4.75 to 5.25, above the
        // blocks' tops at y 2.
        swap.trigger1 = Box(Make("Trigger1", 55, 4), 0.5f, 0.5f, true).gameObject;
        swap.trigger2 = Box(Make("Trigger2", 53, 4), 0.5f, 0.5f, true).gameObject;
        swap.trigger2.SetActive(false);
        swap.stateChanger1 = Box(Make("StateChanger1", 55, 5), 0.5f, 0.5f, true).gameObject;
        swap.stateChanger1.AddComponent<StateChanger>().state = "SpinningState";
        swap.stateChanger2 = Box(Make("StateChanger2", 53, 5), 0.5f, 0.5f, true).gameObject;
        swap.stateChanger2.AddComponent<StateChanger>().state = "SpinningState";
        swap.stateChanger2.SetActive(false);

        // The laserball is built as a template: tagged HurtBox, gravity off, heading left,
        // SecDestroyer set to 3 seconds. BlastoidLogic is given this object itself, and
        // Host.Prefab's result here is not kept.
        GameObject laserball = Make("Laserball", 0, 0, null, "HurtBox");
        Draw(laserball, "Laserball");
        laserball.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(laserball, 0.3f, 0.3f, true);
        laserball.AddComponent<Laserball>().direction = new Vector2(-100, 0);
        laserball.AddComponent<SecDestroyer>().seconds = 3;
        Host.Prefab(laserball);
        GameObject chooser = Make("AnimalChooser", 0, 0);
        // The chooser gets the two animal templates, each already passed through Host.Prefab by
        // Animal.
        chooser.AddComponent<AnimalChooser>().animals = new[] { Animal("Rabbit"), Animal("Bird") };
        GameObject explosion = Make("Explosion", 0, 0);
        Draw(explosion, "Explosion");
        explosion.AddComponent<SecDestroyer>().seconds = 0.5f;
        Host.Prefab(chooser);
        Host.Prefab(explosion);
        // The enemies stand at x 16, 30 and 34; only Chopper gets a Rigidbody2D.
        GameObject chopper = Enemy("Chopper", 16, chooser, explosion);
        chopper.AddComponent<Rigidbody2D>();
        chopper.AddComponent<ChopperLogic>();
        Enemy("Jawz", 30, chooser, explosion).AddComponent<JawzLogic>();
        GameObject blastoid = Enemy("Blastoid", 34, chooser, explosion);
        blastoid.AddComponent<Animator>();
        blastoid.AddComponent<BlastoidLogic>().laserball = laserball;

        // The sign's trigger, 0.6 wide about x 82 and 2 tall about y 1, covers x 81.7 to 82.3,
        // which is why the goal tests put the player at 81.8.
        GameObject sign = Make("GoalSign", 82, 1);
        Draw(sign, "SignStart");
        sign.AddComponent<Animator>().Play("Spinning");
        sign.AddComponent<AudioSource>().clip = Clip("GoalSign");
        Make("Sparkles", 82, 1.5f, sign.transform).AddComponent<ParticleSystem>();
        Box(sign, 0.6f, 2, true);
        GoalSign goal = sign.AddComponent<GoalSign>();
        goal.eggmanSprite = Art("SignStart");
        goal.sonicSprite = Art("SignEnd");
        // Sign and camera are linked both ways: GoalSign holds the camera controller and the
        // camera holds the sign.
        goal.cameraController = view;
        view.goalSign = sign;

        // The music starts during set-up, so the goal test hears "stop Act1Music" when the win
        // sound starts.
        AudioSource music = Make("BackgroundMusic", 0, 0).AddComponent<AudioSource>();
        music.clip = Clip("Act1Music");
        music.Play();
    }

    static void GameOver()
    {
        Transform canvas = Make("Canvas", 0, 0).AddComponent<Canvas>().transform;
        // The figure is a world object, not on the canvas; the continue clip gets its own
        // AudioSource apart from the music's, and the test hears the music stopped before Continue
        // plays.
        GameObject figure = Make("Figure", 100, 300);
        Draw(figure, "Figure");
        figure.AddComponent<Animator>();
        GameObject screen = Make("ContinueScreen", 640, 360);
        AudioSource music = screen.AddComponent<AudioSource>();
        music.clip = Clip("ContinueMusic");
        music.Play();
        GameOverMenu menu = screen.AddComponent<GameOverMenu>();
        menu.timeText = Label("Countdown", 640, 500, canvas);
        menu.sonicObject = figure;
        menu.continueSound = Make("ContinueSound", 640, 360).AddComponent<AudioSource>();
        menu.continueSound.clip = Clip("Continue");
    }

    /// <summary>
    /// Each call makes a new placeholder carrying only the name, so two calls with one name give
    /// two distinct objects that share it.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The tag defaults to Untagged, which the goal tests search for the tally's figures. Position
    /// is set before parenting, and Unity's SetParent keeps the world position, so the coordinates
    /// given are world ones.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.SetParent(parent);
        return go;
    }

    static void Draw(GameObject go, string sprite) => go.AddComponent<SpriteRenderer>().sprite = Art(sprite);

    /// <summary>
    /// The collider is returned so callers can reach its gameObject, as the switch's triggers do.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, float x, float y, Transform canvas, string shown = "")
    {
        Text text = Make(name, x, y, canvas).AddComponent<Text>();
        text.text = shown;
        return text;
    }

    static GameObject Ring(float x, float y)
    {
        GameObject ring = Make("Ring", x, y, null, "Ring");
        Draw(ring, "Ring");
        Box(ring, 0.3f, 0.3f, true);
        return ring;
    }

    /// <summary>
    /// A block's centre at y 1 with height 2 makes it stand on the floor from y 0 to 2; active
    /// decides whether it is there when the level starts.
    /// </summary>
    static GameObject Block(string name, float x, bool active)
    {
        GameObject block = Make(name, x, 1);
        Draw(block, "Block");
        Box(block, 0.5f, 2, false);
        block.SetActive(active);
        return block;
    }

    /// <summary>
    /// The Animator is put in Hopping and then disabled, so the hop is set but not running; the
    /// object returned is what Host.Prefab gives back, not necessarily this one.
    /// </summary>
    static GameObject Animal(string name)
    {
        GameObject animal = Make(name, 0, 0);
        Draw(animal, name);
        Animator hop = animal.AddComponent<Animator>();
        hop.Play("Hopping");
        hop.enabled = false;
        animal.AddComponent<Rigidbody2D>();
        Box(animal, 0.3f, 0.3f, false);
        animal.AddComponent<AnimalBehaviour>();
        return Host.Prefab(animal);
    }

    // An enemy at floor height, with its HitBox on top of its HurtBox.
    static GameObject Enemy(string name, float x, GameObject chooser, GameObject explosion)
    {
        // The HurtBox, 0.4 square at y 0.3, spans 0.1 to 0.5 and the HitBox, 0.2 tall at y 0.6,
        // spans 0.5 to 0.7, so they meet at y 0.5 with the HitBox on top.
        GameObject enemy = Make(name, x, 0.3f);
        Draw(enemy, name);
        EnemyController death = enemy.AddComponent<EnemyController>();
        death.animalChooser = chooser;
        death.explosionEffect = explosion;
        enemy.AddComponent<AntiRotator>();
        Box(Make("HitBox", x, 0.6f, enemy.transform, "HitBox"), 0.5f, 0.2f, true);
        Box(Make("HurtBox", x, 0.3f, enemy.transform, "HurtBox"), 0.4f, 0.4f, true);
        return enemy;
    }
}
