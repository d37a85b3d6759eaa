/*
 * Loads scenes through an intermediate "LoadingScene". The static LoadScene stores the target in
 * nextScene. The instance in that scene then loads the target asynchronously while easing a
 * progress bar, and activates it only once the bar is full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;       
using UnityEngine.UI;
using System.Collections;

public class LoadSceneManager : MonoBehaviour
{
    public static string nextScene;

    [SerializeField] Image progressBar;

    private void Start()
    {
        StartCoroutine(LoadScene());
    }

    public static void LoadScene(string sceneName)
    {
        nextScene = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    IEnumerator LoadScene()
    {
        // Waits one frame before starting the load.
        yield return null;

        AsyncOperation op = SceneManager.LoadSceneAsync(nextScene);
        // While activation is held back, progress stops at 0.9.
        op.allowSceneActivation = false;

        float timer = 0f;
        while (!op.isDone)
        {
            yield return null;

            timer += Time.deltaTime;

            if (op.progress < 0.9f)
            {
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, op.progress, timer);
                if (progressBar.fillAmount >= op.progress)
                {
                    timer = 0f;
                }
            }
            else
            {
                // timer keeps growing, and Lerp with t of 1 or more returns exactly 1, so the
                // equality below is reached.
                progressBar.fillAmount = Mathf.Lerp(progressBar.fillAmount, 1f, timer);
                if (progressBar.fillAmount == 1.0f) 
                {
                    op.allowSceneActivation = true; 
                    yield break; 
                }
            }
        }
    }

}
