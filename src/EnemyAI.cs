using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy fighter: it hits its target at a steady rate while its AI is on. When it falls, the
/// round or the next enemy of the team follows.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public Sprite EnemyAvatar;
    public string EnemyName;

    public GameObject target;
    public bool enableAI = true;

    public int Damage = 10;
    // Seconds between hits, in scaled time, so a paused game stops them
    public float AttackRate = 1f;

    private float mAttackTimer;

    void Update()
    {
        if (!enableAI || !target)
            return;
        HealthSystem targetHealth = target.GetComponent<HealthSystem>();
        if (targetHealth.CurrentHp <= 0)
            return;

        mAttackTimer += Time.deltaTime;
        if (mAttackTimer >= AttackRate)
        {
            mAttackTimer = 0;
            targetHealth.CurrentHp -= Damage;
        }
    }

    // Called by HealthSystem when HP reaches 0
    public void OnFall()
    {
        enableAI = false;
        EnemyController team = EnemyController.mInstance;

        // Single-fighter modes: the player takes the round
        if (team.currentGameMode == "1v1" || team.currentGameMode == "pvp")
        {
            PlayerController.mInstance.IncrementRoundPoints();
            if (LevelManager.mInstance.PrecheckNextRound())
                LevelManager.mInstance.NextRound();
        }
        // Team modes: the next standing enemy comes in and the fallen one takes its slot
        else if (team.isPortrait2Available && team.mCurrentEnemy2)
        {
            team.OnClickPortrait2();
            team.Portrait2DeadImage.SetActive(true);
            team.isPortrait2Available = false;
        }
        else if (team.isPortrait3Available && team.mCurrentEnemy3)
        {
            team.OnClickPortrait3();
            team.Portrait3DeadImage.SetActive(true);
            team.isPortrait3Available = false;
        }
        else
        {
            team.Portrait1DeadImage.SetActive(true);
            TimerController.mInstance.canRunTimer = false;
            StartCoroutine(ReStartLevel());
        }
    }

    /// <summary>
    /// The player won the match: after a short pause the win is counted and its panel opens.
    /// </summary>
    public IEnumerator ReStartLevel()
    {
        yield return new WaitForSeconds(2f);
        GameData.AddCareerWin();
        LevelManager.mInstance.WinGUI.SetActive(true);
    }
}
