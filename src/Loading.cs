/*
 * Once Release is called and the object is active, loads sceneName in the background with
 * activation held back. A displayed percentage rises by a random 8 to 40 points per second,
 * independent of the real load progress. When the percentage reaches 100, a delayed check lets the
 * scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public string sceneName;

    private AsyncOperation async;
    private bool loadStarted = false;

    private float time = 0;
    private float percentage = 0;

    public Text loadingText;
    public Image loadingBar;

    private bool loading = false;

    public void Release()
    {
        loading = true;
    }

    private void Update()
    {
        if (gameObject.activeSelf && loading)
        {
            // Restores the normal time scale, since a zero scale would freeze both the percentage
            // and the scaled waits in EndLoading.
            if (Time.timeScale != 1)
            {
                Time.timeScale = 1;
            }

            if (loadingBar)
            {
                loadingBar.fillAmount = percentage / 100f;
            }

            if (loadingText)
            {
                loadingText.text = ((int)percentage).ToString() + " %";
            }

            if (!loadStarted)
            {
                StartCoroutine(BeginLoading(sceneName));
                loadStarted = true;
            }
           

            if (loadStarted)
            {
                if (percentage < 100f)
                {
                    // The percentage may overshoot 100 for one frame, and the next frame clamps
                    // it.
                    percentage += Random.Range(8f, 40f) * Time.deltaTime;
                }
                else
                {
                    percentage = 100f;
                }

                // Starts a new EndLoading every frame; each waits 0.4 s in total, so activation
                // follows about 0.4 s after the percentage reaches 100.
                StartCoroutine(EndLoading());
            }
        }
    }

    IEnumerator BeginLoading(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        async.allowSceneActivation = false;
        yield return async;
    }

    IEnumerator EndLoading()
    {
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.3f);

        if (async != null)
        {
            if (percentage >= 100f) async.allowSceneActivation = true;
        }
    }

    public float GetProgress()
    {
        return percentage;
    }
}
