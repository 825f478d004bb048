/*
 * Shows a blinking finger over the power bar while the shine is visible. The animation starts on
 * the first frame the shine is active and then repeats by itself.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using System.Collections.Generic;

public class TutorialPowerBarView : View {

    public GameObject finger;
    public GameObject shine;

    /// <summary>
    /// Set when the loop starts and never cleared, so Update starts the loop only once.
    /// </summary>
    private bool isPressAnimating;

    protected override void Awake() {
		base.Awake();

        // The finger starts hidden so Update sees it inactive and can start the loop.
        finger.SetActive( false );
    }

    private void Update() {
        // PressAnimation restarts itself, so it is started only once.
        if( shine.activeInHierarchy && !finger.activeInHierarchy && !isPressAnimating ) {
            ShowPressAnimation();
        }
    }

    public void ShowPressAnimation() {
        isPressAnimating = true;
        StartCoroutine( PressAnimation() );
    }

    private IEnumerator PressAnimation() {
        // One cycle lasts four seconds: one second hidden, then three seconds shown. Each cycle
        // starts a new coroutine for the next.
        yield return new WaitForSeconds( 1f );
        finger.SetActive( true );
        yield return new WaitForSeconds( 3f );
        finger.SetActive( false );
        StartCoroutine( PressAnimation() );
    }
}
