/*
 * Passes achievement progress and leaderboard scores on to Unity's Social API and opens its
 * built-in achievement and leaderboard screens. Awake stores the instance in a static field, so
 * callers reach it through mInstance once the scene's object has woken. The ID fields are
 * inspector strings passed on unchanged.
 */
using UnityEngine;

/// <summary>
/// Reports achievements and leaderboard scores through the Social API and opens their screens.
/// </summary>
public class GameServicesManager : MonoBehaviour
{
    public static GameServicesManager mInstance;

    [Header("Achievements")]
    public string Achievement_FirstBlood = "achievement_first_blood";
    public string Achievement_LeagueofChampions = "achievement_league_of_champions";
    public string Achievement_TheEmperor = "achievement_the_emperor";
    public string Achievement_TransformMaster = "achievement_transform_master";
    public string Achievement_SoloFinisher = "achievement_solo_finisher";
    public string Achievement_FireDrago = "achievement_fire_drago";
    public string Achievement_RisingStar = "achievement_rising_star";
    public string Achievement_BruteFighter = "achievement_brute_fighter";
    public string Achievement_SteelSamurai = "achievement_steel_samurai";
    public string Achievement_Rookie = "achievement_rookie";

    [Header("Leaderboards")]
    public string Leaderboard_RobotsOwned = "leaderboard_robots_owned";
    public string Leaderboard_CareerWins = "leaderboard_career_wins";
    public string Leaderboard_CareerLosses = "leaderboard_career_losses";

    void Awake()
    {
        mInstance = this;
    }

    public void OnReportProgressToAchievements(string achievementId, double progress)
    {
        // The callback ignores its success flag, so a failed report is dropped without a retry or
        // any notice.
        Social.ReportProgress(achievementId, progress, success => { });
    }

    public void OnAddScoreToLeaderBorad(string leaderboardId, long score)
    {
        // Social.ReportScore takes the score before the board ID, the reverse of this method's
        // parameter order.
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public void OnShowLeaderBoardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void OnShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }
}
