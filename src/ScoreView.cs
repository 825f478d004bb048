/*
 * Writes the score as text and lets the game-over handler slide the panel off screen.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreView : View {
	
	[Inject]
	public GameModel gameModel{ get; set; }
	
	[Inject]
	public ConfigService config{ get; set; }
	
	public GameObject highscore;
	public Text currentHight;
	
	public void UpdateScore (int newScore)
	{
		currentHight.text = newScore.ToString ();
	}
	
	public void FadeOut ()
	{
		// DOTween moves the panel up 300 world units over one second.
		transform.DOMoveY (transform.position.y + 300, 1f, false);
	}
}
