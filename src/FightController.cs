/*
 * Prepares the pre-battle screen by filling player and enemy portraits and 3D models for the mode
 * held in GameData.currentGameMode, then starts loading the Game scene when the fight button
 * passes a team check. OnEnable is the entry point: for 1v1, 2v2 and 3v3 it maps
 * GameData.GetCurrentLevel() to enemy indices in the CurrentLevelEnemy fields and passes them to
 * SetupEnemy. For pvp it runs a three-second searching coroutine that then picks a random enemy.
 * SetupPlayer runs last in every case, and OnFightButton later reads the portrait sprites it
 * assigned to tell empty slots from chosen robots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

#pragma warning disable 618

public class FightController : MonoBehaviour
{
    //Declaration of global variables
	public static FightController mInstance;

    //Container of the players 3D models
	public GameObject[] PlayerRenders;

    //Container of the enemy 3D models
	public GameObject[] EnemyRenders;

    //Container of the player portrait sprites
    public Sprite[] PlayerPortraitSprite;

    //Container of the enemy portrait sprites
    public Sprite[] EnemyPortraitSprite;

    //The player's first portrait game object
    public GameObject PlayerPortrait1;

    //The player's second portrait game object
    public GameObject PlayerPortrait2;

    //The player's third portrait game object
    public GameObject PlayerPortrait3;

    //The enemy first portrait game object
    public GameObject EnemyPortrait1;

    //The enemy second portrait game object
    public GameObject EnemyPortrait2;

    //The enemy third portrait game object
    public GameObject EnemyPortrait3;

    //Containers for enemies portraits
    private int CurrentLevelEnemy1;

    /// <summary>
    /// Second enemy index, set only by Setup2v2Battle and Setup3v3Battle. It is never reset, so in
    /// 1v1 and pvp SetupEnemy receives whatever value it last held, which is 0 until a 2v2 or 3v3
    /// level has been set up.
    /// </summary>
    private int CurrentLevelEnemy2;

    /// <summary>
    /// Third enemy index, set only by Setup3v3Battle and otherwise kept from earlier setups in the
    /// same way as CurrentLevelEnemy2.
    /// </summary>
    private int CurrentLevelEnemy3;

    //A reference to the Loading GUI
    public GameObject LoadingGUI;

    //A reference to the opponent ui text
    public Text OpponentText;

    //A gameObject that contains the looking for opponents ui text
    public Text LookingForOpponentsText;

    //A gameobject that represents the robot avatar during searching of eminies process
    public GameObject RobotAvatar;

    //A gameobject that represents the enemy avatar during searching of eminies process
    public GameObject EnemyAvatar;

    //The default player profile image
    public Sprite DefaultPlayerPortraitSprite;

    //A popup UI text that states that no pleyer is selected
    public GameObject InvalidTeamErrorPopup;

    //a flag to allow the pvp controller to invoke Fight Controller for searching of opponents
    public bool AllowSearchingPlayers;

    /// <summary>
    /// Hidden by OnEnable while a pvp search runs and shown again by SetupPvPBattle, so the team
    /// can't be edited or a fight started mid-search; FightButton below is handled the same way.
    /// </summary>
    public GameObject EditTeamButton;

    public GameObject FightButton;

    /// <summary>
    /// Publishes this component through the static mInstance so other scripts can reach it; a
    /// later-awakened instance overwrites the reference.
    /// </summary>
    private void Awake()
    {
        mInstance = this;
    }

    //Default function which is called when the object is enabled
    public void OnEnable()
    {
        // The mode is compared as a plain string; a value matching none of the branches below
        // skips portrait and enemy setup entirely, but SetupPlayer at the end still runs.
        var mSetGame = GameData.currentGameMode;

        if (mSetGame == "3v3")
        {
            PlayerPortrait1.SetActive(true);
            PlayerPortrait2.SetActive(true);
            PlayerPortrait3.SetActive(true);
            EnemyPortrait1.SetActive(true);
            EnemyPortrait2.SetActive(true);
            EnemyPortrait3.SetActive(true);

            // The level setup must run before SetupEnemy because it is what writes the
            // CurrentLevelEnemy fields that SetupEnemy reads.
            Setup3v3Battle();
            SetupEnemy(CurrentLevelEnemy1, CurrentLevelEnemy2, CurrentLevelEnemy3);

            RobotAvatar.SetActive(false);
            OpponentText.gameObject.SetActive(true);
            LookingForOpponentsText.gameObject.SetActive(false);
        }
        else if (mSetGame == "2v2")
        {
            PlayerPortrait1.SetActive(true);
            PlayerPortrait2.SetActive(true);
            PlayerPortrait3.SetActive(false);
            EnemyPortrait1.SetActive(true);
            EnemyPortrait2.SetActive(true);
            EnemyPortrait3.SetActive(false);

            Setup2v2Battle();
            SetupEnemy(CurrentLevelEnemy1, CurrentLevelEnemy2, CurrentLevelEnemy3);

            RobotAvatar.SetActive(false);
            OpponentText.gameObject.SetActive(true);
            LookingForOpponentsText.gameObject.SetActive(false);
        }
        else if (mSetGame == "1v1")
        {
            PlayerPortrait1.SetActive(true);
            PlayerPortrait2.SetActive(false);
            PlayerPortrait3.SetActive(false);
            EnemyPortrait1.SetActive(true);
            EnemyPortrait2.SetActive(false);
            EnemyPortrait3.SetActive(false);

            Setup1v1Battle();
            SetupEnemy(CurrentLevelEnemy1, CurrentLevelEnemy2, CurrentLevelEnemy3);

            RobotAvatar.SetActive(false);
            OpponentText.gameObject.SetActive(true);
            LookingForOpponentsText.gameObject.SetActive(false);
        }
        else if (mSetGame == "pvp" && AllowSearchingPlayers)
        {
            // This branch runs only when AllowSearchingPlayers was set beforehand; in pvp mode
            // without the flag, no portraits, avatars or enemies are touched here.
            EditTeamButton.SetActive(false);
            FightButton.SetActive(false);

            PlayerPortrait1.SetActive(true);
            PlayerPortrait2.SetActive(false);
            PlayerPortrait3.SetActive(false);
            EnemyPortrait1.SetActive(true);
            EnemyPortrait2.SetActive(false);
            EnemyPortrait3.SetActive(false);

            RobotAvatar.SetActive(true);
            OpponentText.gameObject.SetActive(false);
            LookingForOpponentsText.gameObject.SetActive(true);    
            EnemyAvatar.SetActive(false);
            // The coroutine ends in SetupPvPBattle after about three seconds; Unity stops
            // coroutines when their object is disabled, so closing the panel early leaves the
            // search unfinished and the buttons hidden.
            StartCoroutine(ProcessPvPBattle());
        }
        // Runs for every mode, including while a pvp search is still in progress.
        SetupPlayer();
    }

    //Shows a short searching animation to make it look like the pvp process is running
    private IEnumerator ProcessPvPBattle()
    {
        // Hides the enemy models so no opponent is visible during the fake search.
        for (var i = 0; i < PlayerRenders.Length; i++)
        {
            EnemyRenders[i].SetActive(false);
        }

        // Six text steps at 0.5 seconds each give a total wait of 3 seconds before the opponent
        // appears.
        LookingForOpponentsText.text = "Looking for opponents.";
        yield return new WaitForSeconds(0.5f);
        LookingForOpponentsText.text = "Looking for opponents..";
        yield return new WaitForSeconds(0.5f);
        LookingForOpponentsText.text = "Looking for opponents....";
        yield return new WaitForSeconds(0.5f);
        LookingForOpponentsText.text = "Looking for opponents...";
        yield return new WaitForSeconds(0.5f);
        LookingForOpponentsText.text = "Looking for opponents..";
        yield return new WaitForSeconds(0.5f);
        LookingForOpponentsText.text = "Looking for opponents.";
        yield return new WaitForSeconds(0.5f);
        SetupPvPBattle();
    }

    private void SetupPvPBattle()
    {
        // Restores the controls and avatar state that OnEnable changed when the search began.
        EditTeamButton.SetActive(true);
        FightButton.SetActive(true);

        EnemyAvatar.SetActive(true);
        OpponentText.gameObject.SetActive(true);
        LookingForOpponentsText.gameObject.SetActive(false);

        RobotAvatar.SetActive(false);

        // With integer arguments Random.Range excludes the maximum, so the enemy index is between
        // 0 and 10 inclusive.
        CurrentLevelEnemy1 = Random.Range(0, 11);
		// Only index1 decides which enemy model is shown; the other two indices just refresh the
		// hidden second and third portraits with their stored values.
		SetupEnemy(CurrentLevelEnemy1, CurrentLevelEnemy2, CurrentLevelEnemy3);
        // Stores the chosen enemy in GameData so it stays available after this screen is left.
        GameData.PvPEnemy = CurrentLevelEnemy1;
    }

    //Called to allow searching of opponents
    public void SetAllowSearchingPlayers(bool value)
    {
        // OnEnable reads this flag, so it has to be set before the panel is enabled for the pvp
        // search to start.
        AllowSearchingPlayers = value;
    }

    //Setup the current player to display his portrait image.
    private void SetupPlayer()
    {
        // A value of -1 marks an empty team slot, which gets the default portrait; OnFightButton
        // relies on that sprite to detect an empty slot.
        if (GameData.GetCurrentPlayer1() != -1)
        {
            PlayerPortrait1.GetComponent<Image>().sprite =
                PlayerPortraitSprite[GameData.GetCurrentPlayer1()];
        }
        else
        {
            PlayerPortrait1.GetComponent<Image>().sprite = DefaultPlayerPortraitSprite;
        }

        if (GameData.GetCurrentPlayer2() != -1)
        {
            PlayerPortrait2.GetComponent<Image>().sprite =
                PlayerPortraitSprite[GameData.GetCurrentPlayer2()];
        }
        else
        {
            PlayerPortrait2.GetComponent<Image>().sprite = DefaultPlayerPortraitSprite;
        }

        if (GameData.GetCurrentPlayer3() != -1)
        {
            PlayerPortrait3.GetComponent<Image>().sprite =
                PlayerPortraitSprite[GameData.GetCurrentPlayer3()];
        }
        else
        {
            PlayerPortrait3.GetComponent<Image>().sprite = DefaultPlayerPortraitSprite;
        }

        //We will disable all the player game objects
        for (var i = 0; i < PlayerRenders.Length; i++)
        {
            PlayerRenders[i].SetActive(false);
        }

        //And enable the current player game object and disable all the others
        if (GameData.GetCurrentPlayer1() != -1)
        {
            // Only one player model is shown. Slot 1 has priority; if it is empty, slot 2's model
            // is used in 2v2 or 3v3. Slot 3 is checked only when slot 2 is also empty and only in
            // 3v3. For example, 3v3 with slots -1, -1, 4 activates PlayerRenders[4].
            PlayerRenders[GameData.GetCurrentPlayer1()].SetActive(true);
        }
        else
        {
            // Because of the else-if, a filled slot 2 in 1v1 prevents slot 3 from being checked,
            // and then no model is shown at all.
            if (GameData.GetCurrentPlayer2() != -1)
            {
                if (GameData.currentGameMode == "2v2" || GameData.currentGameMode == "3v3")
                {
                    PlayerRenders[GameData.GetCurrentPlayer2()].SetActive(true);
                }
            }
            else if (GameData.GetCurrentPlayer3() != -1)
            {
                if (GameData.currentGameMode == "3v3")
                {
                    PlayerRenders[GameData.GetCurrentPlayer3()].SetActive(true);
                }
            }
        }
    }

    //Setup the current enemy to display his portrait image - including enemy robot
    public void SetupEnemy(int index1, int index2, int index3)
    {
        //It will be displayed at the target enemy index game object
        EnemyPortrait1.GetComponent<Image>().sprite = EnemyPortraitSprite[index1];
        // All three sprites are assigned even when the portraits are inactive, so index2 and
        // index3 must be valid EnemyPortraitSprite indices in every mode.
        EnemyPortrait2.GetComponent<Image>().sprite = EnemyPortraitSprite[index2];
        EnemyPortrait3.GetComponent<Image>().sprite = EnemyPortraitSprite[index3];

        //We will disable all the enemy game objects
        for (var i = 0; i < PlayerRenders.Length; i++)
        {
            // Every enemy model is switched off here, so exactly one, the first enemy's, is left
            // active by the next line.
            EnemyRenders[i].SetActive(false);
        }

        // Only the first enemy's 3D model is shown, whatever the mode.
        EnemyRenders[index1].SetActive(true);
    }

    //Gets called when we want to configure the 1v1 battle - it will give each player the correct enemy
    private void Setup1v1Battle()
    {
        // 1v1 levels are 0 to 19; any other level leaves CurrentLevelEnemy1 unchanged. Levels 0 to
        // 11 pair neighbouring enemies: an even level n gets enemy n+1 and an odd level gets n-1,
        // so level 4 gives 5 and level 5 gives 4.
        switch (GameData.GetCurrentLevel())
        {
            case 0:
                CurrentLevelEnemy1 = 1;
                break;
            case 1:
                CurrentLevelEnemy1 = 0;
                break;
            case 2:
                CurrentLevelEnemy1 = 3;
                break;
            case 3:
                CurrentLevelEnemy1 = 2;
                break;
            case 4:
                CurrentLevelEnemy1 = 5;
                break;
            case 5:
                CurrentLevelEnemy1 = 4;
                break;
            case 6:
                CurrentLevelEnemy1 = 7;
                break;
            case 7:
                CurrentLevelEnemy1 = 6;
                break;
            case 8:
                CurrentLevelEnemy1 = 9;
                break;
            case 9:
                CurrentLevelEnemy1 = 8;
                break;
            case 10:
                CurrentLevelEnemy1 = 11;
                break;
            case 11:
                CurrentLevelEnemy1 = 10;
                break;
            // Levels 12 to 19 reuse enemies from the first twelve in a separate, fixed order that
            // doesn't follow the pairing rule.
            case 12:
                CurrentLevelEnemy1 = 8;
                break;
            case 13:
                CurrentLevelEnemy1 = 6;
                break;
            case 14:
                CurrentLevelEnemy1 = 4;
                break;
            case 15:
                CurrentLevelEnemy1 = 2;
                break;
            case 16:
                CurrentLevelEnemy1 = 7;
                break;
            case 17:
                CurrentLevelEnemy1 = 9;
                break;
            case 18:
                CurrentLevelEnemy1 = 5;
                break;
            case 19:
                CurrentLevelEnemy1 = 3;
                break;
        }
    }

    //Gets called when we want to configure the 2v2 battle - it will give each player the correct enemies
    private void Setup2v2Battle()
    {
        // 2v2 levels are 20 to 39; any other level keeps the previous indices. For levels 20 to 31
        // the 1v1 pairing is shifted by 20. Level 20+2k gives enemies 2k+1 and 2k, and level 21+2k
        // gives the same pair swapped, so level 22 gives 3 and 2.
        switch (GameData.GetCurrentLevel())
        {
            case 20:
                CurrentLevelEnemy1 = 1;
                CurrentLevelEnemy2 = 0;
                break;
            case 21:
                CurrentLevelEnemy1 = 0;
                CurrentLevelEnemy2 = 1;
                break;
            case 22:
                CurrentLevelEnemy1 = 3;
                CurrentLevelEnemy2 = 2;
                break;
            case 23:
                CurrentLevelEnemy1 = 2;
                CurrentLevelEnemy2 = 3;
                break;
            case 24:
                CurrentLevelEnemy1 = 5;
                CurrentLevelEnemy2 = 4;
                break;
            case 25:
                CurrentLevelEnemy1 = 4;
                CurrentLevelEnemy2 = 5;
                break;
            case 26:
                CurrentLevelEnemy1 = 7;
                CurrentLevelEnemy2 = 6;
                break;
            case 27:
                CurrentLevelEnemy1 = 6;
                CurrentLevelEnemy2 = 7;
                break;
            case 28:
                CurrentLevelEnemy1 = 9;
                CurrentLevelEnemy2 = 8;
                break;
            case 29:
                CurrentLevelEnemy1 = 8;
                CurrentLevelEnemy2 = 9;
                break;
            case 30:
                CurrentLevelEnemy1 = 11;
                CurrentLevelEnemy2 = 10;
                break;
            case 31:
                CurrentLevelEnemy1 = 10;
                CurrentLevelEnemy2 = 11;
                break;
            case 32:
                CurrentLevelEnemy1 = 2;
                CurrentLevelEnemy2 = 0;
                break;
            case 33:
                CurrentLevelEnemy1 = 6;
                CurrentLevelEnemy2 = 4;
                break;
            case 34:
                CurrentLevelEnemy1 = 10;
                CurrentLevelEnemy2 = 8;
                break;
            case 35:
                CurrentLevelEnemy1 = 3;
                CurrentLevelEnemy2 = 1;
                break;
            case 36:
                CurrentLevelEnemy1 = 7;
                CurrentLevelEnemy2 = 5;
                break;
            case 37:
                CurrentLevelEnemy1 = 11;
                CurrentLevelEnemy2 = 9;
                break;
            case 38:
                CurrentLevelEnemy1 = 9;
                CurrentLevelEnemy2 = 7;
                break;
            case 39:
                CurrentLevelEnemy1 = 10;
                CurrentLevelEnemy2 = 8;
                break;
        }
    }

    //Gets called when we want to configure the 3v3 battle - it will give each player the correct enemies
    private void Setup3v3Battle()
    {
        // 3v3 levels are 40 to 59; any other level keeps the previous indices. Levels 40 to 51
        // come in groups of three that rotate one triple of enemies. For example, 40, 41 and 42
        // give 2,1,0 then 1,0,2 then 0,2,1, and 43 starts the next triple with 5,4,3.
        switch (GameData.GetCurrentLevel())
        {
            case 40:
                CurrentLevelEnemy1 = 2;
                CurrentLevelEnemy2 = 1;
                CurrentLevelEnemy3 = 0;
                break;
            case 41:
                CurrentLevelEnemy1 = 1;
                CurrentLevelEnemy2 = 0;
                CurrentLevelEnemy3 = 2;
                break;
            case 42:
                CurrentLevelEnemy1 = 0;
                CurrentLevelEnemy2 = 2;
                CurrentLevelEnemy3 = 1;
                break;
            case 43:
                CurrentLevelEnemy1 = 5;
                CurrentLevelEnemy2 = 4;
                CurrentLevelEnemy3 = 3;
                break;
            case 44:
                CurrentLevelEnemy1 = 4;
                CurrentLevelEnemy2 = 3;
                CurrentLevelEnemy3 = 5;
                break;
            case 45:
                CurrentLevelEnemy1 = 3;
                CurrentLevelEnemy2 = 5;
                CurrentLevelEnemy3 = 4;
                break;
            case 46:
                CurrentLevelEnemy1 = 8;
                CurrentLevelEnemy2 = 7;
                CurrentLevelEnemy3 = 6;
                break;
            case 47:
                CurrentLevelEnemy1 = 7;
                CurrentLevelEnemy2 = 6;
                CurrentLevelEnemy3 = 8;
                break;
            case 48:
                CurrentLevelEnemy1 = 6;
                CurrentLevelEnemy2 = 8;
                CurrentLevelEnemy3 = 7;
                break;
            case 49:
                CurrentLevelEnemy1 = 11;
                CurrentLevelEnemy2 = 10;
                CurrentLevelEnemy3 = 9;
                break;
            case 50:
                CurrentLevelEnemy1 = 10;
                CurrentLevelEnemy2 = 9;
                CurrentLevelEnemy3 = 11;
                break;
            case 51:
                CurrentLevelEnemy1 = 9;
                CurrentLevelEnemy2 = 11;
                CurrentLevelEnemy3 = 10;
                break;
            // From level 52 onwards the triples are fixed mixes that don't follow the rotation
            // pattern.
            case 52:
                CurrentLevelEnemy1 = 0;
                CurrentLevelEnemy2 = 2;
                CurrentLevelEnemy3 = 4;
                break;
            case 53:
                CurrentLevelEnemy1 = 6;
                CurrentLevelEnemy2 = 8;
                CurrentLevelEnemy3 = 10;
                break;
            case 54:
                CurrentLevelEnemy1 = 1;
                CurrentLevelEnemy2 = 3;
                CurrentLevelEnemy3 = 5;
                break;
            case 55:
                CurrentLevelEnemy1 = 7;
                CurrentLevelEnemy2 = 9;
                CurrentLevelEnemy3 = 11;
                break;
            case 56:
                CurrentLevelEnemy1 = 0;
                CurrentLevelEnemy2 = 6;
                CurrentLevelEnemy3 = 1;
                break;
            case 57:
                CurrentLevelEnemy1 = 2;
                CurrentLevelEnemy2 = 8;
                CurrentLevelEnemy3 = 3;
                break;
            case 58:
                CurrentLevelEnemy1 = 4;
                CurrentLevelEnemy2 = 10;
                CurrentLevelEnemy3 = 5;
                break;
            case 59:
                CurrentLevelEnemy1 = 11;
                CurrentLevelEnemy2 = 9;
                CurrentLevelEnemy3 = 7;
                break;
        }
    }

    //On battle button we want to start loading the game
    public void OnFightButton()
    {
        //The player didn't select any character
        var mSetGame = GameData.currentGameMode;

        if (mSetGame == "3v3")
        {
            // The team counts as empty only when all three shown slots still have the default
            // sprite, which SetupPlayer assigned; any single chosen robot lets a 3v3 fight start.
            if (PlayerPortrait1.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite &&
                PlayerPortrait2.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite &&
                PlayerPortrait3.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite)
            {
                InvalidTeamErrorPopup.SetActive(true);
                return;
            }
        }
        else if (mSetGame == "2v2")
        {
            // In 2v2 only the first two slots are checked, so a robot held only in slot 3 doesn't
            // count.
            if (PlayerPortrait1.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite &&
                PlayerPortrait2.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite)
            {
                InvalidTeamErrorPopup.SetActive(true);
                return;
            }
        }
        else if (mSetGame == "1v1" || mSetGame == "pvp")
        {
            // pvp uses the 1v1 rule and checks only the first slot.
            if (PlayerPortrait1.GetComponent<Image>().sprite == DefaultPlayerPortraitSprite)
            {
                InvalidTeamErrorPopup.SetActive(true);
                return;
            }
        }

        //Show the loading screen and an ad video, then start loading the game
        LoadingGUI.SetActive(true);
        // The ad is requested and scene loading starts right away, without waiting for the video
        // to finish.
        UnityAdsManager.mInstance.ShowVideo();
        StartCoroutine(LoadYourAsyncScene());
    }

    //Gets called when we want to load the game scene
    private IEnumerator LoadYourAsyncScene()
    {
        //We start loading the Game scene asynchronously
        var asyncLoad = SceneManager.LoadSceneAsync("Game");
        // Polls once per frame until loading completes; the Game scene is then activated by Unity
        // and this screen is unloaded.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
