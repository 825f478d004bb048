/*
 * Sound on/off toggle. The flag lives in the user state; every refresh swaps the two icons, sets
 * the global volume to 1 or 0 and saves the state.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using DorteTroUtils;

public class SoundButtonView : View
{

	[Inject]
	public UserState userState { get; set; }
	[Inject]
	public StorageService storage { get; set; }

	public GameObject onIcon;
	public GameObject offIcon;
	public AudioSource clickSound;

	public void Init ()
	{
		UpdateSoundButton ();
	}

	public void OnSoundClick ()
	{
		clickSound.Play ();
		// The click sound plays before the flag flips and the volume changes.
		userState.soundIsOn = !userState.soundIsOn;
		UpdateSoundButton ();
	}

	private void UpdateSoundButton ()
	{ 
		onIcon.SetActive (userState.soundIsOn);
		offIcon.SetActive (!userState.soundIsOn);
		SoundManager.SetVolume (userState.soundIsOn ? 1 : 0);
		// Saving here means both Init and every toggle persist the state.
		storage.Save (userState);
	}
}
