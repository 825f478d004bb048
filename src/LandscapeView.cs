/*
 * On Awake, picks one of four landscape prefabs at random, loads it from Resources under
 * landscape/, and parents it at this view's origin. This replaces any landscape assigned in the
 * scene.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;

public class LandscapeView : View
{
    public GameObject currentLandscape;
    #region properties
    private string[] landscapes;
    #endregion

    public LandscapeView()
    {
        landscapes = new string[]{"Museum", "NewYork", "Kreuzberg", "Hills"};
    }

    protected override void Awake()
    {
        base.Awake();
        if (currentLandscape != null)
        {
            Destroy(currentLandscape);
        }
        // Integer Random.Range excludes the maximum, so index runs from 0 to 3.
        int index = Random.Range(0, landscapes.Length);
        currentLandscape = (GameObject) Instantiate(Resources.Load("landscape/" + landscapes[index]));
        currentLandscape.transform.SetParent(gameObject.transform);
        currentLandscape.transform.localPosition = Vector3.zero;
    }

    public void Hide()
    {
        currentLandscape.SetActive(false);
    }
}
