/*
 * Loads each supported language's JSON text from "languages/<code>" as a key-to-text dictionary
 * into Language, then makes the user's stored language current.
 */
using System.Collections.Generic;
using LitJson;
using strange.extensions.command.impl;
using UnityEngine;

public class InitLanguagesCommand : EventCommand
{
	[Inject]
	public UserState userState { get; set; }

	public override void Execute()
	{
		foreach (string lang in Language.supportedLanguages)
		{
			TextAsset languageText = (TextAsset)Resources.Load("languages/" + lang, typeof(TextAsset));
			Language.Instance().InjectLanguage(lang, JsonMapper.ToObject<Dictionary<string, string>>(languageText.text));
		}

		Language.SetCurrent(userState.language);
	}
}
