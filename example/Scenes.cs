// The three scenes of the build list, built in code as the Unity scenes would hold them: the
// objects, components and field values the scripts use, buttons wired as the scenes wire them.
// Art is a blank placeholder named after what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// Each builder makes one scene's objects fresh, by hand, with the wiring the scripts read from
/// their fields.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Robot i is RobotNames[i] throughout: in the shop's specs, the team names, the fighters'
    /// PlayerName and the enemies' "Dark " names.
    /// </summary>
    public static readonly string[] RobotNames =
        { "Titan", "Blaze", "Vortex", "Onyx", "Raptor", "Cobalt", "Striker", "Nova", "Havoc", "Quake", "Phantom", "Goliath" };

    public static void Splash()
    {
        GameObject splash = Obj("Splash");
        var loading = splash.AddComponent<CustomsplashScreenLoading>();
        loading.LoadingText = Label("Status", splash);
        loading.LoadingBarSlider = Obj("Loading Bar", splash).AddComponent<Slider>();
        // With the default minimum of 0, the bar runs from 0 to 100, which is a percentage.
        loading.LoadingBarSlider.maxValue = 100;
        loading.LoadingBarPercentageText = Label("Percentage", splash);
    }

    public static void Home()
    {
        // The three service components share one object; Home builds its own, since Game builds a
        // separate "Services" object for its own scene.
        GameObject services = Obj("Services");
        services.AddComponent<GameServicesManager>();
        var purchases = services.AddComponent<PurchaseManager>();
        services.AddComponent<UnityAdsManager>();
        // A single greyscale material is shared by the menu and all three level lists.
        var greyscale = new Material { name = "Greyscale" };
        // Every "Coins" label (main menu, shop and fight screen) is collected here and handed to
        // GameCurrency at the end of Home.
        var coins = new List<Text>();
        Sprite[] robotSprites = Art<Sprite>("Robot"), enemySprites = Art<Sprite>("Enemy");

        // Main menu, with the robot shop on it
        GameObject main = Obj("Main Menu");
        var menu = main.AddComponent<GameMenu>();
        menu.Greyscale = greyscale;
        coins.Add(Label("Coins", main));
        GameObject shop = Obj("Robot Shop", main);
        var selection = shop.AddComponent<PlayerSelectionManager>();
        coins.Add(Label("Coins", shop));
        // The three shop arrays are parallel: index i is robot i's model, specs label and price.
        selection.mPlayers = new GameObject[12];
        selection.mPlayerSpecifications = new GameObject[12];
        selection.mPlayerPrice = new int[12];
        for (int i = 0; i < 12; i++)
        {
            selection.mPlayers[i] = Obj("Robot " + i, shop);
            selection.mPlayers[i].AddComponent<RawImage>().texture = new Texture { name = "Robot " + i + " Model" };
            // Power grows 4 per robot: robot 0 shows 50 and robot 11 shows 94.
            selection.mPlayerSpecifications[i] = Label("Specs " + i, shop, RobotNames[i] + ": power " + (50 + 4 * i)).gameObject;
            // Robot 0 costs 0 and each later robot costs 1000 more, up to 11000 for robot 11.
            selection.mPlayerPrice[i] = 1000 * i;
        }
        selection.BuyButton = Btn("Buy", shop, selection.OnPurchasePlayer);
        // The price label is a child of the Buy button, so its path is "Robot Shop/Buy/Price".
        selection.BuyText = Label("Price", selection.BuyButton);
        selection.UnlockRobotButton = Btn("Unlock Robot", shop, selection.BuyUnlockRobot);
        // Unlock All calls the purchase manager, not the selection manager.
        selection.UnlockAllRobotsButton = Btn("Unlock All", shop, purchases.BuyUnlockAllPlayers);
        Btn("Next", shop, selection.NextPlayer);
        Btn("Previous", shop, selection.PreviousPlayer);

        menu.WelcomeBonusPopup = Panel("Welcome Bonus Popup");
        Label("Message", menu.WelcomeBonusPopup, "Welcome bonus: 2000 coins");
        // Claim calls WelcomeBonus and then hides the popup; the 2000 in the message is only label
        // text.
        Btn("Claim", menu.WelcomeBonusPopup, () => { menu.WelcomeBonus(); menu.WelcomeBonusPopup.SetActive(false); });
        menu.StarterPackPopup = Panel("Starter Pack Popup");
        // These two popups hold only the Close button that Panel adds.
        menu.PremiumPackPopup = Panel("Premium Pack Popup");

        // Fight screen
        GameObject fightScreen = Panel("Fight Screen"), teamSetup = Panel("Team Setup", null, false);
        // The fight screen starts hidden with a Close button. Team Setup has no Close button, so
        // its only exit is Done.
        var fight = fightScreen.AddComponent<FightController>();
        coins.Add(Label("Coins", fightScreen));
        fight.PlayerPortraitSprite = robotSprites;
        fight.EnemyPortraitSprite = enemySprites;
        fight.DefaultPlayerPortraitSprite = new Sprite { name = "Unknown" };
        fight.PlayerRenders = new GameObject[12];
        fight.EnemyRenders = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // Each of the 12 robots and 12 enemies gets a render image named after its model.
            fight.PlayerRenders[i] = Img("Robot Render " + i, fightScreen, "Robot " + i + " Model");
            fight.EnemyRenders[i] = Img("Enemy Render " + i, fightScreen, "Enemy " + i + " Model");
        }
        // Portrait images start with no sprite, so Show prints their colour until a sprite is set.
        fight.PlayerPortrait1 = Img("Player 1", fightScreen, null);
        fight.PlayerPortrait2 = Img("Player 2", fightScreen, null);
        fight.PlayerPortrait3 = Img("Player 3", fightScreen, null);
        fight.EnemyPortrait1 = Img("Enemy 1", fightScreen, null);
        fight.EnemyPortrait2 = Img("Enemy 2", fightScreen, null);
        fight.EnemyPortrait3 = Img("Enemy 3", fightScreen, null);
        fight.OpponentText = Label("Opponent", fightScreen, "Opponent");
        fight.LookingForOpponentsText = Label("Looking For Opponents", fightScreen);
        fight.RobotAvatar = Img("Robot Avatar", fightScreen, "Searching Robot");
        fight.EnemyAvatar = Img("Enemy Avatar", fightScreen, "Found Enemy");
        fight.LoadingGUI = Label("Loading", fightScreen, "Loading...").gameObject;
        // Loading starts hidden, under a fight screen that is itself hidden.
        fight.LoadingGUI.SetActive(false);
        fight.InvalidTeamErrorPopup = Panel("Invalid Team Popup", fightScreen);
        Label("Message", fight.InvalidTeamErrorPopup, "Choose at least one robot");
        // Edit Team and Done swap the fight screen and team setup, so only one of them is shown at
        // a time.
        fight.EditTeamButton = Btn("Edit Team", fightScreen, () => { fightScreen.SetActive(false); teamSetup.SetActive(true); });
        fight.FightButton = Btn("Fight", fightScreen, fight.OnFightButton);

        // Team setup: a slot GUI per mode, the roster and the remove buttons
        var team = teamSetup.AddComponent<EditTeamManager>();
        team.mPlayerNames = RobotNames;
        team.DefaultPlayerPortraitTexture = new Texture { name = "Unknown" };
        var guis = new GameObject[3];
        var frames = new List<RawImage>();
        var names = new List<Text>();
        // Remove k, in whichever mode GUI it sits, calls removes[k - 1].
        Action[] removes = { team.RemoveItem1, team.RemoveItem2, team.RemoveItem3 };
        // The 1v1, 2v2 and 3v3 GUIs get 1, 2 and 3 slots, six in all. Each slot is a drop cell
        // that starts on the Unknown texture. frames and names fill in build order: 1v1 p1, 2v2 p1
        // and p2, then 3v3 p1 to p3.
        for (int n = 1; n <= 3; n++)
        {
            guis[n - 1] = Obj(n + "v" + n + " Team", teamSetup);
            for (int k = 1; k <= n; k++)
            {
                GameObject slot = Obj("Selected Player " + k, guis[n - 1]);
                slot.AddComponent<DragAndDropCell>();
                frames.Add(slot.AddComponent<RawImage>());
                frames[frames.Count - 1].texture = team.DefaultPlayerPortraitTexture;
                names.Add(Label("Name " + k, guis[n - 1], "Unknown"));
                Btn("Remove " + k, guis[n - 1], removes[k - 1]);
            }
        }
        team.mode1v1SelectionGUI = guis[0];
        team.mode2v2SelectionGUI = guis[1];
        team.mode3v3SelectionGUI = guis[2];
        // The indices 0 to 5 rely on that build order.
        team.mode1v1_p1frame = frames[0];
        team.mode2v2_p1frame = frames[1];
        team.mode2v2_p2frame = frames[2];
        team.mode3v3_p1frame = frames[3];
        team.mode3v3_p2frame = frames[4];
        team.mode3v3_p3frame = frames[5];
        team.mode1v1_p1Name = names[0];
        team.mode2v2_p1Name = names[1];
        team.mode2v2_p2Name = names[2];
        team.mode3v3_p1Name = names[3];
        team.mode3v3_p2Name = names[4];
        team.mode3v3_p3Name = names[5];
        team.PlayerPortraits = new GameObject[12];
        team.PlayerPortraitTextures = Art<Texture>("Robot");
        for (int i = 0; i < 12; i++)
        {
            // Portraits are named by index, "0" to "11", so "drag 3 ..." finds robot 3 through the
            // path "Team Setup/3". Each portrait is both an item and a cell. Its Lock child starts
            // hidden.
            GameObject portrait = team.PlayerPortraits[i] = Img(i.ToString(), teamSetup, "Robot " + i);
            Img("Locked", portrait, "Lock").SetActive(false);
            portrait.AddComponent<DragAndDropCell>();
            portrait.AddComponent<DragAndDropItem>();
        }
        Btn("Done", teamSetup, () => { teamSetup.SetActive(false); fightScreen.SetActive(true); });

        // A level list per mode; a locked level's lock offers its purchase
        menu.LevelLists = new GameObject[3];
        for (int m = 0; m < 3; m++)
        {
            // Levels are numbered across all lists: list m holds 20m to 20m + 19, so "Levels 2v2"
            // has Level 20 to Level 39. TempHelper is set to that same offset.
            GameObject list = menu.LevelLists[m] = Panel("Levels " + (m + 1) + "v" + (m + 1));
            var levels = list.AddComponent<LevelSelectionManager>();
            levels.TempHelper = 20 * m;
            levels.GreyScaleMaterial = greyscale;
            levels.mLevels = new GameObject[20];
            for (int i = 0; i < 20; i++)
            {
                // level is declared inside the loop, so each lambda captures its own number.
                // Capturing i or m would give every button the value those variables hold after
                // the loops end.
                int level = 20 * m + i;
                levels.mLevels[i] = Btn("Level " + level, list, () => { levels.OnLevelSelect(level); fightScreen.SetActive(true); });
                levels.mLevels[i].AddComponent<RawImage>();
                // The Lock child only calls OnLevelSelect, without opening the fight screen; it is
                // reached as "Levels 1v1/Level 3/Lock".
                Btn("Lock", levels.mLevels[i], () => levels.OnLevelSelect(level)).AddComponent<Image>().sprite = new Sprite { name = "Lock" };
            }
        }

        // Battle modes: 2v2 and 3v3 carry a lock
        Action[] modes = { menu.On1v1BattleMode, menu.On2v2BattleMode, menu.On3v3BattleMode };
        for (int m = 0; m < 3; m++)
        {
            // This per-pass copy keeps each button on its own mode. Capturing m would leave every
            // button with 3, which indexes past both arrays.
            int mode = m;
            GameObject button = Btn((m + 1) + "v" + (m + 1), main, () => { modes[mode](); menu.LevelLists[mode].SetActive(true); });
            button.AddComponent<RawImage>();
            // Only 2v2 and 3v3 get a Lock image child.
            if (m > 0)
                Img("Lock", button, "Lock");
        }
        // These finds rely on the buttons named "2v2" and "3v3" having just been made under main.
        menu.BattleMode_2v2 = main.transform.Find("2v2").gameObject;
        menu.BattleMode_3v3 = main.transform.Find("3v3").gameObject;
        // PvP turns on player searching before it shows the fight screen.
        Btn("PvP", main, () => { menu.OnPvPBattleMode(); fight.SetAllowSearchingPlayers(true); fightScreen.SetActive(true); });

        // Settings and the game services
        GameObject settingsPanel = Panel("Settings Panel");
        var settings = settingsPanel.AddComponent<SettingsController>();
        settings.VolumeSlider = Obj("Volume", settingsPanel).AddComponent<Slider>();
        // The slider's new value is not passed on; OnVolumeAdjust is called with no arguments.
        settings.VolumeSlider.onValueChanged.AddListener(value => settings.OnVolumeAdjust());
        settings.RobotsUnlockedText = Label("Robots Unlocked", settingsPanel);
        settings.CareerWinsText = Label("Career Wins", settingsPanel);
        settings.CareerLossesText = Label("Career Losses", settingsPanel);
        Btn("Write Us", settingsPanel, settings.OnWriteUs);
        Btn("Review", settingsPanel, settings.OnReviewGame);
        Btn("More Games", settingsPanel, settings.OnMoreGames);
        Btn("Facebook", settingsPanel, settings.OnFacebook);
        Btn("Privacy Policy", settingsPanel, settings.PrivacyPolicy);
        Btn("Reset", settingsPanel, settings.ResetGame);
        Btn("Settings", main, () => settingsPanel.SetActive(true));
        Btn("Leaderboards", main, menu.OnLeaderboardsShow);
        Btn("Achievements", main, menu.OnAchievementsShow);
        Btn("Quit", main, menu.OnQuit);
        // GameCurrency is added last, once all three coin labels are in the list.
        main.AddComponent<GameCurrency>().CoinText = coins.ToArray();
    }

    public static void Game()
    {
        // Game builds its own services manager, with its own Awake, for this scene.
        Obj("Services").AddComponent<GameServicesManager>();
        GameObject arenas = Obj("Arenas");
        var arena = arenas.AddComponent<RandomArena>();
        arena.FireLandArena = Img("Fire Land", arenas, "Fire Land");
        arena.NightCityArena = Img("Night City", arenas, "Night City");

        // Script execution order: LevelManager, EnemyController, then PlayerController
        var level = Obj("Level Manager").AddComponent<LevelManager>();
        var enemies = Obj("Enemy Controller").AddComponent<EnemyController>();
        var players = Obj("Player Controller").AddComponent<PlayerController>();
        var timer = Obj("Timer").AddComponent<TimerController>();
        // The timer label starts at "00:00".
        timer.mTimerText = Label("Time", timer.gameObject, "00:00");

        // The fighter prefabs, kept under an inactive holder
        GameObject prefabs = Obj("Prefabs", null, false);
        // The fighters sit under an inactive holder, so they are inactive in the hierarchy: Find
        // and Show skip them and their scripts don't update while they stay there.
        players.mPlayers = new GameObject[12];
        enemies.mEnemies = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject robot = players.mPlayers[i] = Obj("Robot " + i, prefabs);
            // The tag decides HealthSystem's fall handling: a "Player" tag calls
            // PlayerMovement.OnFall, and any other tag calls EnemyAI.OnFall. So a tag has to match
            // the components next to it.
            robot.tag = "Player";
            robot.AddComponent<HealthSystem>();
            var movement = robot.AddComponent<PlayerMovement>();
            movement.PlayerAvatar = new Sprite { name = "Robot " + i };
            movement.PlayerName = RobotNames[i];
            robot.AddComponent<PlayerCombat>();

            GameObject enemy = enemies.mEnemies[i] = Obj("Enemy " + i, prefabs);
            enemy.tag = "Enemy";
            enemy.AddComponent<HealthSystem>();
            var ai = enemy.AddComponent<EnemyAI>();
            ai.EnemyAvatar = new Sprite { name = "Enemy " + i };
            ai.EnemyName = "Dark " + RobotNames[i];
        }
        players.PlayerInstantiatePosition = Obj("Player Spawn").transform;
        // The two spawn points sit 3 units either side of the origin, the player on the left.
        players.PlayerInstantiatePosition.position = new Vector3(-3, 0, 0);
        enemies.EnemyInstantiatePosition = Obj("Enemy Spawn").transform;
        enemies.EnemyInstantiatePosition.position = new Vector3(3, 0, 0);
        players.ActivePlayers = new List<GameObject>();
        enemies.ActiveEnemies = new List<GameObject>();

        // HUD: health bars, round markers and portraits of each side
        HealthBar playerBar = Bar("Player Health Bar", true), enemyBar = Bar("Enemy Health Bar", false);
        players.PlayerHealthbar = playerBar.HpSlider;
        players.HealthBarHUDName = playerBar.nameField;
        enemies.EnemyHealthbar = enemyBar.HpSlider;
        enemies.HealthBarHUDName = enemyBar.nameField;
        players.CurrentRoundText = Label("Round", null, "Rounds");
        // Each side gets a holder with two round markers.
        players.mRounds = Rounds(players.mPlayerRoundsObject = Obj("Player Rounds"));
        enemies.mRounds = Rounds(enemies.mEnemyRoundsObject = Obj("Enemy Rounds"));

        Image[] mine = Portraits("Player"), theirs = Portraits("Enemy");
        players.Portrait1Image = mine[0];
        players.Portrait2Image = mine[1];
        players.Portrait3Image = mine[2];
        // "Dead" is the hidden child that Portraits adds under each portrait image.
        players.Portrait1DeadImage = mine[0].transform.Find("Dead").gameObject;
        players.Portrait2DeadImage = mine[1].transform.Find("Dead").gameObject;
        players.Portrait3DeadImage = mine[2].transform.Find("Dead").gameObject;
        // Only portraits 2 and 3 get a fade overlay, and it starts hidden.
        players.Portrait2Fade = Img("Fade", mine[1].gameObject, null);
        players.Portrait3Fade = Img("Fade", mine[2].gameObject, null);
        players.Portrait2Fade.SetActive(false);
        players.Portrait3Fade.SetActive(false);
        // Tapping player portrait 2 or 3 switches to that fighter and then loads the fade. Player
        // portrait 1 and all enemy portraits have no button.
        mine[1].gameObject.AddComponent<Button>().onClick.AddListener(() => { players.OnClickPortrait2(); players.LoadPortraitFade(); });
        mine[2].gameObject.AddComponent<Button>().onClick.AddListener(() => { players.OnClickPortrait3(); players.LoadPortraitFade(); });
        enemies.Portrait1Image = theirs[0];
        enemies.Portrait2Image = theirs[1];
        enemies.Portrait3Image = theirs[2];
        enemies.Portrait1DeadImage = theirs[0].transform.Find("Dead").gameObject;
        enemies.Portrait2DeadImage = theirs[1].transform.Find("Dead").gameObject;
        enemies.Portrait3DeadImage = theirs[2].transform.Find("Dead").gameObject;

        // CameraFollow adds this offset to its target's position, which keeps the camera 2 up and
        // 10 back.
        Obj("Main Camera").AddComponent<CameraFollow>().Offset = new Vector3(0, 2, -10);

        // In-battle menu, loading screen, review popup and the result panels
        GameObject linksObject = Obj("Game Links");
        var links = linksObject.AddComponent<GameLinks>();
        Btn("Pause", linksObject, links.PauseGame);
        // The pause menu has no Close button; Resume and the exits added below lead out of it.
        links.PauseGUI = Panel("Pause Menu", linksObject, false);
        Btn("Resume", links.PauseGUI, links.ResumeGame);
        links.LoadingGUI = Label("Loading", linksObject, "Loading...").gameObject;
        links.LoadingGUI.SetActive(false);
        links.ReviewPopup = Panel("Review Popup", linksObject);
        Btn("Never Show", links.ReviewPopup, () => { links.NeverShowPopup(); links.ReviewPopup.SetActive(false); });
        // The pause menu and both result panels each get Rematch, Home and Levels.
        Exits(links.PauseGUI, links);
        // Both result panels start hidden; the fighters' ReStartLevel coroutines show the win or
        // lose one.
        level.WinGUI = Results("You Win GUI", links);
        level.LoseGUI = Results("You Lose GUI", links);

        GameObject effect = Obj("Hit Effect");
        // The hit effect carries a multiplier of 2 and two child particle systems.
        effect.AddComponent<ParticleSystemMultiplier>().multiplier = 2;
        Obj("Sparks", effect).AddComponent<ParticleSystem>();
        Obj("Smoke", effect).AddComponent<ParticleSystem>();
    }

    // A result panel: its reward labels, the review button and the exits
    static GameObject Results(string name, GameLinks links)
    {
        // The panel starts hidden and has no Close button; its exits and Rate Us are the only
        // buttons on it.
        GameObject panel = Obj(name, null, false);
        var results = panel.AddComponent<CalculateResults>();
        results.TimerText = Label("Time", panel);
        results.FightReward = Label("Fight Reward", panel);
        results.TimerReward = Label("Time Reward", panel);
        results.PerfectReward = Label("Perfect Reward", panel);
        Btn("Rate Us", panel, links.ShowReviewPopup);
        Exits(panel, links);
        return panel;
    }

    static void Exits(GameObject panel, GameLinks links)
    {
        Btn("Rematch", panel, links.Rematch);
        Btn("Home", panel, links.Home);
        Btn("Levels", panel, links.LevelSelection);
    }

    static HealthBar Bar(string name, bool isPlayer)
    {
        GameObject go = Obj(name);
        var bar = go.AddComponent<HealthBar>();
        bar.HpSlider = go.AddComponent<Slider>();
        // 1 is a full bar at the Slider's default 0 to 1 range, the same range as the HP share
        // HealthSystem reports.
        bar.HpSlider.value = 1;
        bar.isPlayer = isPlayer;
        bar.nameField = Label("Name", go);
        bar.HpValue = Label("HP", go);
        return bar;
    }

    // Two round markers, white until a round is won
    static List<GameObject> Rounds(GameObject holder)
    {
        var markers = new List<GameObject> { Obj("Round 1", holder), Obj("Round 2", holder) };
        markers.ForEach(m => m.AddComponent<RawImage>());
        return markers;
    }

    static Image[] Portraits(string side)
    {
        var portraits = new Image[3];
        for (int k = 0; k < 3; k++)
        {
            // The portraits sit at the scene root with no sprite; each one's "Dead" child starts
            // hidden.
            portraits[k] = Img(side + " Portrait " + (k + 1), null, null).GetComponent<Image>();
            Img("Dead", portraits[k].gameObject, "Dead").SetActive(false);
        }
        return portraits;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Unity's bool test on the parent means a null parent leaves the object at the root.
        if (parent)
            go.transform.parent = parent.transform;
        // The active state is set after parenting, so an active child under an inactive parent
        // still stays inactive in the hierarchy.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Img(string name, GameObject parent, string sprite)
    {
        GameObject go = Obj(name, parent);
        // A null name gives an Image with no sprite, so Show prints its colour.
        go.AddComponent<Image>().sprite = sprite == null ? null : new Sprite { name = sprite };
        return go;
    }

    static GameObject Btn(string name, GameObject parent, Action onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    // A screen that starts hidden, with a Close button unless it has its own way out
    static GameObject Panel(string name, GameObject parent = null, bool closable = true)
    {
        GameObject panel = Obj(name, parent, false);
        if (closable)
            Btn("Close", panel, () => panel.SetActive(false));
        return panel;
    }

    // Twelve placeholders: "Robot 0" to "Robot 11"
    static T[] Art<T>(string what) where T : UnityEngine.Object, new()
    {
        // The new() constraint lets each placeholder be built and named in place.
        var art = new T[12];
        for (int i = 0; i < 12; i++)
            art[i] = new T { name = what + " " + i };
        return art;
    }
}
