/*
 * Shows each intro at most once per user. On SHOW_INTRO it records the id in
 * userState.unlockedIntroIds, saves the state, and only then asks the view to display it. Repeated
 * ids are ignored.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System;

public class IntrosMediator : EventMediator
{
    #region dependencies
    [Inject]
    public IntrosView view                       { get; set; }
    [Inject]
    public UserState userState                      { get; set; }
    [Inject]
    public StorageService storage                { get; set; }
    #endregion

    #region life cycle
    public override void OnRegister ()
    {
        base.OnRegister();

        view.Init();
        dispatcher.AddListener("SHOW_INTRO", OnShowIntro);
    }

    private void OnShowIntro(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        string id = (string) evt.data;
        // In a first rhino session a RABBIT request is swapped for RHINO, so the rhino intro is
        // the one shown and recorded.
        if (userState.isFirstSessionRhino && id == IntrosView.RABBIT)
        {
            id = IntrosView.RHINO;
        }

        if (!userState.unlockedIntroIds.Contains(id))
        {
            userState.unlockedIntroIds.Add(id);
            storage.Save(userState);

            view.OnShowIntro(id);
        }
    }

    void OnDestroy()
    {
        dispatcher.RemoveListener("SHOW_INTRO", OnShowIntro);
    }
    #endregion
}
