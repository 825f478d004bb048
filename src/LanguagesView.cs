/*
 * Button handlers for the language list that turn clicks into LANGUAGE_CHANGED events carrying the
 * locale, or BACK events, on the injected dispatcher for the mediator to handle.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class LanguagesView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    public const string LANGUAGE_CHANGED = "LANGUAGE_CHANGED";

    public const string BACK = "BACK";

    public void OnLanguageClick(string locale)
    {
        dispatcher.Dispatch(LANGUAGE_CHANGED, locale);
    }

    public void OnBackClicked()
    {
        dispatcher.Dispatch(BACK);
    }
}
