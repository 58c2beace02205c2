using System.Collections.Generic;
using Facebook.MiniJSON;

public static class FacebookUtils
{
	/// <summary>
	/// The text fields of a /me profile response ("id", "first_name", ...); anything that is not
	/// a JSON object gives an empty profile.
	/// </summary>
	public static Dictionary<string, string> DeserializeJSONProfile(string rawResult)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		Dictionary<string, object> json = Json.Deserialize(rawResult) as Dictionary<string, object>;
		if (json == null)
			return profile;

		foreach (KeyValuePair<string, object> field in json)
		{
			if (field.Value is string)
				profile[field.Key] = (string)field.Value;
		}
		return profile;
	}
}
