/*
 * Marks the stored highscore in the world by moving this object to that height, and plays a sound
 * and confetti when a new highscore is reached.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;
using DG.Tweening;

public class HighscoreView : View
{
    #region dependencies
    [Inject]
    public UserState userState                      { get; set; }
    #endregion

    public ParticleSystem confetti;
    public GameObject swag;
    public AudioSource yeahSound;

    public void ShowHighScore()
    {
        swag.SetActive(true);
        float height = userState.highscore;
        transform.position = new Vector3(transform.position.x,  height, transform.position.z);
        // A highscore below 10 gets no marker: the object is destroyed after positioning.
        if(userState.highscore < 10)
        {
            Destroy(gameObject);
        }
    }
    public void Party()
    {
        Debug.LogWarning("Party");
        yeahSound.Play();
        StartCoroutine(Confetti());
    }

    IEnumerator Confetti()
    {
        swag.SetActive(false);
        // Switches the confetti object off and back on after 0.1 s, so it is re-enabled even when
        // it was already active.
        confetti.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        confetti.gameObject.SetActive(true);
    }
}
