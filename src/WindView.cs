/*
 * Shows a gust from one side, chosen at random with equal odds for left and right, and hides both
 * sides again after 10 seconds.
 */
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;

public class WindView : View
{
    public GameObject windLeft;
    public GameObject windRight;

	public WindView()
    {
	}

    public void Hide()
    {
        windLeft.SetActive(false);
        windRight.SetActive(false);
    }

    public void Activate()
    {
        var isLeft = Random.Range(0, 2) == 0;
        if (isLeft)
        {
            windLeft.SetActive(true);
        }
        else
        {
            windRight.SetActive(true);
        }
        StartCoroutine(StartWind());
    }

    private IEnumerator StartWind()
    {
        // This is a scaled-time wait, so it does not advance while Time.timeScale is 0.
        yield return new WaitForSeconds(10);
        Hide();
    }


    public void OnGameOver()
    {
        if(gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }
}
