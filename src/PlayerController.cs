using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Spawns the chosen fighters for the current mode, shows one at a time at the spawn point and
/// swaps them when a side portrait is tapped. Slot 1 always holds the fighter on the field.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController mInstance;

    public string currentGameMode;

    public GameObject[] mPlayers;
    public Transform PlayerInstantiatePosition;

    /// <summary>
    /// The only fighter left active after ActivatePlayer; the other slots stay spawned but
    /// disabled.
    /// </summary>
    public GameObject mActivePlayer; //Currently Active Player, the other players will be deactivated
    public GameObject mCurrentPlayer1, mCurrentPlayer2, mCurrentPlayer3; //Will be instantiated from list of avaiable players (mPlayers)

    /// <summary>
    /// Gets every fighter that InstantiatePlayer spawns, even if it is later swapped out.
    /// </summary>
    public List<GameObject> ActivePlayers; //To be destroyed at the end of the match

    [Space]
    [Header("Rounds")]
    public GameObject mPlayerRoundsObject;
    public Text CurrentRoundText;
    public List<GameObject> mRounds;
    /// <summary>
    /// Counts round wins; the round markers show at most mRounds.Count of them.
    /// </summary>
    public int RoundPoints; //We only use this at 1v1 mode

    [Space]
    [Header("Player Name")]
    public Text HealthBarHUDName;

    [Space]
    [Header("Player Portrait")]
    public Image Portrait1Image; //Image Object of Player1 who is active
    [Space]
    [Header("Player Portrait")]
    public Image Portrait2Image, Portrait3Image;
    public GameObject Portrait1DeadImage;
    public GameObject Portrait2DeadImage, Portrait3DeadImage;

    public bool isPortrait1Available = true;
    public bool isPortrait2Available = true, isPortrait3Available = true;

    public GameObject Portrait2Fade;
    public GameObject Portrait3Fade;

    public Slider PlayerHealthbar;

    //Awake is always called before any Start functions
    void Awake()
    {
        mInstance = this;
        // Read in Awake so Start sees the mode the menu stored before this scene loaded.
        currentGameMode = GameData.currentGameMode; //We'll be getting this data when the player select GameMode
    } //End Awake

    void Start()
    {
        switch (currentGameMode)
        {
            case "3v3":
                mPlayerRoundsObject.SetActive(false); //Rounds Controller is only used when Game Mode is 1v1. Just disable this object when used
                CurrentRoundText.gameObject.SetActive(false);//Current Round Text is only used when Game Mode is 1v1
                // A slot index of -1 means the slot was left empty in team setup. It is not
                // spawned, and its portrait button is turned off.
                if (GameData.GetCurrentPlayer1() != -1)
                    mCurrentPlayer1 = InstantiatePlayer(GameData.GetCurrentPlayer1());
                if (GameData.GetCurrentPlayer2() != -1)
                    mCurrentPlayer2 = InstantiatePlayer(GameData.GetCurrentPlayer2());
                if (GameData.GetCurrentPlayer3() != -1)
                    mCurrentPlayer3 = InstantiatePlayer(GameData.GetCurrentPlayer3());

                if (GameData.GetCurrentPlayer1() != -1)
                    Portrait1Image.sprite = mCurrentPlayer1.GetComponent<PlayerMovement>().PlayerAvatar;

                if (GameData.GetCurrentPlayer2() != -1)
                {
                    Portrait2Image.sprite = mCurrentPlayer2.GetComponent<PlayerMovement>().PlayerAvatar;
                }
                else
                {
                    Portrait2Image.GetComponent<Button>().interactable = false;
                }

                if (GameData.GetCurrentPlayer3() != -1)
                {
                    Portrait3Image.sprite = mCurrentPlayer3.GetComponent<PlayerMovement>().PlayerAvatar;
                }
                else
                {
                    Portrait3Image.GetComponent<Button>().interactable = false;
                }
                break;
            case "2v2":
                mPlayerRoundsObject.SetActive(false); //Rounds Controller is only used when Game Mode is 1v1. Just disable this object when used
                CurrentRoundText.gameObject.SetActive(false);//Current Round Text is only used when Game Mode is 1v1
                if (GameData.GetCurrentPlayer1() != -1)
                    mCurrentPlayer1 = InstantiatePlayer(GameData.GetCurrentPlayer1());
                if (GameData.GetCurrentPlayer2() != -1)
                    mCurrentPlayer2 = InstantiatePlayer(GameData.GetCurrentPlayer2());

                if (GameData.GetCurrentPlayer1() != -1)
                    Portrait1Image.sprite = mCurrentPlayer1.GetComponent<PlayerMovement>().PlayerAvatar;
                if (GameData.GetCurrentPlayer2() != -1)
                {
                    Portrait2Image.sprite = mCurrentPlayer2.GetComponent<PlayerMovement>().PlayerAvatar;
                }
                else
                {
                    Portrait2Image.GetComponent<Button>().interactable = false;
                }
                Portrait3Image.gameObject.SetActive(false);
                isPortrait3Available = false;
                break;
            // These modes skip the -1 check, so slot 1 must hold a valid fighter index here.
            case "1v1":
            case "pvp":
                mPlayerRoundsObject.SetActive(true); //Rounds Controller is only used when Game Mode is 1v1. Just disable this object when used
                CurrentRoundText.gameObject.SetActive(true);//Current Round Text is only used when Game Mode is 1v1
                mCurrentPlayer1 = InstantiatePlayer(GameData.GetCurrentPlayer1());
                Portrait1Image.sprite = mCurrentPlayer1.GetComponent<PlayerMovement>().PlayerAvatar;

                Portrait2Image.gameObject.SetActive(false);
                Portrait3Image.gameObject.SetActive(false);
                isPortrait2Available = false;
                isPortrait3Available = false;
                break;
        }

        // If slot 1 is empty, the first filled slot is swapped into slot 1. That keeps the slot 1
        // portrait and reference on the active fighter; the slot it leaves is empty, so its
        // portrait button is turned off. Any mode not listed leaves all slots null, and no
        // fighter is activated.
        if (mCurrentPlayer1)
        {
            ActivatePlayer(mCurrentPlayer1);
        }
        else if (mCurrentPlayer2)
        {
            OnClickPortrait2();
            Portrait2Image.GetComponent<Button>().interactable = false;
        }
        else if (mCurrentPlayer3)
        {
            OnClickPortrait3();
            Portrait3Image.GetComponent<Button>().interactable = false;
        }

    } //End Start

    /// <summary>
    /// mIndex must be a valid index into mPlayers.
    /// </summary>
    GameObject InstantiatePlayer(int mIndex) //We'll use this to Instantiate the player
    {
        GameObject player = Instantiate(mPlayers[mIndex], PlayerInstantiatePosition.position, Quaternion.identity);
        ActivePlayers.Add(player);
        return player;
    } //End InstantiatePlayer

    /// <summary>
    /// Needs CameraFollow.mInstance and EnemyController.mInstance.mActiveEnemy to be set before it
    /// is called, including from Start.
    /// </summary>
    public void ActivatePlayer(GameObject mPlayer)
    {
        mActivePlayer = mPlayer;
        // The incoming fighter always enters at the spawn point, not where it was when it was
        // swapped out.
        mPlayer.transform.position = PlayerInstantiatePosition.position;

        //Deactivate all players, in case there is still active
        if (mCurrentPlayer1)
            mCurrentPlayer1.SetActive(false);
        if (mCurrentPlayer2)
            mCurrentPlayer2.SetActive(false);
        if (mCurrentPlayer3)
            mCurrentPlayer3.SetActive(false);

        mPlayer.SetActive(true);

        CameraFollow.mInstance.SetPlayerAsTarget(mPlayer);

        EnemyController.mInstance.mActiveEnemy.GetComponent<EnemyAI>().target = mPlayer; //We'll tell the AI target to mActivePlayer
        HealthBarHUDName.text = mPlayer.GetComponent<PlayerMovement>().PlayerName;
    }

    /// <summary>
    /// Portrait sprites and slot references are swapped together so portrait 1 keeps showing the
    /// active fighter. Tapping again swaps the previous fighter back in.
    /// </summary>
    public void OnClickPortrait2()
    {
        Sprite temp = Portrait2Image.sprite;
        Portrait2Image.sprite = Portrait1Image.sprite;
        Portrait1Image.sprite = temp;
        ActivatePlayer(mCurrentPlayer2);
        GameObject tempPlayer = mCurrentPlayer1;
        mCurrentPlayer1 = mCurrentPlayer2;
        mCurrentPlayer2 = tempPlayer;
    }

    public void OnClickPortrait3()
    {
        Sprite temp = Portrait3Image.sprite;
        Portrait3Image.sprite = Portrait1Image.sprite;
        Portrait1Image.sprite = temp;
        ActivatePlayer(mCurrentPlayer3);
        GameObject tempPlayer = mCurrentPlayer1;
        mCurrentPlayer1 = mCurrentPlayer3;
        mCurrentPlayer3 = tempPlayer;
    }

    /// <summary>
    /// Marks the first marker that is exactly Color.white. Once all markers are green, only
    /// RoundPoints still rises.
    /// </summary>
    public void IncrementRoundPoints()
    {
        RoundPoints += 1;
        for (int i = 0; i < mRounds.Count; i++)
        {
            if (mRounds[i].GetComponent<RawImage>().color == Color.white)
            {
                mRounds[i].GetComponent<RawImage>().color = Color.green;
                break;
            }
        }
    }

    public void LoadPortraitFade()
    {
        StartCoroutine(LoadPortraitFadeProgress());
    }

    /// <summary>
    /// Swap cooldown. The fill drops by 0.01 every 0.1 s, so it goes from 1 to 0 in about 100
    /// steps, roughly 10 s. Both portrait buttons stay locked until then; an empty slot's stays
    /// locked after.
    /// </summary>
    IEnumerator LoadPortraitFadeProgress()
    {
        Portrait2Fade.SetActive(true);
        Portrait3Fade.SetActive(true);

        Portrait2Image.GetComponent<Button>().interactable = false;
        Portrait3Image.GetComponent<Button>().interactable = false;

        Portrait2Fade.GetComponent<Image>().fillAmount = 1;
        Portrait3Fade.GetComponent<Image>().fillAmount = 1;
        while ((Portrait2Fade.GetComponent<Image>().fillAmount > 0)|| (Portrait3Fade.GetComponent<Image>().fillAmount > 0))
        {
            Portrait2Fade.GetComponent<Image>().fillAmount = Portrait2Fade.GetComponent<Image>().fillAmount - 0.01f;
            Portrait3Fade.GetComponent<Image>().fillAmount = Portrait3Fade.GetComponent<Image>().fillAmount - 0.01f;
            yield return new WaitForSeconds(0.1f);
        }

        Portrait2Fade.SetActive(false);
        Portrait3Fade.SetActive(false);

        Portrait2Image.GetComponent<Button>().interactable = mCurrentPlayer2;
        Portrait3Image.GetComponent<Button>().interactable = mCurrentPlayer3;

        // Resets the fill for the next cooldown, which starts again from 1.
        Portrait2Fade.GetComponent<Image>().fillAmount = 0;
        Portrait3Fade.GetComponent<Image>().fillAmount = 0;
        yield return null;
    }
} //End PlayerController
