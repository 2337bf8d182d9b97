/*
 * Holds the enemy side of a fight: it spawns up to three enemies from prefab indices, keeps one
 * active at the spawn point with the others hidden, and mirrors them in up to three HUD portraits.
 * Awake publishes the instance in mInstance and copies the mode from GameData. Start then sets up
 * the portraits and rounds display for that mode, so the enemy slots must be filled before Start
 * runs. Keys 4 to 6 and portrait clicks switch the active enemy, and IncrementRoundPoints colours
 * round markers green.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour
{
    #region Singleton
    public static EnemyController mInstance;
    #endregion

    #region GameMode
    public string currentGameMode;
    #endregion

    #region Enemy
    public GameObject[] mEnemies;
    public Transform EnemyInstantiatePosition;
    public GameObject mActiveEnemy;
    public GameObject mCurrentEnemy1, mCurrentEnemy2, mCurrentEnemy3;
    public List<GameObject> ActiveEnemies;

    #endregion

    #region mRounds
    public GameObject mEnemyRoundsObject;
    public List<GameObject> mRounds;
    public int RoundPoints;

    #endregion

    #region Heath
    public Text HealthBarHUDName;
    #region Portrait
    /// <summary>
    /// These flags start true, and Start clears the ones for slots the mode leaves unused; for
    /// example 2v2 clears only slot 3.
    /// </summary>
    public bool isPortrait1Available = true;
    public bool isPortrait2Available = true, isPortrait3Available = true;
    [Space]
    [Header("Player Portrait")]
    public Image Portrait1Image, Portrait2Image, Portrait3Image;
    public GameObject Portrait1DeadImage, Portrait2DeadImage, Portrait3DeadImage;
    #region Slider
    /// /////////////////////
    // Slider
    /// /////////////////////
    public Slider EnemyHealthbar;
    #endregion
    #endregion

    #endregion
    // Use this for initialization
    void Awake()
    {
        mInstance = this;
        currentGameMode = GameData.currentGameMode;
    }

	void Start ()
    {
        // A mode other than "3v3", "2v2", "1v1" or "pvp" matches no case, so the portraits and the
        // rounds object stay as the scene set them.
        switch (currentGameMode)
        {
            case "3v3":
                mEnemyRoundsObject.SetActive(false);
                Portrait1Image.sprite = mCurrentEnemy1.GetComponent<EnemyAI>().EnemyAvatar;
                Portrait2Image.sprite = mCurrentEnemy2.GetComponent<EnemyAI>().EnemyAvatar;
                Portrait3Image.sprite = mCurrentEnemy3.GetComponent<EnemyAI>().EnemyAvatar;
                
                break;
            case "2v2":
                mEnemyRoundsObject.SetActive(false);
                Portrait1Image.sprite = mCurrentEnemy1.GetComponent<EnemyAI>().EnemyAvatar;
                Portrait2Image.sprite = mCurrentEnemy2.GetComponent<EnemyAI>().EnemyAvatar;
                Portrait3Image.gameObject.SetActive(false);
                isPortrait3Available = false;
                break;

            case "1v1":case"pvp":
                mEnemyRoundsObject.SetActive(true);
                Portrait1Image.sprite = mCurrentEnemy1.GetComponent<EnemyAI>().EnemyAvatar;
                Portrait2Image.gameObject.SetActive(false);
                Portrait3Image.gameObject.SetActive(false);
                isPortrait2Available = false;
                isPortrait3Available = false;
                break;
        }
    }

    #region EnemyAssigners
    /// <summary>
    /// Each overload spawns one enemy per index into slots 1, 2 and 3 in order, then activates slot
    /// 1; slots it does not fill keep their previous value.
    /// </summary>
    public void InitEnemy(int mIndex1)
    {
        mCurrentEnemy1 = InstantiateEnemy(mIndex1);

        ActivateEnemy(mCurrentEnemy1);
    }
    public void InitEnemy(int mIndex1, int mIndex2)
    {
        mCurrentEnemy1 = InstantiateEnemy(mIndex1);
        mCurrentEnemy2 = InstantiateEnemy(mIndex2);

        ActivateEnemy(mCurrentEnemy1);
    }
    public void InitEnemy(int mIndex1, int mIndex2, int mIndex3)
    {
        mCurrentEnemy1 = InstantiateEnemy(mIndex1);
        mCurrentEnemy2 = InstantiateEnemy(mIndex2);
        mCurrentEnemy3 = InstantiateEnemy(mIndex3);

        ActivateEnemy(mCurrentEnemy1);
    }
    private GameObject InstantiateEnemy(int mIndex)
    {
        GameObject Enemy = Instantiate(mEnemies[mIndex], EnemyInstantiatePosition.position, Quaternion.identity);
        ActiveEnemies.Add(Enemy);

        return Enemy;
    }

    void Update ()
    {
        // Keys 4, 5 and 6 select slots 1-3 directly; an empty slot's key does nothing.
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            ActivateEnemy(mCurrentEnemy1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha5) && mCurrentEnemy2)
        {
                ActivateEnemy(mCurrentEnemy2);
        }


        if (Input.GetKeyDown(KeyCode.Alpha6) && mCurrentEnemy3)
        {
            ActivateEnemy(mCurrentEnemy3);
        }
    }
    /// <summary>
    /// Hides every filled slot and then shows only the chosen enemy, so the chosen one ends up
    /// visible even though it is itself one of the slots. It also moves the enemy to the spawn
    /// point, points its AI at the player's current active character and shows its name on the
    /// health bar. Slot 1 is hidden without a check, so it must be filled.
    /// </summary>
    public void ActivateEnemy(GameObject mEnemy)
    {
        mActiveEnemy = mEnemy;

        mEnemy.transform.position = EnemyInstantiatePosition.position;
        mCurrentEnemy1.SetActive(false);
        if (mCurrentEnemy2)
            mCurrentEnemy2.SetActive(false);
        if (mCurrentEnemy3)
            mCurrentEnemy3.SetActive(false);
        mEnemy.SetActive(true);
        mEnemy.GetComponent<EnemyAI>().target = PlayerController.mInstance.mActivePlayer;
        HealthBarHUDName.text = mEnemy.GetComponent<EnemyAI>().EnemyName;
    }
    public void IncrementRoundPoints()
    {
        // RoundPoints always rises, but only the first marker that is still exactly white turns
        // green. For example, with three markers and two already green, the third turns green;
        // after that, further calls change no marker.
        RoundPoints++;
        //Iterate through Rounds List
        for (int i = 0; i < mRounds.Count; i++)
        {
            //if round is not in the green
            if (mRounds[i].GetComponent<RawImage>().color == Color.white)
            {
                mRounds[i].GetComponent<RawImage>().color = Color.green;
                return;
            }
        }
    }
    #endregion
    /// <summary>
    /// Swaps portraits 1 and 2 and the slot 1 and 2 enemies, so after a click slot 1 and portrait 1
    /// hold the active enemy. Activation runs before the slot swap, while mCurrentEnemy2 still
    /// names the clicked enemy.
    /// </summary>
    public void OnClickPortrait2()
    {
        //switch ProtraitinSlotA
        Sprite tempProtrait = Portrait2Image.sprite;
        Portrait2Image.sprite = Portrait1Image.sprite;
        Portrait1Image.sprite = tempProtrait;
        ActivateEnemy(mCurrentEnemy2);

        GameObject tempCurrent = mCurrentEnemy1;
        mCurrentEnemy1 = mCurrentEnemy2;
        mCurrentEnemy2 = tempCurrent;
    }

        /// <summary>
        /// Works like OnClickPortrait2 but for slot 3: the previously active enemy moves into slot
        /// 3 and portrait 3.
        /// </summary>
        public void OnClickPortrait3()
    {
        //switch ProtraitinSlotA
        Sprite tempProtrait = Portrait3Image.sprite;
        Portrait3Image.sprite = Portrait1Image.sprite;
        Portrait1Image.sprite = tempProtrait;
        ActivateEnemy(mCurrentEnemy3);
       
        GameObject tempCurrent = mCurrentEnemy1;
        mCurrentEnemy1 = mCurrentEnemy3;
        mCurrentEnemy3 = tempCurrent;
    }
}
