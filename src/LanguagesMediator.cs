/*
 * Language picker mediator: a chosen locale is forwarded on the app dispatcher as CHANGE_LANGUAGE,
 * and both a choice and the back button reopen Settings additively and unload the Languages scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class LanguagesMediator : EventMediator
{
    [Inject]
    public LanguagesView view { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(LanguagesView.LANGUAGE_CHANGED, OnLanguageChanged);
        view.dispatcher.AddListener(LanguagesView.BACK, OnBack);
    }

    void OnLanguageChanged(IEvent evt)
    {
        // LanguagesView sends the locale string as event data, so this cast holds for its
        // LANGUAGE_CHANGED events.
        string newLanguage = (string)evt.data;
        Debug.Log("Language changed: " + newLanguage);

        dispatcher.Dispatch("CHANGE_LANGUAGE", newLanguage);
        OnBack();
    }

    void OnBack()
    {
        SceneManager.LoadScene(SceneNames.Settings, LoadSceneMode.Additive);
        SceneManager.UnloadScene(SceneNames.Languages);
    }
}
