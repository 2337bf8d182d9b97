using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
#pragma warning disable 618


//The PlayerSelectionManager class is in charge of keeping track of selecting a specific character
public class PlayerSelectionManager : MonoBehaviour
{
    public static PlayerSelectionManager mInstance;
    //Declaration of global variables

    //The current robot selection index
    private int currentIndex;

    //A container of the robots
    public GameObject[] mPlayers;

    //A container of the robots specifications
    public GameObject[] mPlayerSpecifications;

    //A container of the robots prices
    public int[] mPlayerPrice;

    //A reference to the GUI buy text
    public Text BuyText;

    //A reference to the buy button
    public GameObject BuyButton;

    //A reference to the unlock robot using IAP button
    public GameObject UnlockRobotButton;

    public GameObject UnlockAllRobotsButton;

    void Awake()
    {
        mInstance = this;
    }

    void Start()
    {
        currentIndex = 0;
        // Robot 0 is unlocked on every Start, so the first robot can always be selected.
        GameData.UnlockPlayer(currentIndex); //The first robot is always unlocked
        ShowPlayer(currentIndex);
    }

    // Upon enabling the PlayerSelection screen - if all the robots are unlocked we hide the unlock all robots button
    void OnEnable()
    {
        // 12 is the total robot count. The same number is checked in CheckItemPurchasesStatus and
        // must match the number of robots.
        if (GameData.GetUnlockedPlayersCount() == 12)
        {
            UnlockAllRobotsButton.SetActive(false);
        }
    }

    //Determines the UI displayed for the unlock all robots purchase 
    public void UpdateUnlockAllPlayers()
    {
        // CheckItemPurchasesStatus reads only currentIndex, so it is moved through each robot and
        // then restored. The robot on screen does not change.
        int shownIndex = currentIndex;

        for (int i = 0; i < mPlayers.Length; i++)
        {
            currentIndex = i;
            CheckItemPurchasesStatus();
        }

        currentIndex = shownIndex;
    }

    //Updates the UI after a specific robot got unlocked
    public void UpdateUnlockSinglePlayer(int index)
    {
        int shownIndex = currentIndex;
        currentIndex = index;
        CheckItemPurchasesStatus();
        currentIndex = shownIndex;
    }

    //Gets called at the start of the game or whenever we switch the robot.
    //It will show the selected robot in the scene
    private void ShowPlayer(int target)
    {
        // mPlayers, mPlayerSpecifications and mPlayerPrice are indexed in parallel and need the
        // same length.
        for (int i = 0; i < mPlayers.Length; i++)
        {
            mPlayers[i].SetActive(false);
            mPlayerSpecifications[i].SetActive(false);
        }

        mPlayers[target].SetActive(true);
        mPlayerSpecifications[target].SetActive(true);
        CheckItemPurchasesStatus();
    }

    //Gets called when we move to the next robot
public void NextPlayer()
    {
        // Wraps from the last robot back to the first.
        currentIndex++;
        if (currentIndex >= mPlayers.Length)
        {
            currentIndex = 0;
        }
        ShowPlayer(currentIndex);
    }

    //Gets called when we move to the previous robot
    public void PreviousPlayer()
    {
        // Wraps from the first robot to the last.
        currentIndex--;

        if (currentIndex < 0)
        {
            currentIndex = mPlayers.Length - 1;
        }
        ShowPlayer(currentIndex);
    }

    //Gets called every time we want to check whether we have unlocked a specific robot. This function will hide 
    //or show the UnlockButton / BuyButton accordingly.
    private void CheckItemPurchasesStatus()
    {
        // 0 means locked. Any other value is treated as unlocked.
        int status = GameData.isPlayerUnlocked(currentIndex);

        // The robot is locked so we need to present the buy button with the UI
        if (status == 0)
        {
            BuyButton.SetActive(true);
            UnlockRobotButton.SetActive(true);

            //Set the buy price according to which robot we selected 
            BuyText.text = string.Empty + mPlayerPrice[currentIndex];
        }
        else
        {
            BuyButton.SetActive(false);
            UnlockRobotButton.SetActive(false);
        }

        //Hide the unlock all robots button once all the robots are unlocked
        if (GameData.GetUnlockedPlayersCount() == 12)
        {
            UnlockAllRobotsButton.SetActive(false);
        }
    }

    //Will get called when we want to purchase a specific robot with coins
    public void OnPurchasePlayer()
    {
        //Check if we have enough coins to purchase the item - you have enough coins to purchase it
        if (GameData.GetTotalCoins() >= mPlayerPrice[currentIndex])
        {
            // The price check uses >=, so an exact balance is enough. For example, 500 coins buys
            // a 500-coin robot and leaves 0.
            GameData.SetTotalCoins(GameData.GetTotalCoins() - mPlayerPrice[currentIndex]);
            GameData.UnlockPlayer(currentIndex);
            BuyButton.SetActive(false);
            UnlockRobotButton.SetActive(false);
        }
        else
        //You don't have the coins for the robot - offer the unlock all robots purchase instead
        {
            // Not enough coins opens the unlock-all-robots purchase rather than an error.
            PurchaseManager.agent.BuyUnlockAllPlayers();
        }
    }

    public void BuyUnlockRobot()
    {
        // Starts the in-app purchase for the robot currently shown.
        PurchaseManager.agent.BuyUnlockRobot(currentIndex);
    }
}
