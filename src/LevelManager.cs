/*
 * Sets up a fight from values stored in GameData and runs its round flow. Awake copies the game
 * mode, and Start computes the level reward, enables the round timer and picks enemies for the
 * current level through one of four setup methods chosen by mode. PrecheckNextRound counts each
 * round and, from the second one on, ends the match once one side has more round points. When it
 * returns true, NextRound restores both fighters and their health bars for another round.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Copied from GameData in Awake; Start compares it against exact, case-sensitive strings, so
    /// any other value sets up no enemy.
    /// </summary>
    public string currentGameMode;

    /// <summary>
    /// Set in Awake to the latest instance to wake, so a second LevelManager in the scene would
    /// replace it.
    /// </summary>
    public static LevelManager mInstance;

    /// <summary>
    /// Derived in Start from the current level: level 5 gives 5 * 100 + 1000 = 1500.
    /// </summary>
    public int mLevelReward;

    /// <summary>
    /// Counts finished rounds in this match; only PrecheckNextRound increments it, and nothing here
    /// resets it.
    /// </summary>
    public int TotalRounds;

    // The result panels that ReStartLevel opens
    public GameObject WinGUI, LoseGUI;

    void Awake()
    {
        mInstance = this;
        // Stops the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        currentGameMode = GameData.currentGameMode;
    }

    void Start()
    {
        mLevelReward = (GameData.GetCurrentLevel() * 100) + 1000;
        // Start reads other managers' mInstance fields, which relies on those being assigned in
        // their Awake, since Unity runs Awake for scene objects before any Start.
        TimerController.mInstance.canRunTimer = true;

        // Each mode has its own band of levels: 1v1 handles 0 to 19, 2v2 handles 20 to 39 and 3v3
        // handles 40 to 59. A level outside the band of the current mode matches no case, and no
        // enemy is initialised.
        if (currentGameMode == "3v3")
        {
            Setup3v3Battle();
        }

        else if (currentGameMode == "2v2")
        {
            Setup2v2Battle();
        }

        else if (currentGameMode == "1v1")
        {
            Setup1v1Battle();
        }

        else if (currentGameMode == "pvp")
        {
            SetuppvpBattle();
        }
    }

    void SetuppvpBattle()
    {
        // PvP ignores the level and uses the enemy index that GameData holds.
        EnemyController.mInstance.InitEnemy(GameData.PvPEnemy);
    }

    void Setup1v1Battle()
    {
        // Maps each level to one enemy index; for example, level 0 uses enemy 1 and level 12 uses
        // enemy 8.
        switch (GameData.GetCurrentLevel())
        {
            case 0:
                EnemyController.mInstance.InitEnemy(1);
                break;
            case 1:
                EnemyController.mInstance.InitEnemy(0);
                break;
            case 2:
                EnemyController.mInstance.InitEnemy(3);
                break;
            case 3:
                EnemyController.mInstance.InitEnemy(2);
                break;
            case 4:
                EnemyController.mInstance.InitEnemy(5);
                break;
            case 5:
                EnemyController.mInstance.InitEnemy(4);
                break;
            case 6:
                EnemyController.mInstance.InitEnemy(7);
                break;
            case 7:
                EnemyController.mInstance.InitEnemy(6);
                break;
            case 8:
                EnemyController.mInstance.InitEnemy(9);
                break;
            case 9:
                EnemyController.mInstance.InitEnemy(8);
                break;
            case 10:
                EnemyController.mInstance.InitEnemy(11);
                break;
            case 11:
                EnemyController.mInstance.InitEnemy(10);
                break;
            case 12:
                EnemyController.mInstance.InitEnemy(8);
                break;
            case 13:
                EnemyController.mInstance.InitEnemy(6);
                break;
            case 14:
                EnemyController.mInstance.InitEnemy(4);
                break;
            case 15:
                EnemyController.mInstance.InitEnemy(2);
                break;
            case 16:
                EnemyController.mInstance.InitEnemy(7);
                break;
            case 17:
                EnemyController.mInstance.InitEnemy(9);
                break;
            case 18:
                EnemyController.mInstance.InitEnemy(5);
                break;
            case 19:
                EnemyController.mInstance.InitEnemy(3);
                break;
        }
    }

    void Setup2v2Battle()
    {
        // Passes two enemy indices per level; level 20 uses 1 and 0, and level 21 uses the same
        // pair in reverse order.
        switch (GameData.GetCurrentLevel())
        {
            case 20:
                EnemyController.mInstance.InitEnemy(1, 0);
                break;
            case 21:
                EnemyController.mInstance.InitEnemy(0, 1);
                break;
            case 22:
                EnemyController.mInstance.InitEnemy(3, 2);
                break;
            case 23:
                EnemyController.mInstance.InitEnemy(2, 3);
                break;
            case 24:
                EnemyController.mInstance.InitEnemy(5, 4);
                break;
            case 25:
                EnemyController.mInstance.InitEnemy(4, 5);
                break;
            case 26:
                EnemyController.mInstance.InitEnemy(7, 6);
                break;
            case 27:
                EnemyController.mInstance.InitEnemy(6, 7);
                break;
            case 28:
                EnemyController.mInstance.InitEnemy(9, 8);
                break;
            case 29:
                EnemyController.mInstance.InitEnemy(8, 9);
                break;
            case 30:
                EnemyController.mInstance.InitEnemy(11, 10);
                break;
            case 31:
                EnemyController.mInstance.InitEnemy(10, 11);
                break;
            case 32:
                EnemyController.mInstance.InitEnemy(2, 0);
                break;
            case 33:
                EnemyController.mInstance.InitEnemy(6, 4);
                break;
            case 34:
                EnemyController.mInstance.InitEnemy(10, 8);
                break;
            case 35:
                EnemyController.mInstance.InitEnemy(3, 1);
                break;
            case 36:
                EnemyController.mInstance.InitEnemy(7, 5);
                break;
            case 37:
                EnemyController.mInstance.InitEnemy(11, 9);
                break;
            case 38:
                EnemyController.mInstance.InitEnemy(9, 7);
                break;
            case 39:
                EnemyController.mInstance.InitEnemy(10, 8);
                break;
        }
    }

    void Setup3v3Battle()
    {
        // Passes three indices per level, each from 0 to 11, in the order given; level 40 uses 2,
        // 1 and 0.
        switch (GameData.GetCurrentLevel())
        {
            case 40:
                EnemyController.mInstance.InitEnemy(2, 1, 0);
                break;
            case 41:
                EnemyController.mInstance.InitEnemy(1, 0, 2);
                break;
            case 42:
                EnemyController.mInstance.InitEnemy(0, 2, 1);
                break;
            case 43:
                EnemyController.mInstance.InitEnemy(5, 4, 3);
                break;
            case 44:
                EnemyController.mInstance.InitEnemy(4, 3, 5);
                break;
            case 45:
                EnemyController.mInstance.InitEnemy(3, 5, 4);
                break;
            case 46:
                EnemyController.mInstance.InitEnemy(8, 7, 6);
                break;
            case 47:
                EnemyController.mInstance.InitEnemy(7, 6, 8);
                break;
            case 48:
                EnemyController.mInstance.InitEnemy(6, 8, 7);
                break;
            case 49:
                EnemyController.mInstance.InitEnemy(11, 10, 9);
                break;
            case 50:
                EnemyController.mInstance.InitEnemy(10, 9, 11);
                break;
            case 51:
                EnemyController.mInstance.InitEnemy(9, 11, 10);
                break;
            case 52:
                EnemyController.mInstance.InitEnemy(0, 2, 4);
                break;
            case 53:
                EnemyController.mInstance.InitEnemy(6, 8, 10);
                break;
            case 54:
                EnemyController.mInstance.InitEnemy(1, 3, 5);
                break;
            case 55:
                EnemyController.mInstance.InitEnemy(7, 9, 11);
                break;
            case 56:
                EnemyController.mInstance.InitEnemy(0, 6, 1);
                break;
            case 57:
                EnemyController.mInstance.InitEnemy(2, 8, 3);
                break;
            case 58:
                EnemyController.mInstance.InitEnemy(4, 10, 5);
                break;
            case 59:
                EnemyController.mInstance.InitEnemy(11, 9, 7);
                break;
        }
    }

    /// <summary>
    /// Counts a finished round. Returns false when the match is decided and a restart coroutine has
    /// started, and true when another round should follow.
    /// </summary>
    public bool PrecheckNextRound()
    {
        TotalRounds++;

        // Before two rounds have been counted, nobody can win yet. From then on, a tie in
        // RoundPoints also returns true, so a 1 to 1 score after round two leads to round three
        // and the check repeats.
        if(mInstance.TotalRounds >= 2)
        {
            if (PlayerController.mInstance.RoundPoints > EnemyController.mInstance.RoundPoints)
            {
                //We won the match
                TimerController.mInstance.canRunTimer = false;
                // On a player win, the coroutine is started on the active enemy's EnemyAI
                // component, so Unity ties its run to that component.
                EnemyController.mInstance.mActiveEnemy.GetComponent<EnemyAI>().StartCoroutine(EnemyController.mInstance.mActiveEnemy.GetComponent<EnemyAI>().ReStartLevel());
                return false;
            }
            else if(PlayerController.mInstance.RoundPoints < EnemyController.mInstance.RoundPoints)
            {
                TimerController.mInstance.canRunTimer = false;
                // On a loss, the same restart is started from the player's PlayerCombat instead.
                PlayerController.mInstance.mActivePlayer.GetComponent<PlayerCombat>().StartCoroutine(PlayerController.mInstance.mActivePlayer.GetComponent<PlayerCombat>().ReStartLevel());
                return false;
                //Enemy won the match
            }
        }
        return true;
    }

    /// <summary>
    /// Restores both fighters for a new round. Each side is reactivated, its CurrentHp is set back
    /// to MaxHp and its health bar slider is set to 1. The player's isDead is also cleared, and the
    /// enemy's AI is switched back on.
    /// </summary>
    public void NextRound()
    {
        PlayerController.mInstance.ActivatePlayer(PlayerController.mInstance.mActivePlayer);
        PlayerController.mInstance.mActivePlayer.GetComponent<HealthSystem>().CurrentHp = PlayerController.mInstance.mActivePlayer.GetComponent<HealthSystem>().MaxHp;
        PlayerController.mInstance.PlayerHealthbar.value = 1;
        PlayerController.mInstance.mActivePlayer.GetComponent<PlayerMovement>().isDead = false;

        EnemyController.mInstance.ActivateEnemy(EnemyController.mInstance.mActiveEnemy);
        EnemyController.mInstance.mActiveEnemy.GetComponent<HealthSystem>().CurrentHp = EnemyController.mInstance.mActiveEnemy.GetComponent<HealthSystem>().MaxHp;
        EnemyController.mInstance.mActiveEnemy.GetComponent<EnemyAI>().enableAI = true;
        EnemyController.mInstance.EnemyHealthbar.value = 1;
    }
}
