/*
 * Drives the example's scenes end to end. Each fact loads a scene through Host.Load or the
 * GameTest helpers Home and Battle. It then feeds text commands through Do (tap, drag, key, slide,
 * wait, quit) and checks labels, sprites and shown objects found by path, the static GameData
 * values, PlayerPrefs and the lines written to Output. Prefs a scene reads as it starts, such as
 * GameVolume or a level's status, are set before Home or Battle is called. Scripts are reached
 * between commands through their static mInstance fields, which a reload replaces.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;
using Xunit;

// One short test for each feature, through the example's scenes
public class FeatureTests : GameTest
{
    /// <summary>
    /// Scene 0 is loaded directly, and the waits add up: the status checks fall at 1 s and 6 s, and
    /// Home is reached by 16 s.
    /// </summary>
    [Fact]
    public void Splash_fills_the_bar_with_status_lines_then_opens_Home()
    {
        Host.Load(0);
        Do("wait 1");
        Slider bar = Host.Find<Slider>("Loading Bar");
        Assert.InRange(bar.value, 2, 14);
        Assert.Equal("Checking Network Connection", TextOf("Status"));
        // The label is the bar value rounded to a whole number with a percent sign, so a value of
        // 7.6 must read "8%".
        Assert.Equal(Mathf.RoundToInt(bar.value) + "%", TextOf("Percentage"));
        Do("wait 5");
        Assert.Equal("Loading Saved Game Data", TextOf("Status"));
        Do("wait 10");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void First_launch_counts_the_session_applies_the_volume_and_pays_the_welcome_bonus()
    {
        // Set before Home loads, so the scene starts from it and the listener must hold 0.25
        // rather than a default.
        PlayerPrefs.SetFloat("GameVolume", 0.25f);
        Home();
        // PlayerPrefs start empty in every test, so this load counts session 1, and that first
        // session shows the welcome bonus rather than the starter pack.
        Assert.Equal(1, PlayerPrefs.GetInt("SessionsCount"));
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.False(Shown("Starter Pack Popup"));
        // Claiming from zero coins leaves exactly 2000, and the popup closes.
        Do("tap Claim");
        Assert.Equal(2000, GameData.GetTotalCoins());
        Assert.False(Shown("Welcome Bonus Popup"));
    }

    [Fact]
    public void Team_modes_stay_locked_until_enough_robots_and_modes_can_be_chosen()
    {
        Home();
        // With only robot 0 owned, a team mode tap is refused and written to Output, and the
        // locked buttons keep the Greyscale material and a Lock child.
        Do("tap 2v2");
        Assert.Contains("refused: 2v2 is locked", Output);
        Assert.Equal("Greyscale", Host.Find<RawImage>("3v3").material.name);
        Assert.True(Shown("2v2/Lock"));

        // Two robots open 2v2 but not 3v3, which RuleTests sees open at three. Home is loaded
        // again so the menu is built with the new count.
        GameData.UnlockPlayer(1);
        Home();
        Assert.Null(Host.Find<RawImage>("2v2").material);
        Assert.False(Shown("2v2/Lock"));
        Assert.False(Host.Find<Button>("3v3").interactable);
        Do("tap 2v2");
        // The 1v1 and 2v2 buttons store their mode in currentGameMode and open their own level
        // list, which is closed before the next mode is tapped. PvP stores lower-case "pvp".
        Assert.Equal("2v2", GameData.currentGameMode);
        Assert.True(Shown("Levels 2v2"));
        Do("tap Levels 2v2/Close", "tap 1v1");
        Assert.Equal("1v1", GameData.currentGameMode);
        Do("tap Levels 1v1/Close", "tap PvP");
        Assert.Equal("pvp", GameData.currentGameMode);
    }

    [Fact]
    public void Every_coin_label_shows_each_change()
    {
        Home();
        // SetTotalCoins alone refreshes every coin label, with no command or reload in between.
        // The Claim then adds the 2000 bonus: 1234 + 2000 = 3234.
        GameData.SetTotalCoins(1234);
        Assert.All(GameCurrency.mInstance.CoinText, label => Assert.Equal("1234", label.text));
        Do("tap Claim");
        Assert.All(GameCurrency.mInstance.CoinText, label => Assert.Equal("3234", label.text));
    }

    [Fact]
    public void Robot_shop_wraps_sells_for_coins_and_offers_purchases_that_the_store_leaves_unpaid()
    {
        Home();
        // The shop opens on robot 0, owned from the start, so Buy is hidden.
        Assert.False(Shown("Buy"));
        // Browsing wraps both ways. Previous from robot 0 goes to robot 11, and two Nexts go 11 →
        // 0 → 1, where the price reads 1000.
        Do("tap Previous");
        Assert.True(Shown("Robot Shop/Robot 11"));
        Assert.Equal("11000", TextOf("Price"));
        Do("tap Next", "tap Next");
        Assert.Equal("1000", TextOf("Price"));
        // Exactly the price is held, so buying leaves 0 coins and robot 1 owned, and Buy hides
        // again.
        GameData.SetTotalCoins(1000);
        Do("tap Buy");
        Assert.Equal(1, GameData.isPlayerUnlocked(1));
        Assert.Equal(0, GameData.GetTotalCoins());
        Assert.False(Shown("Buy"));

        // Robot 2 is shown with no coins to pay for it. The store is reached, but answersPaid is
        // false from GameTest, so both purchases are logged unpaid and only robots 0 and 1 stay
        // owned.
        Do("tap Next", "tap Buy", "tap Unlock Robot");
        Assert.Contains("Store: purchase of unlock_all_robots not paid", Output);
        Assert.Contains("Store: purchase of unlock_robot_2 not paid", Output);
        Assert.Equal(2, GameData.GetUnlockedPlayersCount());
    }

    [Fact]
    public void Team_setup_drops_unlocked_robots_on_slots_removes_them_and_restores_the_roster()
    {
        // The starter pack flag opens the team modes. Robot 1 is unlocked after the load and can
        // still be dragged in Team Setup.
        Home(starterPack: true);
        GameData.UnlockPlayer(1);
        Do("tap 2v2", "tap Level 20", "tap Edit Team");
        // Roster entries are named by robot index. Robot 2 is not owned, so it is tinted gray with
        // a Locked child, and dropping it is refused, leaving slot 2 at -1.
        Assert.Equal(Color.gray, Host.Find<Image>("Team Setup/2").color);
        Assert.True(Shown("Team Setup/2/Locked"));
        Do("drag 2 Selected Player 2");
        Assert.Contains("refused: 2 is locked", Output);
        Assert.Equal(-1, GameData.GetCurrentPlayer2());

        // A dropped robot sets the slot's id, name and picture and leaves the roster. Removing
        // robot 0 from slot 1 sets that slot to -1, returns robot 0 to the roster and shows
        // Unknown.
        Do("drag 1 Selected Player 2");
        Assert.Equal(1, GameData.GetCurrentPlayer2());
        Assert.False(Shown("Team Setup/1"));
        Assert.Equal("Blaze", TextOf("2v2 Team/Name 2"));
        Assert.Equal("Robot 1", Host.Find<RawImage>("2v2 Team/Selected Player 2").texture.name);
        Do("tap Remove 1");
        Assert.Equal(-1, GameData.GetCurrentPlayer1());
        Assert.True(Shown("Team Setup/0"));
        Assert.Equal("Unknown", TextOf("2v2 Team/Name 1"));

        // Done carries the team to the fight screen: Unknown for the empty slot 1 and Robot 1 for
        // slot 2. EditTeamManager's portrait at index 1 stays active.
        Do("tap Done");
        Assert.Equal("Unknown", SpriteOf("Fight Screen/Player 1"));
        Assert.Equal("Robot 1", SpriteOf("Fight Screen/Player 2"));
        Assert.True(EditTeamManager.mInstance.PlayerPortraits[1].activeSelf);
    }

    [Fact]
    public void Level_list_locks_levels_chooses_an_unlocked_one_and_offers_a_locked_one()
    {
        // Only level 3 is marked open in PlayerPrefs. Level 0 is open with no key at all, while
        // level 1 is locked with its Lock child and the Greyscale material.
        PlayerPrefs.SetInt("CurrentLevelStatus_3", 1);
        Home();
        Do("tap 1v1");
        Assert.True(Host.Find<Button>("Levels 1v1/Level 0").interactable);
        Assert.False(Host.Find<Button>("Levels 1v1/Level 1").interactable);
        Assert.True(Shown("Levels 1v1/Level 1/Lock"));
        Assert.Equal("Greyscale", Host.Find<RawImage>("Levels 1v1/Level 1").material.name);

        // An open level becomes the current level and brings up the fight screen.
        Do("tap Levels 1v1/Level 3");
        Assert.Equal(3, GameData.GetCurrentLevel());
        Assert.True(Shown("Fight Screen"));
        // Tapping a lock asks the store for unlock_level_5. Unpaid, the current level stays 3 and
        // level 5's status stays 0.
        Do("tap Levels 1v1/Level 5/Lock");
        Assert.Contains("Store: purchase of unlock_level_5 not paid", Output);
        Assert.Equal(3, GameData.GetCurrentLevel());
        Assert.Equal(0, GameData.GetCurrentLevelStatus(5));
    }

    [Fact]
    public void Fight_screen_shows_both_teams_refuses_an_empty_team_and_loads_the_battle_after_an_ad()
    {
        // Level 22 lies in the 2v2 range, levels 20 to 39 as RuleTests derives them, and its
        // status key opens it in the list.
        PlayerPrefs.SetInt("CurrentLevelStatus_22", 1);
        Home(starterPack: true);
        Do("tap 2v2", "tap Level 22");
        // In 2v2 the third enemy slot is hidden. The default team has robot 0 in slot 1 and an
        // empty slot 2, shown as Unknown.
        Assert.Equal("Enemy 3", SpriteOf("Fight Screen/Enemy 1"));
        Assert.Equal("Enemy 2", SpriteOf("Fight Screen/Enemy 2"));
        Assert.False(Shown("Fight Screen/Enemy 3"));
        Assert.Equal("Robot 0", SpriteOf("Fight Screen/Player 1"));
        Assert.Equal("Unknown", SpriteOf("Fight Screen/Player 2"));

        // With slot 1 emptied too, Fight shows the Invalid Team Popup and never reaches the ad, so
        // no Ads line is written.
        Do("tap Edit Team", "tap Remove 1", "tap Done", "tap Fight");
        Assert.True(Shown("Invalid Team Popup"));
        Assert.DoesNotContain("Ads:", Output);

        // With robot 0 back, Fight shows Loading and logs the ad. Half a second later the Game
        // scene runs with Dark Onyx as the active enemy.
        Do("tap Invalid Team Popup/Close", "tap Edit Team", "drag 0 Selected Player 1", "tap Done", "tap Fight");
        Assert.True(Shown("Fight Screen/Loading"));
        Assert.Contains("Ads: a video ad would show", Output);
        Do("wait 0.5");
        Assert.Equal("Game", Scene);
        Assert.Equal("Dark Onyx", ActiveEnemy.GetComponent<EnemyAI>().EnemyName);
    }

    [Fact]
    public void PvP_searches_for_an_opponent_who_is_then_fought()
    {
        Home();
        Do("tap PvP");
        // While the search runs, the fight screen's Fight button stays hidden.
        Assert.Equal("Looking for opponents.", TextOf("Looking For Opponents"));
        Assert.False(Shown("Fight Screen/Fight"));
        // After 3.5 s the search is over. The opponent index is read back from GameData.PvPEnemy
        // rather than fixed, and the battle's enemy is named "Dark " plus that index's entry in
        // Scenes.RobotNames.
        Do("wait 3.5");
        Assert.False(Shown("Looking For Opponents"));
        Assert.Equal("Enemy " + GameData.PvPEnemy, SpriteOf("Fight Screen/Enemy 1"));
        Do("tap Fight", "wait 0.5");
        Assert.Equal("Dark " + Scenes.RobotNames[GameData.PvPEnemy], ActiveEnemy.GetComponent<EnemyAI>().EnemyName);
    }

    [Fact]
    public void Battle_sets_up_arena_reward_enemies_team_HUD_and_camera()
    {
        // Level 42 in 3v3 with robots 0, 1 and 2 plays in Fire Land, while level 20 further down
        // plays in Night City.
        Battle("3v3", 42, 0, 1, 2);
        Assert.True(Shown("Fire Land"));
        Assert.False(Shown("Night City"));
        // This 5200, and the 1300 for level 3 in the win test, both equal 1000 + 100 × level.
        Assert.Equal(5200, LevelManager.mInstance.mLevelReward);
        EnemyController enemies = EnemyController.mInstance;
        // Enemies spawn in the order Enemy 0, Enemy 2, Enemy 1, and the enemy portraits follow
        // that same order.
        Assert.Equal(new[] { "Enemy 0", "Enemy 2", "Enemy 1" },
            new[] { enemies.mCurrentEnemy1, enemies.mCurrentEnemy2, enemies.mCurrentEnemy3 }.Select(e => e.GetComponent<EnemyAI>().EnemyAvatar.name));
        Assert.Equal(new[] { "Enemy 0", "Enemy 2", "Enemy 1" }, new[] { 1, 2, 3 }.Select(k => SpriteOf("Enemy Portrait " + k)));
        Assert.Equal(new[] { "Robot 0", "Robot 1", "Robot 2" }, new[] { 1, 2, 3 }.Select(k => SpriteOf("Player Portrait " + k)));
        Assert.Equal(3, PlayerController.mInstance.ActivePlayers.Count);
        // Robot 0 is Titan and the first enemy is Dark Titan. The Player Rounds panel is hidden in
        // this 3v3 battle.
        Assert.Equal("Titan", TextOf("Player Health Bar/Name"));
        Assert.Equal("Dark Titan", TextOf("Enemy Health Bar/Name"));
        Assert.False(Shown("Player Rounds"));
        // The camera is read after 0.1 s of play, when it rests at (-3, 2, -10).
        Do("wait 0.1");
        Vector3 camera = CameraFollow.mInstance.transform.position;
        Assert.Equal((-3f, 2f, -10f), (camera.x, camera.y, camera.z));

        Battle("2v2", 20, 0, 1);
        Assert.True(Shown("Night City"));
        Assert.False(Shown("Fire Land"));
    }

    [Fact]
    public void Player_and_enemy_hit_each_other_and_bars_and_timer_follow()
    {
        Battle("1v1", 0);
        // One Space hit takes the enemy from 100 to 90. The bar shows 90 / 100 = 0.9, and the
        // label shows the whole number.
        Do("key Space");
        Assert.Equal(90, ActiveEnemy.GetComponent<HealthSystem>().CurrentHp);
        Assert.Equal(0.9f, Host.Find<Slider>("Enemy Health Bar").value);
        Assert.Equal("90", TextOf("Enemy Health Bar/HP"));
        // Within the next second the enemy hits back once for the same 10, and the timer reads
        // 00:01.
        Do("wait 1");
        Assert.Equal(90, ActivePlayer.GetComponent<HealthSystem>().CurrentHp);
        Assert.Equal(0.9f, Host.Find<Slider>("Player Health Bar").value);
        Assert.Equal("00:01", TextOf("Timer/Time"));
    }

    [Fact]
    public void Portraits_swap_fighters_with_a_cooldown_and_keys_4_to_6_swap_enemies()
    {
        Battle("3v3", 40, 0, 1, 2);
        EnemyController.mInstance.ActiveEnemies.ForEach(e => e.GetComponent<EnemyAI>().AttackRate = 1000);
        // Titan is set to 50 before the swap. The bar then reads Blaze's 100, so it follows the
        // active fighter.
        ActivePlayer.GetComponent<HealthSystem>().CurrentHp = 50;
        // A swap exchanges the two portraits' pictures and fades the tapped one. While that fade
        // lasts, taps on other portraits are refused.
        Do("tap Player Portrait 2");
        Assert.Equal("Blaze", ActivePlayer.GetComponent<PlayerMovement>().PlayerName);
        Assert.Equal("100", TextOf("Player Health Bar/HP"));
        Assert.Equal("Robot 1", SpriteOf("Player Portrait 1"));
        Assert.Equal("Robot 0", SpriteOf("Player Portrait 2"));
        Assert.True(Shown("Player Portrait 2/Fade"));
        Do("tap Player Portrait 3");
        Assert.Contains("refused: Player Portrait 3 is locked", Output);
        // By 10.5 s the cooldown is over, and portrait 3 takes taps again.
        Do("wait 10.5");
        Assert.False(Shown("Player Portrait 2/Fade"));
        Assert.True(Host.Find<Button>("Player Portrait 3").interactable);

        // Keys 4, 5 and 6 pick enemy slots 1, 2 and 3. After a hit on the first enemy, key 5
        // brings in Dark Blaze at a full 100, aimed at the active player, and key 4 returns Dark
        // Vortex.
        Do("key Space", "key 5");
        Assert.Equal(("Dark Blaze", "100"), (TextOf("Enemy Health Bar/Name"), TextOf("Enemy Health Bar/HP")));
        Assert.Equal(ActivePlayer, ActiveEnemy.GetComponent<EnemyAI>().target);
        Do("key 4");
        Assert.Equal("Dark Vortex", TextOf("Enemy Health Bar/Name"));

        // An empty slot's portrait stays locked, after the cooldown too, and an empty enemy slot's key does nothing
        Battle("3v3", 40, -1, 1, 2);
        EnemyController.mInstance.ActiveEnemies.ForEach(e => e.GetComponent<EnemyAI>().AttackRate = 1000);
        Assert.False(Host.Find<Button>("Player Portrait 2").interactable);
        Do("tap Player Portrait 3", "wait 10.5");
        Assert.False(Host.Find<Button>("Player Portrait 2").interactable);
        Battle("2v2", 20, 0, 1);
        GameObject enemy = ActiveEnemy;
        Do("key 6");
        Assert.Same(enemy, ActiveEnemy);
    }

    [Fact]
    public void One_on_one_marks_rounds_and_is_decided_after_two()
    {
        Battle("1v1", 0);
        // Ten hits of 10 empty the enemy's 100 and win round 1. The first marker turns green, and
        // the enemy comes back at 100 for round 2.
        Hit(10);
        Assert.Equal(Color.green, Host.Find<RawImage>("Player Rounds/Round 1").color);
        Assert.Equal(1, LevelManager.mInstance.TotalRounds);
        Assert.Equal(100, ActiveEnemy.GetComponent<HealthSystem>().CurrentHp);
        Hit(10);
        Assert.Equal(Color.green, Host.Find<RawImage>("Player Rounds/Round 2").color);
        // Two rounds won decide the match. The You Win screen follows 2.5 s later and counts one
        // career win.
        Do("wait 2.5");
        Assert.True(Shown("You Win GUI"));
        Assert.Equal(1, GameData.GetCareerWins());
    }

    [Fact]
    public void Team_match_marks_the_fallen_dead_brings_in_the_next_and_ends_when_none_is_left()
    {
        Battle("2v2", 20, 0, 1);
        // Team play has no rounds. Ten hits knock out the active enemy and mark portrait 2 Dead,
        // then Dark Titan comes in at full health, aimed at the active player.
        Hit(10);
        Assert.True(Shown("Enemy Portrait 2/Dead"));
        Assert.False(EnemyController.mInstance.isPortrait2Available);
        Assert.Equal("Dark Titan", ActiveEnemy.GetComponent<EnemyAI>().EnemyName);
        Assert.Equal(ActivePlayer, ActiveEnemy.GetComponent<EnemyAI>().target);
        Assert.Equal(("Dark Titan", "100", 1f), (TextOf("Enemy Health Bar/Name"), TextOf("Enemy Health Bar/HP"), Host.Find<Slider>("Enemy Health Bar").value));
        // The last enemy down stops the timer at once, before the 2.5 s wait for the win screen.
        Hit(10);
        Assert.True(Shown("Enemy Portrait 1/Dead"));
        Assert.False(TimerController.mInstance.canRunTimer);
        Do("wait 2.5");
        Assert.True(Shown("You Win GUI"));
    }

    [Fact]
    public void Win_pays_the_level_reward_time_and_perfect_bonus_and_unlocks_the_next_level()
    {
        // Battle loads Game directly, so no welcome bonus is paid and every coin comes from this
        // win.
        Battle("1v1", 3);
        EnemyController.mInstance.ActiveEnemies.ForEach(e => e.GetComponent<EnemyAI>().AttackRate = 1000);
        Hit(20);
        Do("wait 2.5");
        // The win pays 1300 + 500 + 500 = 2300 coins. The time bonus is 500 for this quick win,
        // against 100 at 45 s and 0 at 75 s in RuleTests.
        Assert.Equal("1300", TextOf("You Win GUI/Fight Reward"));
        Assert.Equal("500", TextOf("You Win GUI/Time Reward"));
        Assert.Equal("500", TextOf("You Win GUI/Perfect Reward"));
        Assert.Equal(TextOf("Timer/Time"), TextOf("You Win GUI/Time"));
        Assert.Equal(2300, GameData.GetTotalCoins());
        // Winning level 3 opens level 4.
        Assert.Equal(1, GameData.GetCurrentLevelStatus(4));
        Assert.Equal(1, GameData.GetCareerWins());
    }

    [Fact]
    public void Game_services_get_reports_and_show_their_screens()
    {
        Home();
        // Loading Home reports the robots owned, 1, to the leaderboard, and the two buttons open
        // the services' screens.
        Do("tap Leaderboards", "tap Achievements");
        Assert.Contains("Social: leaderboards screen shown", Output);
        Assert.Contains("Social: achievements screen shown", Output);
        Assert.Contains("Social: leaderboard leaderboard_robots_owned score 1", Output);
        // Robot 0 sits in slot 1 by default, so 1v1 level 0 is fought without team setup. Its win
        // reports career wins of 1 and full progress on achievement_first_blood.
        Do("tap 1v1", "tap Level 0", "tap Fight", "wait 0.5");
        Hit(20);
        Do("wait 2.5");
        Assert.Contains("Social: leaderboard leaderboard_career_wins score 1", Output);
        Assert.Contains("Social: achievement achievement_first_blood progress 100", Output);
    }

    [Fact]
    public void Pause_freezes_the_battle_and_rematch_and_home_load_their_scenes()
    {
        Battle("1v1", 0);
        LevelManager first = LevelManager.mInstance;
        // While paused, three seconds of waiting change nothing: timeScale is 0, health stays at
        // 100 and the timer at 00:00.
        Do("tap Pause", "wait 3");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(100, ActivePlayer.GetComponent<HealthSystem>().CurrentHp);
        Assert.Equal("00:00", TextOf("Timer/Time"));
        Do("tap Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Pause Menu"));

        // Rematch reloads Game with a new LevelManager and sets timeScale back to 1, although the
        // game was paused.
        Do("tap Pause", "tap Rematch", "wait 0.5");
        Assert.Equal("Game", Scene);
        Assert.NotSame(first, LevelManager.mInstance);
        Assert.Equal(1f, Time.timeScale);
        Do("tap Pause", "tap Home", "wait 0.5");
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void Results_offer_a_review_that_can_be_hidden_and_lead_back_to_the_level_list()
    {
        Battle("1v1", 0);
        Hit(20);
        // The popup from Rate Us can be switched off: after Never Show, the same button shows
        // nothing. GameTest restores the GameData flag before each test, so this choice doesn't
        // carry over.
        Do("wait 2.5", "tap Rate Us");
        Assert.True(Shown("Review Popup"));
        Do("tap Never Show", "tap Rate Us");
        Assert.False(Shown("Review Popup"));

        // Levels leads back to Home with the 1v1 list open. The 17 s wait is longer than the 16 s
        // the splash test needs to reach Home. Level 1, opened by the win, is interactable, and
        // the TargetGUI pref is left empty.
        Do("tap You Win GUI/Levels", "wait 17");
        Assert.Equal("Home", Scene);
        Assert.True(Shown("Levels 1v1"));
        Assert.True(Host.Find<Button>("Levels 1v1/Level 1").interactable);
        Assert.Equal("", PlayerPrefs.GetString("TargetGUI"));
    }

    [Fact]
    public void Settings_show_stats_save_the_volume_open_addresses_and_reset_progress()
    {
        // Career stats are read from PlayerPrefs as Home loads, and one robot is owned from the
        // start.
        PlayerPrefs.SetInt("CareerWins", 3);
        PlayerPrefs.SetInt("CareerLosses", 2);
        Home();
        Do("tap Settings");
        Assert.Equal("1", TextOf("Robots Unlocked"));
        Assert.Equal("3", TextOf("Career Wins"));
        Assert.Equal("2", TextOf("Career Losses"));
        // Moving the slider saves GameVolume and applies it to the listener at once.
        Do("slide Volume 0.4");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("GameVolume"));
        Assert.Equal(0.4f, AudioListener.volume);

        // Each link button opens its address, which shows up as an OpenURL line in Output.
        Do("tap Write Us", "tap Review", "tap More Games", "tap Facebook", "tap Privacy Policy");
        Assert.Contains("OpenURL: mailto:support@gamestudio.example?subject=", Output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.gamestudio.android.realrobotfighting", Output);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Game+Studio", Output);
        Assert.Contains("OpenURL: http://facebook.com/gamestudioexample", Output);
        Assert.Contains("OpenURL: http://gamestudio.example/privacypolicy.html", Output);

        // Reset sends the game to the Splash scene with progress cleared. SessionsCount reads 0
        // because Home is not loaded again.
        Do("tap Reset");
        Assert.Equal("Splash", Scene);
        Assert.Equal(0, GameData.GetCareerWins());
        Assert.Equal(0, PlayerPrefs.GetInt("SessionsCount"));
    }

    [Fact]
    public void Particle_effects_are_scaled_by_the_multiplier()
    {
        Battle("1v1", 0);
        // The multiplier's object holds two particle systems. Once the battle is loaded, each
        // reads size 2, speed 2 and lifetime 1.5 and is playing.
        ParticleSystem[] systems = Host.Find<ParticleSystemMultiplier>("Hit Effect").GetComponentsInChildren<ParticleSystem>();
        Assert.Equal(2, systems.Length);
        Assert.All(systems, s => Assert.Equal((2f, 2f, 1.5f, true), (s.startSize, s.startSpeed, s.startLifetime, s.isPlaying)));
    }

    [Fact]
    public void Quitting_schedules_a_notification_from_menu_and_battle()
    {
        Home();
        Do("tap Quit");
        Battle("1v1", 0);
        // Engine.quitting is static and shared by every test, so it is set back to false once the
        // quit is done.
        Do("quit");
        Engine.quitting = false;
        // There is one notification per quit, two in all. TrimEnd drops any carriage return or
        // spaces left on a line after splitting on '\n'.
        Assert.Equal(2, Output.Split('\n').Count(l => l.StartsWith("Notification: \"Simple notification\"") && l.TrimEnd().EndsWith("in 5 s")));
    }
}
