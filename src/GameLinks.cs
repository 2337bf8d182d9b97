using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Assets.SimpleAndroidNotifications;

public class GameLinks : MonoBehaviour {

    public GameObject LoadingGUI, PauseGUI, ReviewPopup;
    public void Rematch()
    {
        // Time.timeScale is global and survives scene loads, so a paused game must be resumed
        // before switching scenes.
        ResumeGame();
        StartCoroutine(LoadYourAsyncScene(2));
    }
    public void Home()
    {
        ResumeGame();
        StartCoroutine(LoadYourAsyncScene(1));
    }
    public void LevelSelection()
    {
        ResumeGame();
        // Written before the load so the value is already saved when the next scene starts.
        PlayerPrefs.SetString("TargetGUI", "Levels");
        StartCoroutine(LoadYourAsyncScene(0));
    }
    private IEnumerator LoadYourAsyncScene(int sceneIndex)
    {
        LoadingGUI.SetActive(true);
        // The Application loads the Scene in the background as the current Scene runs.

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneIndex);

        // Wait until the asynchronous scene fully loads
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
        SceneManager.LoadScene(sceneIndex);
    }
    public void PauseGame()
    {
        PauseGUI.SetActive(true);
        Time.timeScale = 0f;
    }
    public void ResumeGame()
    {
        PauseGUI.SetActive(false);
        Time.timeScale = 1f;
    }
    public void NeverShowPopup()
    {
        // Only clears the static flag, so it lasts for this session.
        GameData.canShowReviewPopup = false;
    }

    public void ShowReviewPopup()
    {
        if (GameData.canShowReviewPopup)
        {
            ReviewPopup.SetActive(true);
        }
    }

    void OnApplicationQuit()
    {
     //   Start a notification in five seconds which will start your project activity (usually the current scene)
     NotificationManager.Send(System.TimeSpan.FromSeconds(5), "Simple notification", "Customize icon and color", new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
    }

}
