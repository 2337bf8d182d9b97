using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CustomsplashScreenLoading : MonoBehaviour
{
    public Text LoadingText;
    public Slider LoadingBarSlider;
    public Text LoadingBarPercentageText;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the screen awake during loading. Nothing here sets it back afterwards.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        LoadingBarSlider.value = 0;

        StartCoroutine(LoadHomeScene());
    }

    IEnumerator LoadHomeScene()
    {
        // The Application loads the Scene in the background at the same time as the current Scene.
        //This is particularly good for creating loading screens. You could also load the Scene by build //index.
        yield return null;

        //Begin to load the Scene you specify
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Home");
        //Don't let the Scene activate until you allow it to
        asyncOperation.allowSceneActivation = false;
        
        while (!asyncOperation.isDone) //When the load is still in progress, output the Text and progress bar
        {
            // progress goes to .9
            // // Sets the level loading to 90%, // devides it into 9 pieces (0.111111111* 9) then we get .99999** and it's pretty much equals .9

            float progress = Mathf.Clamp01(asyncOperation.progress / 0.9f);
            // Adds rather than sets, so the bar advances on its own pace. Once loading reaches
            // 0.9, each pass adds 1. Going from 0 to 99 then takes 99 passes of 0.15 s, about 15
            // s. The slider range must reach 99 or the scene never activates.
            LoadingBarSlider.value += progress;

            // The status lines follow the bar value only, in bands of 15.
            if ((LoadingBarSlider.value >= 0)&&(LoadingBarSlider.value < 15))
            {
                LoadingText.text = "Checking Network Connection";
            }
            else if ((LoadingBarSlider.value >= 15)&&(LoadingBarSlider.value < 30))
            {
                LoadingText.text = "Logging In To Your Profile";
            }
            else if ((LoadingBarSlider.value >= 30) && (LoadingBarSlider.value < 45))
            {
                LoadingText.text = "Loading Saved Game Data";
            }
            else if ((LoadingBarSlider.value >= 45)&&(LoadingBarSlider.value < 60))
            {
                LoadingText.text = "Processing Saved Game Data";
            }
            else if ((LoadingBarSlider.value >= 60)&&(LoadingBarSlider.value < 75))
            {
                LoadingText.text = "Downloading Latest Online Content";
            }
            else if (LoadingBarSlider.value >= 75)
            {
                LoadingText.text = "Loading UI";
            }

            // Example: a slider value of 42.6 shows "43%".
            LoadingBarPercentageText.text = Mathf.RoundToInt(LoadingBarSlider.value) + "%";
            //Activate the Scene when loading is completed
            if (LoadingBarSlider.value >= 99f)
            {
                asyncOperation.allowSceneActivation = true;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }
}
