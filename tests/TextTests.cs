/*
 * Checks language-dependent text. SetTextID fills a font from a text id and wraps it at
 * charsCount, LoadFroGoogleDocs fills a multiline font, and DisableOnLanguague removes an object
 * depending on the current language.
 */
using UnityEngine;
using Xunit;

public class TextTests
{
	static exSpriteFont Font(string name) { return GameObject.Find(name).GetComponent<exSpriteFont>(); }

	static GameObject Text<T>(string name) where T : Component
	{
		GameObject go = World.Obj(name);
		go.AddComponent<exSpriteFont>();
		go.AddComponent<T>();
		return go;
	}

	[Fact]
	public void TextsShowInTheGamesLanguageWrappedAtTheirWidth()
	{
		World.Fresh();
		GameData.CurrentLang = "en";
		Host.Load(() =>
		{
			Text<SetTextID>("Label").GetComponent<SetTextID>().id_text_1 = "WrongUse1";
			SetTextID wrapped = Text<SetTextID>("Wrapped").GetComponent<SetTextID>();
			wrapped.id_text_1 = "WrongUse1";
			wrapped.charsCount = 10;
			// Under English, onEn removes OnlyRu and onRu leaves OnlyEn in place.
			World.Obj("OnlyRu").AddComponent<DisableOnLanguague>().onEn = true;
			World.Obj("OnlyEn").AddComponent<DisableOnLanguague>().onRu = true;
			Text<LoadFroGoogleDocs>("Doc").GetComponent<LoadFroGoogleDocs>().id_text_1 = "WrongUse3";
		});
		Host.Frame();
		Assert.Equal("That doesn't work here.", Font("Label").text);
		// charsCount 10 breaks the 23-character text into three lines, each at most 10 characters.
		Assert.Equal("That\ndoesn't\nwork here.", Font("Wrapped").text);
		Assert.Null(GameObject.Find("OnlyRu"));
		Assert.NotNull(GameObject.Find("OnlyEn"));
		// The doc text is expected in Russian even with the language set to en, and useMultiline
		// is set.
		Assert.Equal("Ничего не происходит.", Font("Doc").text);
		Assert.True(Font("Doc").useMultiline);
	}
}
