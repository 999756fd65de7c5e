/*
 * Starts loading the "main" scene in the background at Start but holds its activation, then lets
 * it activate once more than 1.8 seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadingScreen : MonoBehaviour
{
    private float start_time = 0;
    private AsyncOperation async;
    void Start()
    {
        this.start_time = Time.time;
        loading();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - this.start_time > 1.8f)
        {
            async.allowSceneActivation = true;
        }
    }
    public void loading()
    {
        this.async = SceneManager.LoadSceneAsync("main");
        this.async.allowSceneActivation = false;
    }
}
