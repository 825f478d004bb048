/*
 * Loads six JSON config arrays from Resources into the injected ConfigService, one field per file
 * under the config folder.
 */
using LitJson;
using strange.extensions.command.impl;
using UnityEngine;

public class InitConfigCommand : EventCommand
{
	[Inject]
	public ConfigService configService { get; set; }
		
	public override void Execute()
	{
		Debug.Log("Init Config");
		LoadConfigFiles();

	}

	private void LoadConfigFiles()
	{
		configService.bricks = LoadConfig("bricks");
		configService.global = LoadConfig("global");
		configService.milestones = LoadConfig("milestones");
		configService.herolevel = LoadConfig("herolevel");
		configService.tutorial = LoadConfig("tutorial");
		configService.sessions = LoadConfig("sessions");
	}

	/// <summary>
	/// Parses the text asset as a JSON array; a missing asset returns null instead of throwing, so
	/// that config field ends up null.
	/// </summary>
	private JsonData[] LoadConfig(string configName)
	{
		TextAsset configText = (TextAsset)Resources.Load("config/" + configName, typeof(TextAsset));
		JsonData[] configData = null;
		
		if (configText != null)
		{
			configData = JsonMapper.ToObject<JsonData[]>(configText.text);
		}

		return configData;
	}
}
