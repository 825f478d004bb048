/*
 * Settings-screen mediator: it fills the view with the saved language, turns the view's reset
 * event into RESET_USER on the app dispatcher, and on a language change dispatches
 * CHANGE_LANGUAGE, stores and saves the new language in userState, then tells the view to go back.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class SettingsMediator : EventMediator
{
	
    [Inject]
    public SettingsView view{ get; set; }
    [Inject]
    public UserState userState{ get; set; }
    [Inject]
    public StorageService storage{ get; set; }

    public override void OnRegister ()
	{
        view.Init (userState.language);
        view.dispatcher.AddListener ("reset", OnReset);
        view.dispatcher.AddListener("LANGUAGE_CHANGED", OnLanguageChanged);
	}

	void OnReset ()
	{
		dispatcher.Dispatch ("RESET_USER");
	}

    void OnLanguageChanged(IEvent evt)
    {
        string newLanguage = (string)evt.data;
        Debug.Log("Language changed: " + newLanguage);

        dispatcher.Dispatch("CHANGE_LANGUAGE", newLanguage);
        userState.language = newLanguage;
        storage.Save(userState);
        view.OnBackClick();
    }
    
    /// <summary>
    /// Removes exactly the two view listeners added in OnRegister.
    /// </summary>
    private void OnDestroy()
    {
        view.dispatcher.RemoveListener("reset", OnReset);
        view.dispatcher.RemoveListener("LANGUAGE_CHANGED", OnLanguageChanged);
    }

}
