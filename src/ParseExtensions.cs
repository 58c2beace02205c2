using Parse;
using System.Reflection;

// Reads the non-public SessionToken property of a ParseUser.
public static class ParseExtensions
{

	/// <summary>
	/// If no SessionToken property is found, nprop is null and this throws.
	/// </summary>
	public static string GetSessionToken(this ParseUser user)
	{
		PropertyInfo nprop = typeof(ParseUser).GetProperty ("SessionToken", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
		return (string) nprop.GetValue (user, null);
	}
}
