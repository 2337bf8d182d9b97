using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#pragma warning disable 618


//The SettingsController class is responsible for the way the user interface works.

public class SettingsController : MonoBehaviour
{
    //Declaration of the global variables
    public Slider VolumeSlider;

    public Text RobotsUnlockedText;
    public Text CareerWinsText;
    public Text CareerLossesText;

    //Getting called everytime we enter the settings page
    private void OnEnable()
    {
        UpdateStats();
        UpdateDefaultAudioVolume();
    }

    private void UpdateStats()
    {
        // Each stats Text is optional. Unassigned ones are skipped by Unity's null check.
        if (RobotsUnlockedText)
        { //The amount of robots we have unlocked
            RobotsUnlockedText.text = GameData.GetUnlockedPlayersCount().ToString();
        }

        if (CareerWinsText)
        {
            CareerWinsText.text = GameData.GetCareerWins().ToString();
        }

        if (CareerLossesText)
        {
            CareerLossesText.text = GameData.GetCareerLosses().ToString();
        }
    }

    //Gets called when we press the write us button
    public void OnWriteUs()
    {
        string email = "support@gamestudio.example";
        string subject = "Real Robot Fighting 2018 | Write US";
        string body = "Please write below this line \n ------------------------------ \n \n";

        Application.OpenURL("mailto:" + email + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
    }

    //Gets called when we press the review game button
    public void OnReviewGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.gamestudio.android.realrobotfighting");
    }

    //Gets called when we press the more games button
    public void OnMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Game+Studio");
    }

    //Gets called when we press the reset game button - Reset's the progress
    public void ResetGame()
    {
        // Clears every PlayerPrefs key, including GameVolume, starterpack and SessionsCount. The
        // next GameMenu Awake therefore counts session 1 again and shows the welcome bonus popup.
        PlayerPrefs.DeleteAll(); //Delete all saved data from player prefs and reload the game.
        // Scene 0 is the first scene in the build settings.
        SceneManager.LoadScene(0);
    }

    //Gets called when we press the privacy policy
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://gamestudio.example/privacypolicy.html");
    }
	
	private void UpdateDefaultAudioVolume()
    {
        // Shares the GameVolume key and 1.0 default with GameMenu.
        VolumeSlider.value = PlayerPrefs.GetFloat("GameVolume", 1.0f);
        AudioListener.volume = VolumeSlider.value;
    }

    public void OnVolumeAdjust()
    {
        // Saved on every slider change, so the value persists without a separate save step.
        PlayerPrefs.SetFloat("GameVolume", VolumeSlider.value);
        AudioListener.volume = VolumeSlider.value;
    }

    public void OnFacebook()
    {
        Application.OpenURL("http://facebook.com/gamestudioexample");
    }
}
