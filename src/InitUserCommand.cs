/*
 * Fills the injected UserState from the stored JSON. When storage.Load returns string.Empty, it
 * starts from a new UserState with the system's language and every brick reward id. Finally it
 * dispatches INIT_LANGUAGES.
 */
using System.Reflection;
using LitJson;
using strange.extensions.command.impl;
using UnityEngine;

public class InitUserCommand : EventCommand
{
	[Inject]
	public UserState userState { get; set; }

	[Inject]
	public StorageService storage { get; set; }

	[Inject]
	public ConfigService configService { get; set; }

	public override void Execute()
	{
		Debug.Log("Init User");
		string json = storage.Load();
		UserState source;

		if (json != string.Empty)
		{
			source = JsonMapper.ToObject<UserState>(json);
		}
		else
		{
			source = new UserState();
			source.language = LanguageHelper.Get2LetterISOCodeFromSystemLanguage();
			foreach (string id in configService.GetBrickRewards())
			{
				// Reward ids are stored lowercased, so "Foo" is kept as "foo".
				source.availableBricks.Add(id.ToLower());
			}
		}

		// The bound instance is shared, so it is filled in place rather than replaced.
		foreach (FieldInfo field in typeof(UserState).GetFields())
		{
			// Only the public fields of UserState are copied; properties are not.
			field.SetValue(userState, field.GetValue(source));
		}

		dispatcher.Dispatch("INIT_LANGUAGES");
	}
}
