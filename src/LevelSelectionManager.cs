using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618



//The LevelSelectionManager class is responsible for the way the level user inteface works and displaying the different levels.

public class LevelSelectionManager : MonoBehaviour
{
    //Declaration of global variables
    public static LevelSelectionManager mInstance;

    //An offset added to the displayed level index to get the level of the current game mode
    public int TempHelper;

    //The level buttons displayed on the screen
    public GameObject[] mLevels;

    /// <summary>
    /// Applied to locked level buttons. A null material restores the normal look.
    /// </summary>
    public Material GreyScaleMaterial;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        // Called for the first level of each mode block (0, 20, 40) on every Start, before the
        // buttons are refreshed.
        GameData.SetCurrentLevelStatus(0);
        GameData.SetCurrentLevelStatus(20);
		GameData.SetCurrentLevelStatus(40);

        // Each mode has 20 levels. TempHelper must be 0, 20 or 40 to match the ranges
        // FightController uses, and mLevels needs at least 20 entries.
        for (int i = 0; i < 20; i++)
        {
            if (GameData.GetCurrentLevelStatus(i + TempHelper) == 1) // A certien level is unlocked
            {
                mLevels[i].GetComponent<Button>().interactable = true;
                mLevels[i].GetComponent<RawImage>().material = null;
                mLevels[i].transform.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                mLevels[i].GetComponent<Button>().interactable = false;
                mLevels[i].GetComponent<RawImage>().material = GreyScaleMaterial;
                mLevels[i].transform.Find("Lock").gameObject.SetActive(true);
            }
        }
    }

    //Determines the UI displayed for the unlock all levels purchase 
    public void UpdateUnlockAllLevels()
    {
        // Same refresh as Start, without the first-level calls.
        for (int i = 0; i < 20; i++)
        {
            if (GameData.GetCurrentLevelStatus(i + TempHelper) == 1) // A certien level is unlocked
            {
                mLevels[i].GetComponent<Button>().interactable = true;
                mLevels[i].GetComponent<RawImage>().material = null;
                mLevels[i].transform.Find("Lock").gameObject.SetActive(false);
            }
            else
            {
                mLevels[i].GetComponent<Button>().interactable = false;
                mLevels[i].GetComponent<RawImage>().material = GreyScaleMaterial;
                mLevels[i].transform.Find("Lock").gameObject.SetActive(true);
            }
        }
    }

    //When we click on a certien level
    public void OnLevelSelect(int index)
    {
        // index is the absolute level number and is not offset by TempHelper. Buttons must pass it
        // directly, for example 22 for the third 2v2 level.
        if (GameData.GetCurrentLevelStatus(index) == 1)
        { //This level is unlocked - set it as the current level
            GameData.SetCurrentLevel(index); //Set the current level to the selected one
        }
        else
        //This level is locked - we will set it to the current level if the purchase gets verified
        {
            // For a locked level, the current level is not changed here.
            PurchaseManager.agent.BuyUnlockTargetLevel(index);
        }
    }
}
