using System;
using UnityEngine;

/// <summary>
/// A fighter's hit points. Every change is sent to onHealthChange; reaching 0 is the fighter's fall.
/// </summary>
public class HealthSystem : MonoBehaviour
{
    // The new value, its share of MaxHp and the fighter
    public static event Action<int, float, GameObject> onHealthChange;

    public int MaxHp = 100;

    private int mCurrentHp;

    public int CurrentHp
    {
        get { return mCurrentHp; }
        set
        {
            bool wasStanding = mCurrentHp > 0;
            // HP stops at 0
            mCurrentHp = Math.Max(value, 0);
            if (onHealthChange != null)
                onHealthChange(mCurrentHp, (float)mCurrentHp / MaxHp, gameObject);

            if (wasStanding && mCurrentHp == 0)
            {
                if (gameObject.CompareTag("Player"))
                    GetComponent<PlayerMovement>().OnFall();
                else
                    GetComponent<EnemyAI>().OnFall();
            }
        }
    }

    void Awake()
    {
        mCurrentHp = MaxHp;
    }

    // A fighter that comes in, the first time too, sends its HP, so the bars show it
    void OnEnable()
    {
        if (onHealthChange != null)
            onHealthChange(mCurrentHp, (float)mCurrentHp / MaxHp, gameObject);
    }
}
