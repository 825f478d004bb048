/*
 * Keeps a row of heart objects in step with the game model's life count, slides the hearts off
 * screen when asked, and passes the A key to an assignable cheat callback.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;
using DG.Tweening;

public class LivesView : View {

	[Inject]
	public GameModel gameModel{ get; set; }
	
	public Heart[] hearts;
	
	public Action cheat;
	
	public void UpdateLives ()
	{
		// Heart i is shown only when i is below the current life count. With 3 hearts and
		// currentLives 2, hearts 0 and 1 are active and heart 2 is not.
		for (int i = 0; i<hearts.Length; i++) {
			hearts [i].active = i < gameModel.currentLives;
		}
	}
	
	public void FadeOut ()
	{
		for (int i = 0; i<hearts.Length; i++) {
			Heart heart = hearts [i];
			// DOTween moves each heart up 300 world units over one second; the false argument
			// turns off snapping to whole numbers.
			heart.transform.DOMoveY (heart.transform.position.y + 300, 1f, false);
		}
	}
	
	private void Update()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			// Invokes whatever handler has been assigned to the public cheat field.
			cheat ();
		}
	}
    
}
