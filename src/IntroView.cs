/*
 * Preloads the start menu in the background and switches to it after four seconds or on a skip
 * click. The load begins with activation held back; LoadStartMenu releases it, and CheckProgress
 * waits each frame until progress reaches 0.98 before hiding the logo and unloading the intro
 * scene.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine.SceneManagement;

public class IntroView : View
{
    public GameObject logo;
    private AsyncOperation startMenuLoading;

    protected override void Start()
    {
        base.Start();
        startMenuLoading = SceneManager.LoadSceneAsync(SceneNames.StartMenu, LoadSceneMode.Additive);
        startMenuLoading.allowSceneActivation = false;
        StartCoroutine(OpenStartMenu());
    }

    public void OnSkipClick()
    {
        LoadStartMenu();
    }

    IEnumerator OpenStartMenu()
    {
        yield return new WaitForSeconds(4);
        LoadStartMenu();
    }

    private void LoadStartMenu()
    {
        startMenuLoading.allowSceneActivation = true;
        StartCoroutine(CheckProgress());
    }

    IEnumerator CheckProgress()
    {
        while (startMenuLoading.progress < 0.98f)
        {
            yield return new WaitForEndOfFrame();
        }
        logo.SetActive(false);
        SceneManager.UnloadScene(SceneNames.Intro);
    }

}
