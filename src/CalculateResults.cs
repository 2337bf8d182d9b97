/*
 * Fills a win or lose results panel once when it starts, copying the timer text and showing three
 * coin rewards. On the panel named "You Lose GUI" every reward reads 0 and nothing is saved.
 * Otherwise it marks the next level complete unless the mode is pvp. It then adds the level
 * reward, a time bonus and a full-health bonus to the stored coin total, saving each one
 * separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateResults : MonoBehaviour
{
    public Text TimerText;
    public Text FightReward, TimerReward, PerfectReward;
    void Start()
    {
       
        TimerText.text = TimerController.mInstance.mTimerText.text;

        if (gameObject.name.Equals("You Lose GUI"))
        {
            FightReward.text = 0 + string.Empty;
            TimerReward.text = 0 + string.Empty;
            PerfectReward.text = 0 + string.Empty;
        }
        else
        {
            if(PlayerController.mInstance.currentGameMode != "pvp")
                GameData.SetCurrentLevelStatus(GameData.GetCurrentLevel() + 1);
            

            FightReward.text = LevelManager.mInstance.mLevelReward + string.Empty;
           
            GameData.SetTotalCoins(GameData.GetTotalCoins() + LevelManager.mInstance.mLevelReward);

            // Under 30 seconds earns 500, from 30 up to but not including 60 earns 100, and 60 or
            // more earns nothing; for example 45 seconds gives 100.
            if (TimerController.mInstance.mRawSeconds < 30f)
            {
                TimerReward.text = 500 + string.Empty;
                GameData.SetTotalCoins(GameData.GetTotalCoins() + 500);
            }

            else if (TimerController.mInstance.mRawSeconds < 60f)
            {
                TimerReward.text = 100 + string.Empty;
                GameData.SetTotalCoins(GameData.GetTotalCoins() + 100);
            }

            else
                TimerReward.text = 0 + string.Empty;

            // Only a finish where the active player's current HP equals its max HP earns the 500
            // bonus.
            if (PlayerController.mInstance.mActivePlayer.GetComponent<HealthSystem>().CurrentHp == 
                PlayerController.mInstance.mActivePlayer.GetComponent<HealthSystem>().MaxHp)
            {
                PerfectReward.text = 500 + string.Empty;
                GameData.SetTotalCoins(GameData.GetTotalCoins() + 500);
            }
          
            else
                PerfectReward.text = 0 + string.Empty;
        }
    }

}
