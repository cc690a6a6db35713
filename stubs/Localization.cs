// Stand-in for the localisation package (Language, LanguageCode): texts by key for the current
// language, read from the data files Resources/Languages/<code>.txt (one "key=text" a line).
// A key without a text returns the key itself.
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode { EN, RU }

public static class Language
{
	static LanguageCode? current;
	static Dictionary<string, string> texts;

	internal static void Forget() { current = null; texts = null; }

	public static void SwitchLanguage(LanguageCode code)
	{
		if (current == code && texts != null) return;
		current = code;
		texts = new Dictionary<string, string>();
		var asset = (TextAsset)Resources.Load("Languages/" + code.ToString().ToLowerInvariant(), typeof(TextAsset));
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).TrimEnd('\r');
		}
	}

	public static string Get(string key)
	{
		if (texts == null) SwitchLanguage(Application.systemLanguage == SystemLanguage.Russian ? LanguageCode.RU : LanguageCode.EN);
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
