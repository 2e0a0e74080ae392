// The engine's part of the two scenes: what Unity would load from the scene files. On sceneLoaded
// it makes the scene's objects with the references and Inspector values the scripts' fields need,
// and nothing more; their Awake runs after. Art and sounds are blank placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the named scene's objects, with their references and field values, through the small
/// factories at the end of the class. All scene objects come from Make, so name, tag, parent and
/// active state are set in one place.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// NotActiveBtn is reused as the menu's inactive text color, so inactive buttons and their
    /// labels share the same grey.
    /// </summary>
    public static readonly Color ActiveBtn = new Color(0.2f, 0.8f, 0.2f), NotActiveBtn = new Color(0.4f, 0.4f, 0.4f);
    /// <summary>
    /// Level stars start in this dark grey. Session.Screen counts a star as earned only when its
    /// color equals Color.white, so any other color here reads as unlit.
    /// </summary>
    public static readonly Color UnlitStar = new Color(0.2f, 0.2f, 0.2f);

    /// <summary>
    /// Called from Session's sceneLoaded handler with the scene's name. A GameManager object is
    /// made for every scene; when an instance already survives from an earlier scene,
    /// GameManager.Awake destroys the new copy.
    /// </summary>
    public static void Build(string scene)
    {
        Make("GameManager").AddComponent<GameManager>();
        // Only "Loading" and "Play" get scene objects; any other name gets just the GameManager.
        if (scene == "Loading")
        {
            Menu();
        }
        else if (scene == "Play")
        {
            Level();
        }
    }

    /// <summary>
    /// The menu scene. The vehicle and color objects are made before the canvas because
    /// MainUIManager's colorhandler and activevehicle fields are given these two objects.
    /// </summary>
    static void Menu()
    {
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        // Clip lengths are in seconds: Track2 at 120 s becomes 120 * 44100 = 5,292,000 samples.
        sound.BgMusic = new[] { Clip("Track1", 95), Clip("Track2", 120), Clip("Track3", 80) };
        sound.BtnSfx = Clip("Btn", 0.2f);
        sound.UpgradeSfx = Clip("Upgrade", 1);
        sound.ASource = sound.gameObject.AddComponent<AudioSource>();
        sound.SfxASource = sound.gameObject.AddComponent<AudioSource>();

        AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
        // These fields are set by name through Inspector, which also reaches non-public fields. A
        // misspelt name makes GetField return null, and SetValue then throws.
        Inspector(ads, "AdmobAppId", "ca-app-pub-0000000000000000~0000000000");
        Inspector(ads, "BannerAdId", "ca-app-pub-0000000000000000/0000000001");
        Inspector(ads, "InterstitialAdId", "ca-app-pub-0000000000000000/0000000002");
        Inspector(ads, "RewardedVideoId", "ca-app-pub-0000000000000000/0000000003");
        ads.Banner_Size = AdsManager.BannerSize.Smart;
        ads.Banner_Position = AdsManager.BannerAt.Bottom;

        ActiveVehicles vehicles = Make("Vehicles").AddComponent<ActiveVehicles>();
        // Backgrounds 1 to 3 have no parent and start inactive. Session.Screen lists only active
        // objects, so none appears until a script turns one on.
        vehicles.Levels = Enumerable.Range(1, 3).Select(i => Make("Background" + i, null, false)).ToArray();
        ColorHandler colors = Make("ColorHandler").AddComponent<ColorHandler>();
        colors.VehicleColors = new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.2f, 0.8f), new Color(0.9f, 0.8f, 0.1f), Color.white, new Color(0.1f, 0.1f, 0.1f) };
        // Vehicles V1 to V12 each get a one-element array holding one inactive child of the
        // Vehicles object, plus a paint material named after the vehicle. Twelve matches the
        // twelve unlock prices and the V2 to V12 purchase keys that GameManager writes.
        for (int v = 1; v <= 12; v++)
        {
            Inspector(vehicles, "V" + v, new[] { Make("Vehicle" + v, vehicles.transform, false) });
            // Session.Screen reads each V<n>MainColor field back by this same name to print a
            // shown vehicle's paint.
            Inspector(colors, "V" + v + "MainColor", new Material { name = "Vehicle" + v + "Paint" });
        }

        Transform canvas = Make("Canvas").transform;
        MainUIManager ui = canvas.gameObject.AddComponent<MainUIManager>();
        ui.colorhandler = colors;
        ui.activevehicle = vehicles;
        ui.ActiveBtnColor = ActiveBtn;
        ui.NotActiveBtnColor = NotActiveBtn;
        ui.ActiveTextColor = Color.white;
        ui.NotActiveTextColor = NotActiveBtn;
        // One price per vehicle, with index 0 for V1, so the first vehicle costs 0 and V12 costs
        // 1000.
        ui.VehicleUnlockPrice = new[] { 0, 50, 100, 150, 200, 250, 300, 400, 500, 600, 800, 1000 };
        ui.GoldBricksToRewardOnRewardedAd = 50;
        ui.TotalGoldBricksText = Label("TotalGoldBricksText", canvas);
        ui.IAPButton = Make("IAPButton", canvas);
        Make("ChangeBgBtn", canvas).AddComponent<ChangeBg>().av = vehicles;

        ui.MainPanel = Make("MainPanel", canvas);
        // A child of MainPanel, so it hides whenever that panel is inactive.
        ui.RewardedAdBtn = Make("RewardedAdBtn", ui.MainPanel.transform);

        ui.ChallengePanel = Make("ChallengePanel", canvas, false);
        // Thirty-three locked level buttons, each not interactable, with a Lock child and three
        // unlit stars. Session.Screen takes the level number from the name after "Level" (Level12
        // gives 12) and counts its white stars.
        ui.LevelsBtns = Enumerable.Range(1, 33).Select(i =>
        {
            Button level = Make("Level" + i, ui.ChallengePanel.transform).AddComponent<Button>();
            level.interactable = false;
            Make("Lock", level.transform);
            for (int s = 1; s <= 3; s++)
            {
                Make("Star" + s, level.transform).AddComponent<Image>().color = UnlitStar;
            }
            return level;
        }).ToArray();

        ui.VehicleSelectionPanel = Make("VehicleSelectionPanel", canvas, false);
        Transform selection = ui.VehicleSelectionPanel.transform;
        ui.LeftBtn = Make("LeftBtn", selection);
        ui.RightBtn = Make("RightBtn", selection);
        ui.SelectVehicleBtn = Make("SelectVehicleBtn", selection);
        // The purchase button starts hidden. Its price label is a child, so the label hides with
        // it.
        ui.PurchaseVehicleBtn = Make("PurchaseVehicleBtn", selection, false);
        ui.VehiclePurchasedAmountText = Label("VehiclePurchasedAmountText", ui.PurchaseVehicleBtn.transform);
        // The color label belongs to ColorHandler rather than MainUIManager, and it is the only
        // menu label created with text.
        colors.ColorText = Label("ColorText", selection, "COLOR");
        ui.VehiclePurchasedOrNotPanel = Make("VehiclePurchasedOrNotPanel", canvas, false);
        ui.VehiclePurchasedOrNotText = Label("VehiclePurchasedOrNotText", ui.VehiclePurchasedOrNotPanel.transform);
        ui.Loading = Make("LoadingPanel", canvas, false);

        ui.SettingPanel = Make("SettingPanel", canvas, false);
        Transform settings = ui.SettingPanel.transform;
        // Choice gives every settings button an Image and an empty Label child. The modes and
        // sound buttons keep only their GameObject, while the three control buttons are kept as
        // Buttons.
        ui.DefaultMode = Choice("DefaultModeBtn", settings).gameObject;
        ui.RacingMode = Choice("RacingModeBtn", settings).gameObject;
        ui.SimulationMode = Choice("SimulationModeBtn", settings).gameObject;
        ui.SemiArcadeMode = Choice("SemiArcadeModeBtn", settings).gameObject;
        ui.AccelerationBtn = Choice("AccelerationBtn", settings);
        ui.SteeringBtn = Choice("SteeringBtn", settings);
        ui.ArrowsBtn = Choice("ArrowsBtn", settings);
        ui.SoundOn = Choice("SoundOnBtn", settings).gameObject;
        ui.SoundOff = Choice("SoundOffBtn", settings).gameObject;

        ui.GoldPurchasePanel = Make("GoldPurchasePanel", canvas, false);
        ui.GoldPurchaseOrNotPanel = Make("GoldPurchaseOrNotPanel", canvas, false);
        ui.GoldPurchaseOrNotText = Label("GoldPurchaseOrNotText", ui.GoldPurchaseOrNotPanel.transform);
        ui.RewardedOrNotPanel = Make("RewardedOrNotPanel", canvas, false);
        ui.RewardedOrNotText = Label("RewardedOrNotText", ui.RewardedOrNotPanel.transform);
    }

    /// <summary>
    /// The Play scene: HUD and panels on the canvas, 33 levels with their bricks, pool tables and
    /// obstacles, then checkpoints, the player with its spawns, the camera and the maze.
    /// </summary>
    static void Level()
    {
        Transform canvas = Make("Canvas").transform;
        PlayUIManager ui = canvas.gameObject.AddComponent<PlayUIManager>();
        ui.TicTocSfx = canvas.gameObject.AddComponent<AudioSource>();
        // The clock sound lasts 10 s and the game-over sound 2 s.
        ui.TicTocSfx.clip = Clip("TicToc", 10);
        ui.GameOverSfx = canvas.gameObject.AddComponent<AudioSource>();
        ui.GameOverSfx.clip = Clip("GameOver", 2);

        ui.PlayPanel = Make("PlayPanel", canvas);
        Transform play = ui.PlayPanel.transform;
        ui.MinsText = Label("MinsText", play);
        ui.SecondsText = Label("SecondsText", play);
        ui.PlayGoldHolder = Make("PlayGoldHolder", play, false);
        ui.GoldBricksPickedPlayText = Label("GoldBricksPickedPlayText", ui.PlayGoldHolder.transform);
        ui.EightPoolHolderImage = Make("EightPoolHolder", play, false);
        // Fifteen ball images, one for each of the fifteen balls on a pool table.
        ui.EightPoolBallsImages = Enumerable.Range(1, 15).Select(i => Make("Ball" + i + "Image", ui.EightPoolHolderImage.transform)).ToArray();
        Make("BrakeBtn", play).AddComponent<BrakeMaterial>().CarBrakeMaterials = new[] { new Material { name = "BrakeLightLeft" }, new Material { name = "BrakeLightRight" } };
        ui.IAPButton = Make("IAPButton", canvas, false);
        ui.PausePanel = Make("PausePanel", canvas, false);
        ui.LoadingPanel = Make("LoadingPanel", canvas, false);

        ui.ChallengeCompletePanel = Make("ChallengeCompletePanel", canvas, false);
        Transform complete = ui.ChallengeCompletePanel.transform;
        ui.NextBtn = Make("NextBtn", complete);
        ui.DoubleGoldAdBtn = Make("DoubleGoldAdBtn", complete);
        // The three result stars start hidden.
        ui.star1 = Make("star1", complete, false);
        ui.star2 = Make("star2", complete, false);
        ui.star3 = Make("star3", complete, false);
        ui.GoldBrickStatsHolder = Make("GoldBrickStatsHolder", complete, false);
        ui.GoldBricksPickedGameCompleteText = Label("GoldBricksPickedGameCompleteText", ui.GoldBrickStatsHolder.transform);
        ui.GoldBricksPreviousText = Label("GoldBricksPreviousText", ui.GoldBrickStatsHolder.transform);
        ui.GoldBricksTotalText = Label("GoldBricksTotalText", ui.GoldBrickStatsHolder.transform);

        ui.ChallengeFailPanel = Make("ChallengeFailPanel", canvas, false);
        ui.ChooseVehicleWiselyHolder = Make("ChooseVehicleWiselyHolder", ui.ChallengeFailPanel.transform, false);
        ui.RewardedOrNotPanel = Make("RewardedOrNotPanel", canvas, false);
        ui.RewardedOrNotText = Label("RewardedOrNotText", ui.RewardedOrNotPanel.transform);

        // Each level holds its own objects and its gold bricks; the pool table is on levels 3, 12, 19
        // and the obstacles on level 2.
        ui.ChallengesLevels = Enumerable.Range(1, 33).Select(i => Make("Level" + i, null, false)).ToArray();
        // Each level gets an inactive GoldBricks container holding three active bricks, each
        // tagged GoldBrick and given a BoxCollider. The bricks show only once both the container
        // and its level are active. Array indices match the levels: index 0 holds Level1's bricks.
        ui.ChallengesGoldBricksContainer = ui.ChallengesLevels.Select(level =>
        {
            GameObject bricks = Make("GoldBricks", level.transform, false);
            for (int b = 1; b <= 3; b++)
            {
                Make("GoldBrick" + b, bricks.transform, true, "GoldBrick").AddComponent<BoxCollider>();
            }
            return bricks;
        }).ToArray();
        // Level numbers start at 1, so level 3 is ChallengesLevels[2]. Each table gets one Pocket
        // and fifteen balls named 1 to 15 and tagged Ball; Screen counts the active ones by that
        // tag.
        foreach (int pool in new[] { 3, 12, 19 })
        {
            Make("Pocket", ui.ChallengesLevels[pool - 1].transform).AddComponent<TablePockets>().gameObject.AddComponent<BoxCollider>();
            for (int b = 1; b <= 15; b++)
            {
                Make(b.ToString(), ui.ChallengesLevels[pool - 1].transform, true, "Ball").AddComponent<SphereCollider>();
            }
        }
        // Index 1 is Level2.
        Obstacles(ui.ChallengesLevels[1].transform);

        PointsHandler points = Make("Points").AddComponent<PointsHandler>();
        // Three active checkpoints tagged Point, each with a BoxCollider. Screen lists whichever
        // ones are still active as "next".
        points.Points = Enumerable.Range(1, 3).Select(i => Make("Point" + i, points.transform, true, "Point")).ToArray();
        foreach (GameObject point in points.Points)
        {
            point.AddComponent<BoxCollider>();
        }
        Make("GameOver", null, true, "GameOver").AddComponent<BoxCollider>();

        GameObject player = Make("Player", null, true, "Player");
        // Spawn i sits at x = i * 100, so level 5 starts at (500, 0, 0). The spawns have no parent
        // and stay active.
        player.AddComponent<Player>().PlayerLevelPosition = Enumerable.Range(1, 33).Select(i => Place(Make("Spawn" + i), new Vector3(i * 100, 0, 0))).ToArray();
        player.AddComponent<PlayerCameraHandler>();
        player.AddComponent<BoxCollider>();
        Make("Camera", null, true, "RccCamera").AddComponent<RCC_Camera>();

        OpenMazePoints maze = Make("Maze").AddComponent<OpenMazePoints>();
        // Five maze points, all inactive, and a hidden mini-map on the canvas.
        maze.MazePoints = Enumerable.Range(1, 5).Select(i => Make("MazePoint" + i, maze.transform, false)).ToArray();
        maze.MiniMapImage = Make("MiniMapImage", canvas, false);
    }

    /// <summary>
    /// All hazards are children of the given level, so they show only while that level is active.
    /// </summary>
    static void Obstacles(Transform level)
    {
        CannonBall cannon = Make("Cannon", level).AddComponent<CannonBall>();
        // The cannon ball is a child of the cannon and has a Rigidbody. Screen counts fired balls
        // as Rigidbodies with non-zero velocity, so this one counts only once it moves.
        cannon.Ball = Make("CannonBallPrefab", cannon.transform);
        cannon.Ball.AddComponent<Rigidbody>();
        // Place sets the world position. The cannon stands at the origin, so the muzzle is 1 up
        // and 2 along z from it.
        cannon.point = Place(Make("Muzzle", cannon.transform), new Vector3(0, 1, 2));
        Make("Pendulum", level).AddComponent<pendulum>();
        MoveContainer container = Make("Container", level).AddComponent<MoveContainer>();
        container.time = 2;
        container.pointB = new Vector3(0, 0, 10);
        Transform pivot = Make("Pivot", level).transform;
        // The Rotator starts 5 units along x from the Pivot, which stays at the origin.
        RotateAoundAndLookAt rotator = Place(Make("Rotator", level), new Vector3(5, 0, 0)).gameObject.AddComponent<RotateAoundAndLookAt>();
        rotator.target = pivot;
        rotator.rotationspeed = 30;
        Make("FallingHurdle", level).AddComponent<DestroyFallingHurdles>();
    }

    /// <summary>
    /// The tag is set before the parent. SetActive(false) on a parent also hides its children, so a
    /// child made active under an inactive parent still does not show.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the transform so that a spawn or muzzle can go straight into a Transform field.
    /// </summary>
    static Transform Place(GameObject g, Vector3 position)
    {
        g.transform.position = position;
        return g.transform;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A settings button with its image and an empty label.</summary>
    static Button Choice(string name, Transform parent)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        Label("Label", button.transform);
        return button;
    }

    /// <summary>
    /// Makes a mono clip at 44100 Hz, with the length cut down to whole samples: Btn at 0.2 s gives
    /// 8820 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>Sets a serialized field, private ones too, as the Inspector does.</summary>
    static void Inspector(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
