/*
 * Rewards screen where touch drags scroll the camera vertically and towers for bricks the user
 * lacks get a cover. Init scans all RewardTower objects once; Update converts the drag delta from
 * pixels to world units each frame and polls Escape. Leaving destroys every tower, waits for the
 * click sound to finish, then opens the start menu additively and unloads this scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using System.Collections.Generic;
using Lean;
using DG.Tweening;

public class RewardsTowerView : View
{
    [Inject]
    public UserState userState { get; set; }
    public Camera cam;
    bool backButtonPressed;
    public void Init()
    {		
        RewardTower[] rewards = FindObjectsOfType<RewardTower>();
        foreach (RewardTower tower in rewards)
        {
            // Tower names are lowercased before the lookup, so availableBricks entries must be
            // lowercase to match; inactive towers stay uncovered.
            if (tower != null && tower.gameObject.activeInHierarchy && !userState.availableBricks.Contains(tower.name.ToLower()))
            {
                tower.AddCover();
            }
        }
        rewards = null;
    }

    void Update()
    {
        // The pixel delta is scaled to world units and subtracted, so dragging down moves the
        // camera up; e.g. 100 px at 0.05 units per pixel moves 5 units.
        float newY = cam.gameObject.transform.position.y - LeanTouch.DragDelta.y * cam.UnitsPerPixel();
        // Clamped to fixed world bounds of 2.88 and 85.
        newY = Mathf.Clamp(newY, 2.88f, 85f);
        // A zero-duration tween moves the camera at once.
        cam.transform.DOMoveY(newY, 0);
        CheckBackButton();
    }

    public AudioSource clickSound;

    public void OnBack()
    {
        RemoveAllGameObjects();
        clickSound.Play();
        StartCoroutine(LoadNextScene());

    }

    IEnumerator LoadNextScene()
    {
        while (clickSound.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

		SceneManager.LoadScene(SceneNames.StartMenu, LoadSceneMode.Additive);
        SceneManager.UnloadScene(SceneNames.Rewards);
    }

    private void RemoveAllGameObjects()
    {
        RewardTower[] rewards = FindObjectsOfType<RewardTower>();
        foreach (RewardTower tower in rewards)
        {
            Destroy(tower.gameObject);
        }
    }

    void CheckBackButton()
    {
        // The flag lets Escape trigger OnBack only once, even when held across frames.
        if (Input.GetKey(KeyCode.Escape) && !backButtonPressed)
        {
            backButtonPressed = true;
            OnBack();
        }
    }

}
