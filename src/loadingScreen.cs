/*
 * Loads the build index held in scene_no asynchronously once the object starts, and mirrors load
 * progress on the slider each frame.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class loadingScreen : MonoBehaviour
{

    public GameObject loading_Screen;
    public Slider slider;

    public int scene_no;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadAsynchronously(scene_no));

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator loadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        while (!operation.isDone)
        {
            // LoadSceneAsync holds progress at 0.9 until the scene activates, so dividing by 0.9
            // maps it onto 0 to 1; for example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            slider.value = progress;
            yield return null;
        }
    }
}
