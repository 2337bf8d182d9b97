using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared PlayerPrefs and fails on any exception the scripts raise
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        GameData.GameRunning = false;
        GameData.canShowReviewPopup = true;
        UnityPurchasing.answersPaid = false;
        Console.SetOut(output);
        Console.SetError(output);
    }

    public void Dispose() => Assert.DoesNotContain("Exception", Output);

    protected string Output => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    protected static void Hit(int times)
    {
        for (int i = 0; i < times; i++)
            Host.Do("key Space");
    }

    protected static string TextOf(string name) => Host.Find<Text>(name).text;
    protected static bool Shown(string name) => Host.Find<Transform>(name) != null;
    protected static string SpriteOf(string name) => Host.Find<Image>(name).sprite.name;

    // Home, with the team modes open when asked
    protected static void Home(bool starterPack = false)
    {
        if (starterPack)
            PlayerPrefs.SetString("starterpack", "true");
        Host.Load(1);
    }

    // The Game scene as the menu leaves it for this mode, level and team
    protected static void Battle(string mode, int level, int player1 = 0, int player2 = -1, int player3 = -1)
    {
        GameData.currentGameMode = mode;
        GameData.SetCurrentLevel(level);
        GameData.SetCurrentPlayer1(player1);
        GameData.SetCurrentPlayer2(player2);
        GameData.SetCurrentPlayer3(player3);
        Host.Load(2);
    }

    protected static GameObject ActiveEnemy => EnemyController.mInstance.mActiveEnemy;
    protected static GameObject ActivePlayer => PlayerController.mInstance.mActivePlayer;
}
