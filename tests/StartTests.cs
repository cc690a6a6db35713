/*
 * Checks start-up. The first scene reads the active profile, its coins and the system language
 * into GameData. The escape key opens the window that fits the current scene, the plugins log
 * their start, and some objects survive a scene change. FirstScene builds the objects a first
 * scene has, and the second test reuses it to check that a click drops the held item.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	static GameObject FirstScene()
	{
		GameObject plugins = null;
		Host.Load(() =>
		{
			World.Camera();
			World.Obj("GameData").AddComponent<GameData>();
			World.Obj("MainData").AddComponent<GetMainData>();
			plugins = World.Obj("PluginManager");
			plugins.AddComponent<PurchaseManager>();
			plugins.AddComponent<PluginsInfo>();
			plugins.AddComponent<GoogleIABEventListener1>();
			plugins.AddComponent<UnlockLevelsManager>();
			World.Obj("AppsFlyer").AddComponent<NewBehaviourScript>();
			World.Obj("AskWin_esc", active: false);
			World.Obj("_OpenInGameMenu", active: false).AddComponent<MenuWindows>();
		});
		return plugins;
	}

	[Fact]
	public void StartReadsTheActiveProfileAndEscapeOpensTheRightWindow()
	{
		World.Fresh();
		PlayerPrefs.SetString("Active_User", "Anna");
		PlayerPrefs.SetInt("Active_User_num", 2);
		PlayerPrefs.SetString("Active_User_key", "key_3");
		PlayerPrefs.SetInt("key_3_CoinsCount", 4);
		// A Russian system language is expected to select ru.
		Application.systemLanguage = SystemLanguage.Russian;
		FirstScene();
		GameObject menuScene = World.Obj("MainMenu");
		menuScene.AddComponent<IsGamePlay>();
		World.Obj("Profiles").AddComponent<ProfileSelector>();
		World.Obj("Tests").AddComponent<AllTests>();
		Host.Frame();

		Assert.Equal("Anna", GameData.CurrentProfileName);
		Assert.Equal(2, GameData.CurrentProfileNum);
		Assert.Equal("key_3", GameData.PlayerSaveKey);
		Assert.Equal(4, GameData.CoinsCount);
		Assert.Equal("ru", GameData.CurrentLang);

		// While the main menu exists, escape opens the quit question. Without it, escape opens and
		// then closes the in-game menu, with 0.6 seconds between presses.
		Host.Key("escape");
		Assert.True(GameObject.Find("AskWin_esc").activeSelf);

		Object.Destroy(menuScene);
		Host.Wait(0.6f);
		Host.Key("escape");
		Assert.NotNull(GameObject.Find("_OpenInGameMenu"));
		Host.Wait(0.6f);
		Host.Key("escape");
		Assert.Null(GameObject.Find("_OpenInGameMenu"));

		// Within 3.5 seconds each plugin has logged its start.
		Host.Wait(3.5f);
		Assert.True(World.Logged("[Flurry] session FLURRY_API_KEY_FREE"));
		Assert.True(World.Logged("[Flurry] event Try log flurry event"));
		Assert.True(World.Logged("[AppsFlyer] aaa bb"));
		Assert.True(World.Logged("[GoogleIAB] init"));

		Assert.Equal(780, Screen.height);
		// After another scene loads, Profiles is expected to remain and Tests to be gone.
		Host.RegisterScene("Street", () => { });
		Application.LoadLevel("Street");
		Host.Frame();
		Assert.NotNull(GameObject.Find("Profiles"));
		Assert.Null(GameObject.Find("Tests"));
	}

	[Fact]
	public void AClickDropsTheHeldItem()
	{
		World.Fresh();
		FirstScene();
		GameData.atachedObject = "key";
		Host.MouseDown();
		Host.Frame();
		Assert.Equal(string.Empty, GameData.atachedObject);
	}
}
