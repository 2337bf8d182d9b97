using UnityEngine;

/// <summary>
/// A player fighter's portrait, name and state. When it falls, the round or the next fighter of
/// the team follows.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public Sprite PlayerAvatar;
    public string PlayerName;

    public bool isDead;

    // Called by HealthSystem when HP reaches 0
    public void OnFall()
    {
        isDead = true;
        PlayerController team = PlayerController.mInstance;

        // Single-fighter modes: the enemy takes the round
        if (team.currentGameMode == "1v1" || team.currentGameMode == "pvp")
        {
            EnemyController.mInstance.IncrementRoundPoints();
            if (LevelManager.mInstance.PrecheckNextRound())
                LevelManager.mInstance.NextRound();
        }
        // Team modes: the next standing fighter comes in and the fallen one takes its slot
        else if (team.isPortrait2Available && team.mCurrentPlayer2)
        {
            team.OnClickPortrait2();
            team.Portrait2DeadImage.SetActive(true);
            team.isPortrait2Available = false;
        }
        else if (team.isPortrait3Available && team.mCurrentPlayer3)
        {
            team.OnClickPortrait3();
            team.Portrait3DeadImage.SetActive(true);
            team.isPortrait3Available = false;
        }
        else
        {
            team.Portrait1DeadImage.SetActive(true);
            TimerController.mInstance.canRunTimer = false;
            StartCoroutine(GetComponent<PlayerCombat>().ReStartLevel());
        }
    }
}
