/*
 * Runs the team selection screen. Each time it is enabled, it shows the slot panel for the current
 * game mode, greys out and locks players that are not unlocked, and fills the slots from the picks
 * saved in GameData. UpdatePlayer and RemoveItem1 to RemoveItem3 then change single slots and
 * write each change back to GameData, where -1 marks an empty slot. tempItem1 to tempItem3 hold
 * the portrait object sitting in each slot; that portrait stays hidden in the grid until it is
 * replaced, removed or the screen is disabled.
 */
using UnityEngine.UI;
using UnityEngine;

public class EditTeamManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static EditTeamManager mInstance;

    public GameObject mode1v1SelectionGUI;
    public GameObject mode2v2SelectionGUI, mode3v3SelectionGUI;

    public RawImage mode3v3_p1frame, mode3v3_p2frame, mode3v3_p3frame;
    public RawImage mode2v2_p1frame, mode2v2_p2frame;
    public RawImage mode1v1_p1frame;
    public Text mode3v3_p1Name, mode3v3_p2Name, mode3v3_p3Name;
    public Text mode2v2_p1Name, mode2v2_p2Name;
    public Text mode1v1_p1Name;

    /// <summary>
    /// PlayerPortraits, PlayerPortraitTextures and mPlayerNames are all read with the same player
    /// index, so entry i of each must describe the same player.
    /// </summary>
    public GameObject[] PlayerPortraits;
    public Texture[] PlayerPortraitTextures;

    /// <summary>
    /// Portrait objects currently placed in slots 1 to 3, or null when the slot was filled by
    /// nothing on this screen.
    /// </summary>
    public GameObject tempItem1;
    public GameObject tempItem2, tempItem3;

    public Texture DefaultPlayerPortraitTexture;

    public string[] mPlayerNames;
    void Awake()
    {
        mInstance = this;
    }

    void OnEnable()
    {
        // A mode that matches none of the three checks leaves all three panels as they were.
        if (GameData.currentGameMode == "3v3")
        {
            mode1v1SelectionGUI.SetActive(false);
            mode2v2SelectionGUI.SetActive(false);
            mode3v3SelectionGUI.SetActive(true);
        }

        if (GameData.currentGameMode == "2v2")
        {
            mode1v1SelectionGUI.SetActive(false);
            mode2v2SelectionGUI.SetActive(true);
            mode3v3SelectionGUI.SetActive(false);
        }

        if ((GameData.currentGameMode == "1v1")|| (GameData.currentGameMode == "pvp"))
        {
            mode1v1SelectionGUI.SetActive(true);
            mode2v2SelectionGUI.SetActive(false);
            mode3v3SelectionGUI.SetActive(false);
        }

        PlayersUnlockState();
        SetDefaultPlayers();
    } //End OnEnable
    /// <summary>
    /// A result of 0 greys the portrait, shows its first child and turns off both drag components;
    /// any other result undoes all three. Each portrait therefore needs a child at index 0 and both
    /// components.
    /// </summary>
    void PlayersUnlockState() //GameData will contain the playvalue number at where it is unlocked
    {
        for (int i = 0; i < PlayerPortraits.Length; i++)
        {
            if (GameData.isPlayerUnlocked(i) == 0)
            {
                PlayerPortraits[i].GetComponent<Image>().color = Color.gray;
                PlayerPortraits[i].transform.GetChild(0).gameObject.SetActive(true);
                PlayerPortraits[i].GetComponent<DragAndDropCell>().enabled = false;
                PlayerPortraits[i].GetComponent<DragAndDropItem>().enabled = false;
            }
            else
            {
                PlayerPortraits[i].GetComponent<Image>().color = Color.white;
                PlayerPortraits[i].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPortraits[i].GetComponent<DragAndDropCell>().enabled = true;
                PlayerPortraits[i].GetComponent<DragAndDropItem>().enabled = true;
            }
        }
    }

    /// <summary>
    /// A saved index of -1 skips that slot, so its name and frame keep whatever they showed before.
    /// A saved index must be in range of all three arrays.
    /// </summary>
    private void SetDefaultPlayers()
    {
        //Get the current players data
        if (GameData.currentGameMode == "3v3")
        {
            if (GameData.GetCurrentPlayer1() != -1)
            {
                mode3v3_p1Name.text = mPlayerNames[GameData.GetCurrentPlayer1()];
                mode3v3_p1frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer1()];
                // The portrait is remembered before it is hidden, so a later replacement, removal
                // or OnDisable can show it again.
                tempItem1 = PlayerPortraits[GameData.GetCurrentPlayer1()];
                tempItem1.SetActive(false);
            }

            if (GameData.GetCurrentPlayer2() != -1)
            {
                mode3v3_p2Name.text = mPlayerNames[GameData.GetCurrentPlayer2()];
                mode3v3_p2frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer2()];
                tempItem2 = PlayerPortraits[GameData.GetCurrentPlayer2()];
                tempItem2.SetActive(false);
            }

            if (GameData.GetCurrentPlayer3() != -1)
            {
                mode3v3_p3Name.text = mPlayerNames[GameData.GetCurrentPlayer3()];
                mode3v3_p3frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer3()];
                tempItem3 = PlayerPortraits[GameData.GetCurrentPlayer3()];
                tempItem3.SetActive(false);
            }
        }

        if (GameData.currentGameMode == "2v2")
        {
            if (GameData.GetCurrentPlayer1() != -1)
            {
                mode2v2_p1Name.text = mPlayerNames[GameData.GetCurrentPlayer1()];
                mode1v1_p1frame.texture = mode2v2_p1frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer1()];
                tempItem1 = PlayerPortraits[GameData.GetCurrentPlayer1()];
                tempItem1.SetActive(false);
            }

            if (GameData.GetCurrentPlayer2() != -1)
            {
                mode2v2_p2Name.text = mPlayerNames[GameData.GetCurrentPlayer2()];
                mode2v2_p2frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer2()];
                tempItem2 = PlayerPortraits[GameData.GetCurrentPlayer2()];
                tempItem2.SetActive(false);
            }
        }

        if ((GameData.currentGameMode == "1v1")|| (GameData.currentGameMode == "pvp"))
        {
            if (GameData.GetCurrentPlayer1() != -1)
            {
                mode1v1_p1Name.text = mPlayerNames[GameData.GetCurrentPlayer1()];
                mode1v1_p1frame.texture = PlayerPortraitTextures[GameData.GetCurrentPlayer1()];
                tempItem1 = PlayerPortraits[GameData.GetCurrentPlayer1()];
                tempItem1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// mSource's name must parse as a player index, or int.Parse throws, and mDestination's name
    /// picks the slot. Slot 1 is written into all three panels, slot 2 into the 3v3 and 2v2 panels,
    /// and slot 3 only into 3v3. Example: dropping portrait "4" on "Selected Player 2" while
    /// portrait 1 held that slot shows portrait 1 again, puts texture 4 and name 4 in slot 2,
    /// stores 4 in GameData, and hides portrait 4.
    /// </summary>
    public void UpdatePlayer(GameObject mSource, GameObject mDestination)
    {
        int mID = int.Parse(mSource.name);
        switch (mDestination.name)
        {
            case "Selected Player 1":
                // Unity's object truth test is false when no portrait is held, so the first pick
                // into an empty slot shows nothing again.
                if (tempItem1)//We need to reactivate the player if its not null
                {
                    tempItem1.SetActive(true);
                }
                tempItem1 = mSource;
                mode3v3_p1frame.texture = PlayerPortraitTextures[mID]; //Set new Player 1 Portrait
                mode3v3_p1Name.text = mPlayerNames[mID];
                mode2v2_p1frame.texture = PlayerPortraitTextures[mID];
                mode2v2_p1Name.text = mPlayerNames[mID];
                mode1v1_p1frame.texture = PlayerPortraitTextures[mID];
                mode1v1_p1Name.text = mPlayerNames[mID];
                GameData.SetCurrentPlayer1(mID);
                break;
            case "Selected Player 2":
                if (tempItem2) //We need to reactivate the player if its not null
                {
                    tempItem2.SetActive(true);
                }
                tempItem2 = mSource;
                mode3v3_p2frame.texture = PlayerPortraitTextures[mID]; //Set new Player 2 Portrait
                mode3v3_p2Name.text = mPlayerNames[mID];
                mode2v2_p2frame.texture = PlayerPortraitTextures[mID];
                mode2v2_p2Name.text = mPlayerNames[mID];
                GameData.SetCurrentPlayer2(mID);
                break;
            case "Selected Player 3":
                if (tempItem3)//We need to reactivate the player if its not null
                {
                    tempItem3.SetActive(true);
                }
                tempItem3 = mSource;
                mode3v3_p3frame.texture = PlayerPortraitTextures[mID]; //Set new Player 3 Portrait
                mode3v3_p3Name.text = mPlayerNames[mID];
                GameData.SetCurrentPlayer3(mID);
                break;
        }
        // Hidden last, after the slot has taken it, so the picked player leaves the grid while it
        // sits in a slot.
        mSource.SetActive(false);
    }

    /// <summary>
    /// Resets slot 1 in every panel that shows it to "Unknown" and the default texture, brings its
    /// portrait back to the grid, and stores -1 so GameData reads the slot as empty.
    /// </summary>
    public void RemoveItem1()
    {
        mode3v3_p1Name.text = "Unknown";
        mode3v3_p1frame.texture = DefaultPlayerPortraitTexture;
        mode2v2_p1Name.text = "Unknown";
        mode2v2_p1frame.texture = DefaultPlayerPortraitTexture;
        mode1v1_p1Name.text = "Unknown";
        mode1v1_p1frame.texture = DefaultPlayerPortraitTexture;
        if (tempItem1)
            tempItem1.SetActive(true);
        tempItem1 = null;
        GameData.SetCurrentPlayer1(-1);
    }

    /// <summary>
    /// Same as RemoveItem1 for slot 2, which only the 3v3 and 2v2 panels show.
    /// </summary>
    public void RemoveItem2()
    {
        mode3v3_p2Name.text = "Unknown";
        mode3v3_p2frame.texture = DefaultPlayerPortraitTexture;
        mode2v2_p2Name.text = "Unknown";
        mode2v2_p2frame.texture = DefaultPlayerPortraitTexture;
        if (tempItem2)
            tempItem2.SetActive(true);
        tempItem2 = null;
        GameData.SetCurrentPlayer2(-1);
    }
    /// <summary>
    /// Same as RemoveItem1 for slot 3, which only the 3v3 panel shows.
    /// </summary>
    public void RemoveItem3()
    {
        mode3v3_p3Name.text = "Unknown";
        mode3v3_p3frame.texture = DefaultPlayerPortraitTexture;
        if (tempItem3)
            tempItem3.SetActive(true);
        tempItem3 = null;
        GameData.SetCurrentPlayer3(-1);
    }

    /// <summary>
    /// Shows every held portrait again and forgets them, so the grid is complete while the screen
    /// is off. The picks stay in GameData, and the next OnEnable hides them again through
    /// SetDefaultPlayers.
    /// </summary>
    private void OnDisable()
    {
        if (tempItem1)
            tempItem1.SetActive(true);
        if (tempItem2)
            tempItem2.SetActive(true);
        if (tempItem3)
            tempItem3.SetActive(true);

        tempItem1 = tempItem2 = tempItem3 = null;
    }
} //End EditTeamManager
