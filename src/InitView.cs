/*
 * Adds the Intro scene on top of this one when started, then destroys this scene's camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;

public class InitView : View
{
    public GameObject cameraObject;

    protected override void Start()
    {
        base.Start();
        SceneManager.LoadScene(SceneNames.Intro, LoadSceneMode.Additive);
        Destroy(cameraObject);
    }
}
