/*
 * LoadScenes plays the fade-in animation on fader and loads the named scene in the background,
 * holding activation until loading is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public GameObject fader;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void LoadScenes(string name)
    {
        fader.GetComponent<Animator>().Play("FadePanel - in");
        StartCoroutine(LoadYourAsyncScene(name));
        
    }
    IEnumerator LoadYourAsyncScene(string sceneName)
    {
        // Start an asynchronous operation to load the scene that was passed to the LoadNewScene coroutine.
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneName);

        // While activation is held, Unity stops progress at 0.9, so the loop waits for that value
        // rather than 1.
        asyncOperation.allowSceneActivation = false;

        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        while (asyncOperation.progress < 0.9f)
        {
            // Progress is checked every 1.4 seconds, which gives the fade time to play before the
            // scene switches.
            yield return new WaitForSeconds(1.4f);
        }

        asyncOperation.allowSceneActivation = true;
        // Scene is loaded.
    }
}
