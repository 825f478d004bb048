using UnityEngine;
using strange.extensions.mediation.impl;
using DorteTroUtils;

/// <summary>
/// The popup's counter is checked and saved on every Init.
/// </summary>
public class MoreAppsPopupView : View {
	[Inject]
	public UserState userState { get; set; }
	[Inject]
	public StorageService storage { get; set; }

	public CallaRio promoButton;
	/// <summary>
	/// Number of counted starts needed before the promo shows.
	/// </summary>
	private const int NEEDED_GAMESTARTS = 5;

	public void Init ()
	{
		gameObject.SetActive (false);

		Debug.Log ("gamestarts: " + userState.gameStarts);
		// Starting from 0, the first five calls raise the counter to 5; the sixth shows the popup
		// and resets it to 0.
		if (userState.gameStarts >= NEEDED_GAMESTARTS) {
			promoButton.SetLocale (userState.language);
			gameObject.SetActive (true);
			userState.gameStarts = 0;
		} else {
			userState.gameStarts++;
		}	
		storage.Save (userState);
	}

	public void OnClose ()
	{
		gameObject.SetActive (false);
	}
}
