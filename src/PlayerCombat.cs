using System.Collections;
using UnityEngine;

/// <summary>
/// The player's attack: the Space key hits the active enemy.
/// </summary>
public class PlayerCombat : MonoBehaviour
{
    public int Damage = 10;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            HealthSystem enemy = EnemyController.mInstance.mActiveEnemy.GetComponent<HealthSystem>();
            // No hits once either side has fallen
            if (GetComponent<HealthSystem>().CurrentHp > 0 && enemy.CurrentHp > 0)
                enemy.CurrentHp -= Damage;
        }
    }

    /// <summary>
    /// The player lost the match: after a short pause the loss is counted and its panel opens.
    /// </summary>
    public IEnumerator ReStartLevel()
    {
        yield return new WaitForSeconds(2f);
        GameData.AddCareerLoss();
        LevelManager.mInstance.LoseGUI.SetActive(true);
    }
}
