using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine.Advertisements;
#pragma warning disable 618


//This is the GameMenu class which govern's the entire game menu as well as notifications.

public class GameMenu : MonoBehaviour
{
    //Declaration of global variables
    public static GameMenu mInstance;

    public GameObject WelcomeBonusPopup;
    public GameObject StarterPackPopup;
    public GameObject PremiumPackPopup;

    public GameObject BattleMode_2v2;
    public GameObject BattleMode_3v3;

    public Material Greyscale;

    // The 1v1, 2v2 and 3v3 level lists
    public GameObject[] LevelLists;


    //Called on lunch start.
    private void Awake()
    {
        mInstance = this;
        // This applies to the whole app, not only this menu: the screen never dims while the game
        // runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Owning more than two robots counts as owning the starter pack. That hides the starter
        // pack offer and unlocks 2v2/3v3 in OnEnable.
        if (GameData.GetUnlockedPlayersCount() > 2) //Check the amount of unlocked robots
            PlayerPrefs.SetString("starterpack", "true");

        // This counts every Awake, that is every load of the menu, not only app launches.
        int SessionsNumber = PlayerPrefs.GetInt("SessionsCount", 0);
        SessionsNumber++;
        PlayerPrefs.SetInt("SessionsCount", SessionsNumber);

        // At most one popup shows. The welcome bonus shows on the first count. The starter and
        // premium offers show only while GameData.GameRunning is still false.
        if (SessionsNumber == 1)
            WelcomeBonusPopup.SetActive(true);
        else if (GameData.GameRunning == false && PlayerPrefs.GetString("starterpack", "false") != "true")
            StarterPackPopup.SetActive(true);
        else if (PlayerPrefs.GetString("premiumpack", "false") == "false" && GameData.GameRunning == false)
            PremiumPackPopup.SetActive(true);

        // Set after the checks above, so the offer popups do not show again while this stays true.
        GameData.GameRunning = true;

        // Uses the same key and 1.0 default as SettingsController, so a volume saved there applies
        // on launch.
        AudioListener.volume = PlayerPrefs.GetFloat("GameVolume", 1.0f);

        // GameLinks.LevelSelection asks for the current mode's level list
        if (PlayerPrefs.GetString("TargetGUI", "") == "Levels")
        {
            PlayerPrefs.SetString("TargetGUI", "");
            int list = Array.IndexOf(new[] { "1v1", "2v2", "3v3" }, GameData.currentGameMode);
            if (list != -1)
                LevelLists[list].SetActive(true);
        }
    }

    public void OnEnable()
    {
        // The starter pack flag unlocks both team modes regardless of how many robots are
        // unlocked.
        if (GameData.GetUnlockedPlayersCount() >= 2 || PlayerPrefs.GetString("starterpack", "false") == "true") //Check if 2 robots unlocked
        {
            BattleMode_2v2.GetComponent<RawImage>().material = null; //No greyscale
            BattleMode_2v2.GetComponent<Button>().interactable = true; //The 2v2 option will be interactable
            BattleMode_2v2.transform.Find("Lock").gameObject.SetActive(false); //No lock
        }
        else
        {
            BattleMode_2v2.GetComponent<RawImage>().material = Greyscale; //Greyscale
            BattleMode_2v2.GetComponent<Button>().interactable = false; //The 2v2 option will be not interactable
            BattleMode_2v2.transform.Find("Lock").gameObject.SetActive(true); //Add lock
        }


        if (GameData.GetUnlockedPlayersCount() >= 3 || PlayerPrefs.GetString("starterpack", "false") == "true")
        { 
            BattleMode_3v3.GetComponent<RawImage>().material = null; //No greyscale 
            BattleMode_3v3.GetComponent<Button>().interactable = true; //The 3v3 option will be interactable
            BattleMode_3v3.transform.Find("Lock").gameObject.SetActive(false); //No lock
        }
        else
        {
            BattleMode_3v3.GetComponent<RawImage>().material = Greyscale; //Greyscale
            BattleMode_3v3.GetComponent<Button>().interactable = false; //The 3v3 option will be not interactable
            BattleMode_3v3.transform.Find("Lock").gameObject.SetActive(true); //Add lock
        }
    }

    //When we receive our first welcome bonus
    public void WelcomeBonus()
    {
        // Adds 2000 coins on every call. Nothing here limits it to one use.
        GameData.SetTotalCoins(GameData.GetTotalCoins() + 2000);
    }

    //Function called by the quit button - Shuts down the application 
    public void OnQuit()
    {
        Application.Quit();
    }

    //When we want to show the leaderboards screen
    public void OnLeaderboardsShow()
    {
        GameServicesManager.mInstance.OnShowLeaderBoardsUI();
    }

    //When we want to show the achievement screen
    public void OnAchievementsShow()
    {
        GameServicesManager.mInstance.OnShowAchievementsUI();
    }

    //When choosing the 1v1 battle mode
    public void On1v1BattleMode()
    {
        GameData.currentGameMode = "1v1";
    }

    //When choosing the 2v2 battle mode
    public void On2v2BattleMode()
    {
        GameData.currentGameMode = "2v2";
    }

    //When choosing the 3v3 battle mode
    public void On3v3BattleMode()
    {
        GameData.currentGameMode = "3v3";
    }

    public void OnPvPBattleMode()
    {
        GameData.currentGameMode = "pvp";
    }

    //Gets called when the game gets closed
    private void OnApplicationQuit()
    {
        // Schedules a notification 5 seconds after the app quits.
        NotificationManager.Send(TimeSpan.FromSeconds(5), "Simple notification", "Customize icon and color",
                                 new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
    }
}
