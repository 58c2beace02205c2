using System;
using System.IO;
using UnityEngine;

/// <summary>
/// What the start sets up before the first scene: the settings (pointed at the sample files beside the
/// stand-ins unless they are set already), the stand-in services, and the scene and prefab builders.
/// </summary>
public static class Startup
{
	public static void Init()
	{
		string root = Path.GetDirectoryName(Application.dataPath);
		Default("FACEBOOK_STANDIN", Path.Combine(root, "stubs", "Facebook", "facebook-standin.json"));
		Default("PARSE_STANDIN", Path.Combine(root, "stubs", "Parse", "parse-standin.json"));
		Default("PARSE_SERVER_URL", "http://localhost:1337/parse");
		string parseUrl = Environment.GetEnvironmentVariable("PARSE_SERVER_URL");
		if (!string.IsNullOrEmpty(parseUrl))
			ParseUtils.baseURL = parseUrl;
		Facebook.Unity.FacebookStandIn.Start();
		Parse.ParseStandIn.Start();
		Scenes.Register();
		BattleScenes.Register();
	}

	static void Default(string setting, string value)
	{
		if (Environment.GetEnvironmentVariable(setting) == null)
			Environment.SetEnvironmentVariable(setting, value);
	}
}
