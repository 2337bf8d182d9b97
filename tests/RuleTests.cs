/*
 * Checks the rules under the features by setting GameData, PlayerPrefs or the store's answer
 * directly, then loading Home or a battle through the GameTest helpers. Some cases loop or take
 * InlineData rows, so one rule is checked across modes, levels, slots or times. The line-up check
 * compares, for all 60 levels, the enemies the fight screen shows with those the battle spawns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The rules the features rest on
public class RuleTests : GameTest
{
    [Fact]
    public void Launch_shows_one_popup_by_session_robots_owned_and_game_running()
    {
        // GameData.GameRunning is cleared between loads, so each Home counts as a new launch. The
        // second launch shows the starter pack instead of the welcome bonus.
        Home();
        Assert.True(Shown("Welcome Bonus Popup"));
        GameData.GameRunning = false;
        Home();
        Assert.True(Shown("Starter Pack Popup"));
        Assert.False(Shown("Welcome Bonus Popup"));

        // More than two robots count as the starter pack
        GameData.UnlockPlayer(1);
        // With robots 0, 1 and 2 owned, the premium pack is offered and 3v3 opens. On the next
        // load GameRunning is still set, so no popup shows.
        GameData.UnlockPlayer(2);
        GameData.GameRunning = false;
        Home();
        Assert.True(Shown("Premium Pack Popup"));
        Assert.False(Shown("Starter Pack Popup"));
        Assert.True(Host.Find<Button>("3v3").interactable);

        Home();
        Assert.False(Shown("Premium Pack Popup"));
    }

    [Theory]
    [InlineData(45f, "100")]
    [InlineData(75f, "0")]
    public void Time_bonus_follows_the_battle_time(float seconds, string bonus)
    {
        Battle("1v1", 0);
        Hit(20);
        // mRawSeconds is overwritten after the deciding hit and before the 2.5 s wait for the
        // results, so the bonus comes from this time.
        TimerController.mInstance.mRawSeconds = seconds;
        Do("wait 2.5");
        Assert.Equal(bonus, TextOf("You Win GUI/Time Reward"));
    }

    [Fact]
    public void Loss_counts_a_career_loss_and_pays_nothing()
    {
        Battle("1v1", 3);
        // Level 3's enemy is left to win. After 23 s the loss screen shows zero rewards, and level
        // 4 stays locked.
        Do("wait 23");
        Assert.True(Shown("You Lose GUI"));
        Assert.False(Shown("You Win GUI"));
        Assert.Equal(new[] { "0", "0", "0" }, new[] { "Fight Reward", "Time Reward", "Perfect Reward" }.Select(t => TextOf("You Lose GUI/" + t)));
        Assert.Equal(0, GameData.GetTotalCoins());
        Assert.Equal(1, GameData.GetCareerLosses());
        Assert.Equal(0, GameData.GetCurrentLevelStatus(4));
    }

    [Fact]
    public void A_tied_match_after_two_rounds_plays_a_third()
    {
        Battle("1v1", 0);
        // Round 1 is won with ten hits, and over the next 10.5 s the enemy takes round 2. At 1-1
        // with the player alive, a third round is played and won.
        Hit(10);
        Do("wait 10.5");
        Assert.Equal(2, LevelManager.mInstance.TotalRounds);
        Assert.Equal((1, 1), (PlayerController.mInstance.RoundPoints, EnemyController.mInstance.RoundPoints));
        Assert.False(ActivePlayer.GetComponent<PlayerMovement>().isDead);
        Hit(10);
        Do("wait 2.5");
        Assert.True(Shown("You Win GUI"));
    }

    [Fact]
    public void Battle_spawns_the_line_up_the_fight_screen_shows()
    {
        string[] modes = { "1v1", "2v2", "3v3" };
        for (int level = 0; level < 60; level++)
        {
            // Team size comes from integer division: levels 0-19 give 1, 20-39 give 2 and 40-59
            // give 3. For level 42, 42 / 20 + 1 = 3, so 3v3.
            int size = level / 20 + 1;
            PlayerPrefs.SetInt("CurrentLevelStatus_" + level, 1);
            Home(starterPack: true);
            Do("tap " + modes[size - 1], "tap Level " + level);
            string[] shown = Enumerable.Range(1, size).Select(k => SpriteOf("Fight Screen/Enemy " + k)).ToArray();
            Battle(modes[size - 1], level);
            EnemyController enemies = EnemyController.mInstance;
            // Take(size) compares only the slots the mode uses, in slot order.
            string[] spawned = new[] { enemies.mCurrentEnemy1, enemies.mCurrentEnemy2, enemies.mCurrentEnemy3 }
                .Take(size).Select(e => e.GetComponent<EnemyAI>().EnemyAvatar.name).ToArray();
            Assert.Equal(shown, spawned);
        }
    }

    [Theory]
    [InlineData("3v3", 40, -1, -1, 2, true)]
    [InlineData("2v2", 20, -1, -1, 2, false)]
    [InlineData("1v1", 0, -1, 1, -1, false)]
    public void Fight_needs_a_robot_in_a_slot_that_the_mode_uses(string mode, int level, int player1, int player2, int player3, bool fights)
    {
        // The team is set before Home. Only slots the mode uses count: slot 3 alone is enough in
        // 3v3, but 2v2 with only slot 3 and 1v1 with only slot 2 both show the Invalid Team Popup.
        GameData.SetCurrentPlayer1(player1);
        GameData.SetCurrentPlayer2(player2);
        GameData.SetCurrentPlayer3(player3);
        Home(starterPack: true);
        Do("tap " + mode, "tap Level " + level, "tap Fight");
        Assert.Equal(!fights, Shown("Invalid Team Popup"));
        Assert.Equal(fights, Shown("Fight Screen/Loading"));
    }

    [Fact]
    public void Achievements_are_reported_at_their_thresholds()
    {
        Home();
        for (int level = 0; level < 5; level++)
            GameData.SetCurrentLevelStatus(level);
        // Levels past 19 are not counted, so the count stays 5
        GameData.SetCurrentLevelStatus(25);
        for (int robot = 1; robot < 5; robot++)
            GameData.UnlockPlayer(robot);
        // The achievement id is the third space-separated word of each line, after "Social:" and
        // "achievement", and the expected array checks the order of the reports.
        string[] reported = Output.Split('\n').Where(l => l.StartsWith("Social: achievement")).Select(l => l.Split(' ')[2]).ToArray();
        Assert.Equal(new[] { "achievement_first_blood", "achievement_league_of_champions", "achievement_league_of_champions",
            "achievement_rising_star", "achievement_brute_fighter" }, reported);
    }

    [Fact]
    public void A_robot_dropped_on_a_taken_slot_sends_the_old_one_back_to_the_roster()
    {
        Home(starterPack: true);
        GameData.UnlockPlayer(1);
        GameData.UnlockPlayer(2);
        // Dropping robot 2 on slot 2, which holds robot 1, sends robot 1 back to the roster and
        // takes robot 2 out of it.
        Do("tap 3v3", "tap Level 40", "tap Edit Team", "drag 1 Selected Player 2", "drag 2 Selected Player 2");
        Assert.True(Shown("Team Setup/1"));
        Assert.False(Shown("Team Setup/2"));
        Assert.Equal(2, GameData.GetCurrentPlayer2());
    }

    [Fact]
    public void Each_level_list_reads_its_own_mode_and_a_paid_level_is_unlocked_and_chosen()
    {
        // Level 1's key belongs to the 1v1 list. The 2v2 list opens its first level, 20, and keeps
        // 21 locked.
        PlayerPrefs.SetInt("CurrentLevelStatus_1", 1);
        Home(starterPack: true);
        Do("tap 2v2");
        Assert.True(Host.Find<Button>("Levels 2v2/Level 20").interactable);
        Assert.False(Host.Find<Button>("Levels 2v2/Level 21").interactable);

        // With the store answering paid, the lock tap opens level 25, chooses it and rebuilds the
        // button without its lock.
        UnityPurchasing.answersPaid = true;
        Do("tap Levels 2v2/Level 25/Lock");
        Assert.Equal(1, GameData.GetCurrentLevelStatus(25));
        Assert.Equal(25, GameData.GetCurrentLevel());
        Assert.True(Host.Find<Button>("Levels 2v2/Level 25").interactable);
        Assert.False(Shown("Levels 2v2/Level 25/Lock"));
    }

    [Fact]
    public void Paid_store_purchases_unlock_one_robot_or_all()
    {
        // Set before Home, so every purchase is paid. Next shows robot 1, and Unlock Robot makes
        // it owned and hides Buy. Unlock All brings the count to 12, robots 0 to 11, and hides its
        // own button.
        UnityPurchasing.answersPaid = true;
        Home();
        Do("tap Next", "tap Unlock Robot");
        Assert.Equal(1, GameData.isPlayerUnlocked(1));
        Assert.Equal(2, GameData.GetUnlockedPlayersCount());
        Assert.False(Shown("Buy"));
        Do("tap Unlock All");
        Assert.Equal(12, GameData.GetUnlockedPlayersCount());
        Assert.False(Shown("Unlock All"));
    }

    [Fact]
    public void A_fallen_player_is_replaced_by_the_next_standing_robot_past_an_empty_slot_until_none_is_left()
    {
        // Slot 2 is empty, so when Titan in slot 1 falls, Vortex from slot 3 comes in and the
        // enemy turns on it.
        Battle("3v3", 40, 0, -1, 2);
        Do("wait 10.2");
        Assert.Equal("Vortex", ActivePlayer.GetComponent<PlayerMovement>().PlayerName);
        Assert.True(Shown("Player Portrait 3/Dead"));
        Assert.False(PlayerController.mInstance.isPortrait3Available);
        Assert.Equal(ActivePlayer, ActiveEnemy.GetComponent<EnemyAI>().target);
        Do("wait 10.2");
        Assert.True(Shown("Player Portrait 1/Dead"));
        Do("wait 2.5");
        Assert.True(Shown("You Lose GUI"));
    }

    [Fact]
    public void Timer_shows_minutes_and_seconds_without_a_cap()
    {
        Battle("1v1", 0);
        // Seconds are truncated: 125.7 s is 2 min 5.7 s and reads 02:05. Minutes don't wrap at 60,
        // so 3725 s reads 62:05.
        TimerController.mInstance.SetTimer(125.7f);
        Assert.Equal("02:05", TextOf("Timer/Time"));
        TimerController.mInstance.SetTimer(3725f);
        Assert.Equal("62:05", TextOf("Timer/Time"));
    }
}
