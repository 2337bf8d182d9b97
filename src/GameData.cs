/*
 * Static store for progress shared across scenes. Coins, level completion, chosen team members,
 * owned players and career win and loss counts persist in PlayerPrefs under fixed keys, while the
 * mode, review-popup, pvp and running flags live only in static fields for the session. Setters
 * that change progress also report to GameServicesManager, posting leaderboard scores and
 * unlocking achievements when counts reach set thresholds. SetTotalCoins also refreshes the
 * currency display when one exists. Getters return the stored value, or a default when the key is
 * missing.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

    #region Review Popup
    /// <summary>
    /// This flag is held only in memory, so a choice made through NeverShowPopup lasts until the
    /// app restarts.
    /// </summary>
    public static bool canShowReviewPopup = true;
    #endregion

    #region GameMode
    /// <summary>
    /// This is the mode used until another scene assigns one; EnemyController reads it in Awake.
    /// </summary>
    public static string currentGameMode = "3v3";
    #endregion

    #region Coins
    /// <summary>
    /// Overwrites the total rather than adding to it, so callers pass the old total plus the gain,
    /// as CalculateResults does.
    /// </summary>
    public static void SetTotalCoins(int mCoins)
    {
        PlayerPrefs.SetInt("TotalCoins", mCoins);
        if (GameCurrency.mInstance)
            GameCurrency.mInstance.UpdateCurrency();
    }

    public static int GetTotalCoins()
    {
        return PlayerPrefs.GetInt("TotalCoins", 0);
    }
    #endregion
    #region Levels

    public static void SetCurrentLevel(int tempLevel)
    {
        PlayerPrefs.SetInt("CurrentLevel", tempLevel);
    }


    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("CurrentLevel", 0);
    }
    //Level Completion Status
    public static void SetCurrentLevelStatus(int targetLevelStatus)
    {
        // The key is "CurrentLevelStatus_" plus the level number, so level 3 uses
        // "CurrentLevelStatus_3". Writing a level that is already set changes nothing stored, but
        // the thresholds are checked again on the count after the write.
        PlayerPrefs.SetInt("CurrentLevelStatus_" + targetLevelStatus, 1);
        if (GetTotalUnlockedLevels() == 2)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_FirstBlood, 100);
        else if (GetTotalUnlockedLevels() == 5)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_LeagueofChampions, 100);
        else if (GetTotalUnlockedLevels() == 10)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_TheEmperor, 100);
        else if (GetTotalUnlockedLevels() == 20)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_TransformMaster, 100);
        else if (GetTotalUnlockedLevels() == 40)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_SoloFinisher, 100);
        //Collect All Robots and Reach Round 60
        if (GetTotalUnlockedLevels() == 60 && GetUnlockedPlayersCount() == 12)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_FireDrago, 100);

    }

    public static int GetCurrentLevelStatus(int tempLevelStatus)
    {
        return PlayerPrefs.GetInt("CurrentLevelStatus_" + tempLevelStatus, 0);
    }

    /// <summary>
    /// Counts statuses equal to 1 for level numbers 0 through 19 only, so the result ranges from 0
    /// to 20.
    /// </summary>
    public static int GetTotalUnlockedLevels() {
        int totalUnlockedLevels = 0;
        for (int i = 0; i < 20; i++)
        {
            if (GetCurrentLevelStatus(i) == 1)
                totalUnlockedLevels++;
        }
        return totalUnlockedLevels;
    }
    #endregion

    #region Online
    public static int PvPEnemy;
    #endregion
    #region Players

    public static void SetCurrentPlayer1(int tempPlayer)
    {
        PlayerPrefs.SetInt("CurrentPlayer1", tempPlayer);
    }


    public static int GetCurrentPlayer1()
    {
        return PlayerPrefs.GetInt("CurrentPlayer1", 0);
    }

    public static void SetCurrentPlayer2(int tempPlayer)
    {
        PlayerPrefs.SetInt("CurrentPlayer2", tempPlayer);
    }


    public static int GetCurrentPlayer2()
    {
        // Slots 2 and 3 default to -1 rather than 0, so an unset slot can be told apart from
        // player index 0, which is slot 1's default.
        return PlayerPrefs.GetInt("CurrentPlayer2", -1);
    }

    public static void SetCurrentPlayer3(int tempPlayer)
    {
        PlayerPrefs.SetInt("CurrentPlayer3", tempPlayer);
    }


    public static int GetCurrentPlayer3()
    {
        return PlayerPrefs.GetInt("CurrentPlayer3", -1);
    }
    //Player PurchaseStatus
    public static void UnlockPlayer(int targetPlayerStatus)
    {
        // Posts the owned count to the leaderboard on every unlock and then checks the thresholds;
        // for example, the fifth unlock sends 5 and reports the five-player achievement.
        PlayerPrefs.SetInt("PlayerPurchaseStatus_" + targetPlayerStatus, 1);
        GameServicesManager.mInstance.OnAddScoreToLeaderBorad(GameServicesManager.mInstance.Leaderboard_RobotsOwned, GetUnlockedPlayersCount());
        //2 Robots Owned
        if(GetUnlockedPlayersCount() == 2)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_RisingStar, 100);
        //5 Robots Owned
        else if (GetUnlockedPlayersCount() == 5)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_BruteFighter, 100);
        //8 Robots Owned
        else if (GetUnlockedPlayersCount() == 8)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_SteelSamurai, 100);
        //12 Robots Owned
        else if (GetUnlockedPlayersCount() == 12)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_Rookie, 100);
        //Collect All Robots and Reach Round 60
        if (GetTotalUnlockedLevels() == 60 && GetUnlockedPlayersCount() == 12)
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_FireDrago, 100);
    }

    /// <summary>
    /// Returns 1 when this player's purchase key is set and 0 when it is missing.
    /// </summary>
    public static int isPlayerUnlocked(int tempPlayerStatus)
    {
        return PlayerPrefs.GetInt("PlayerPurchaseStatus_" + tempPlayerStatus, 0);
    }

    /// <summary>
    /// Checks indices 0 to 11, so the result ranges from 0 to 12, and 12 means every index is
    /// unlocked.
    /// </summary>
    public static int GetUnlockedPlayersCount()
    {
        int totalUnlockedPlayers = 0;
        //Iterate through Players
        for (int i = 0; i < 12; i++)
        {
            if (isPlayerUnlocked(i) == 1)
                totalUnlockedPlayers++;
        }
        return totalUnlockedPlayers;
    }

    #endregion


    #region Game
    
    public static bool GameRunning;
    #endregion

    #region Leaderboard
    public static int TotalCareerWins;
    public static int TotalCareerLosses;
    #endregion

    #region Player Career

    /// <summary>
    /// Adds one to the stored wins. It writes before posting so the leaderboard receives the new
    /// total, e.g. 7 stored becomes 8 and 8 is posted.
    /// </summary>
    public static void AddCareerWin()
    {
        PlayerPrefs.SetInt("CareerWins", GetCareerWins()+1);
        GameServicesManager.mInstance.OnAddScoreToLeaderBorad(GameServicesManager.mInstance.Leaderboard_CareerWins, GetCareerWins());
    }
    public static int GetCareerWins()
    {
        return PlayerPrefs.GetInt("CareerWins", 0);
    }
    /// <summary>
    /// Same as AddCareerWin: adds one loss, then posts the new total.
    /// </summary>
    public static void AddCareerLoss()
    {
        PlayerPrefs.SetInt("CareerLosses", GetCareerLosses()+1);
        GameServicesManager.mInstance.OnAddScoreToLeaderBorad(GameServicesManager.mInstance.Leaderboard_CareerLosses, GetCareerLosses());
    }
    public static int GetCareerLosses()
    {
        return PlayerPrefs.GetInt("CareerLosses", 0);
    }

    #endregion
}
