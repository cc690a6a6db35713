/*
 * Exercises the hint systems through clicks and time steps. Tutorial builds a hint button, hint
 * map and hint file and a tutorial room whose chest holds hint step 1.0 and whose door follows it,
 * then runs one frame; the other cases build their own scenes. Checks read the marker spawned
 * under the hinted object, AutoHint's static recharge time and Ready flag, PlayerPrefs keys for
 * hint progress and difficulty, SceneHint's static scene lists, and the hint window's text and
 * fade. Difficulty is set through the player_difficult_ pref before a scene is built.
 */
using UnityEngine;
using Xunit;

public class HintTests
{
	/// <summary>
	/// Finds the spawned hint marker by its clone name; callers destroy the previous marker before
	/// asking for a new hint, so this lookup cannot return a stale one.
	/// </summary>
	static GameObject Particle() { return GameObject.Find("HO.hint Particle(Clone)"); }

	static void Tutorial()
	{
		World.Play();
		Host.Load(() =>
		{
			World.HintButton();
			World.Obj("HintMap").AddComponent<HintMap>();
			World.Obj("HintFile").AddComponent<HintFromFile>();
			GameObject room = World.Obj("tutorial", World.Obj("@Scene"));
			FullActions chest = World.Box("tutorial.chest", new Vector3(-200, 0, 0), room).AddComponent<FullActions>();
			// The chest carries hint step 1.0; once it is clicked the saved step becomes 1.1 and
			// the hint moves to the door.
			chest.hintActionIndex = "1.0";
			World.Box("tutorial.door", new Vector3(200, 0, 0), room);
		});
		Host.Frame();
	}

	[Fact]
	public void TheHintPointsAtTheNextStoryStepRechargesAndLeadsToTheNextLocation()
	{
		World.Fresh();
		Tutorial();
		Host.Click(GameObject.Find("HINT_HUD"));
		Assert.Equal("tutorial.chest", Particle().transform.parent.name);
		Host.Wait(0.2f);
		// Compared to zero decimals: 0.2 s after use the recharge reads about 40 s on the default
		// difficulty, and the full-button object is absent until it reaches 0.
		Assert.Equal(40f, AutoHint.TimeToHint, 0);
		Assert.False(GameObject.Find("HINT_HUD/HintFull"));
		Host.Wait(40f);
		Assert.Equal(0f, AutoHint.TimeToHint);
		Assert.NotNull(GameObject.Find("HINT_HUD/HintFull"));

		Host.Click(GameObject.Find("tutorial.chest"));
		// The old marker is destroyed so that Particle finds only the next one.
		Object.Destroy(Particle());
		Host.Frame();
		Host.Click(GameObject.Find("HINT_HUD"));
		Assert.Equal("tutorial.door", Particle().transform.parent.name);
		Assert.Equal("1.1", PlayerPrefs.GetString("CurrentHintAction_", ""));

		Object.Destroy(Particle());
		World.Restart();
		// The second run is on hard; after act 1's hint list is loaded the hint is expected to
		// point at the door again and the button to be ready 0.2 s later.
		PlayerPrefs.SetString("player_difficult_", "hard");
		Tutorial();
		World.Obj("Act1").AddComponent<LoadNewHintList>().ActNum = 1;
		Host.Click(GameObject.Find("Act1"));
		Host.Click(GameObject.Find("HINT_HUD"));
		Assert.Equal("tutorial.door", Particle().transform.parent.name);
		Host.Wait(0.2f);
		Assert.Equal(0f, AutoHint.TimeToHint);
		Assert.True(AutoHint.Ready);
	}

	[Fact]
	public void WithNothingLeftToFindTheHintSaysSoAndTheButtonRechargesByDifficulty()
	{
		World.Fresh();
		PlayerPrefs.SetString("player_difficult_", "hard");
		Tutorial();
		// With the only story object gone there is nothing to point at: no marker appears and a
		// message shows instead.
		Object.Destroy(GameObject.Find("tutorial.chest"));
		Host.Wait(1f);
		Host.Click(GameObject.Find("HINT_HUD"));
		Assert.Null(Particle());
		Host.Wait(1f);
		Assert.Equal("No more hints here.", GameObject.Find("Hint_Text").GetComponent<exSpriteFont>().text);
		Assert.True(GameObject.Find("TextPanel").transform.position.y < 400f);
		// On hard the recharge reads 59 to zero decimals one second after use, against about 40 in
		// the default-difficulty case.
		Assert.Equal(59f, AutoHint.TimeToHint, 0);
	}

	[Fact]
	public void InsideAHiddenObjectSceneTheHintMarksARemainingItem()
	{
		World.Fresh();
		World.Play();
		GameObject hint = null;
		Host.Load(() =>
		{
			World.HogInterface();
			GameObject hogs = World.Obj("_HOGS");
			GameObject hog = World.Obj("rod", hogs);
			World.Box("rod.item", new Vector3(100, 100, 0), hog);
			hogs.AddComponent<ActivateHog>();
			hint = World.Box("HogHintButton", new Vector3(-300, -300, 0));
			GameObject glow = World.Obj("Glow", active: false);
			World.Obj("Spark", glow);
			hint.AddComponent<HogHint>().particle = glow;
			World.Obj("Fix").AddComponent<AutoHintFix>();
		});
		Host.Frame();
		// Loading a hidden-object scene is expected to set hint_chek_status to 1 by the first
		// frame.
		Assert.Equal(1, PlayerPrefs.GetInt("hint_chek_status", 0));
		Host.Click(hint);
		// The glow copy lands on rod.item's position (100, 100) with z set to -500, and the shared
		// AutoHint is no longer ready.
		Assert.Equal(new Vector3(100, 100, -500), GameObject.Find("Glow(Clone)").transform.position);
		Assert.False(AutoHint.Ready);
		Host.Click(hint);
		// A second click while not ready must leave exactly one DeleteOnDontHaveChildrens
		// anywhere.
		Assert.Single(Resources.FindObjectsOfTypeAll(typeof(DeleteOnDontHaveChildrens)));
	}

	[Fact]
	public void SceneHintsKeepTheScenesWithHintsAndForgetTheSceneLeft()
	{
		World.Fresh();
		World.Play();
		GameObject street = null;
		Host.Load(() =>
		{
			World.HintButton();
			World.Obj("First").AddComponent<SceneHint>();
			street = World.Box("street", new Vector3(100, 0, 0));
			street.AddComponent<SceneHint>();
			World.Box("market", new Vector3(0, 100, 0)).AddComponent<SceneHint>();
			World.Box("AddMarket", new Vector3(-100, 0, 0)).AddComponent<AddHintScene>().sceneName = "street";
		});
		// SceneHint keeps static lists of every scene, of the scenes still holding hints and of
		// those in the current scene; street must be in all three.
		Host.Wait(0.2f);
		Assert.Contains(SceneHint.allScenes, s => s.sceneName == "street");
		Assert.Contains(SceneHint.scenesDataList, s => s.sceneName == "street");
		Assert.Single(SceneHint.inCurrentScene, s => s.sceneName == "street");
		Host.Click(GameObject.Find("AddMarket"));
		// AddHintScene adds street again rather than merging, so two entries result.
		Assert.Equal(2, SceneHint.scenesDataList.FindAll(s => s.sceneName == "street").Count);
		Host.Click(street);
		Assert.Equal(1, PlayerPrefs.GetInt("First_enter_in_Scene_street_user:", 0));
		// Leaving the street, which has nothing left to find, takes the street off the list.
		Host.Click(GameObject.Find("market"));
		Assert.DoesNotContain(SceneHint.scenesDataList, s => s.sceneName == "street");
		Assert.Contains(SceneHint.scenesDataList, s => s.sceneName == "market");
		// Turning street off removes it from inCurrentScene, which is then empty.
		street.SetActive(false);
		Assert.Empty(SceneHint.inCurrentScene);
	}

	[Fact]
	public void TheHintWindowFadesInWithItsTextAndOutWhenClosed()
	{
		World.Fresh();
		World.Play();
		GameObject window = null, open = null, close = null;
		Host.Load(() =>
		{
			window = World.Obj("HintWindow");
			World.Obj("HintText", window).AddComponent<exSpriteFont>();
			World.Obj("HintBack", window).AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			open = World.Box("Open", new Vector3(-100, 0, 0));
			ShowHintWindow opener = open.AddComponent<ShowHintWindow>();
			opener.standart = false;
			opener.openWindow = true;
			opener.id_text_1 = "WrongUse1";
			// Each expected line is at most ten characters, "work here." being exactly ten.
			opener.charsOnString = 10;
			close = World.Box("Close", new Vector3(100, 0, 0));
			ShowHintWindow closer = close.AddComponent<ShowHintWindow>();
			closer.standart = false;
			closer.closeWindow = true;
			GameObject tip = World.Obj("Tip", active: false);
			// Tip uses the standard mode, with standart left at its default, and stays inactive
			// until TipButton's FullActions enables it.
			tip.AddComponent<ShowHintWindow>().id_text_1 = "WrongUse2";
			World.Box("TipButton", new Vector3(0, 100, 0)).AddComponent<FullActions>().EnableObjects = new[] { tip };
		});
		Host.Frame();
		Host.Click(open);
		Assert.True(ShowHintWindow.hintWinOpen);
		Assert.Equal("That\ndoesn't\nwork here.", window.transform.GetChild(0).GetComponent<exSpriteFont>().text);
		// 0.5 s later the back sprite is opaque to one decimal, and no AutoUpAlphaFont was added
		// to it.
		Host.Wait(0.5f);
		Assert.Equal(1f, window.transform.GetChild(1).GetComponent<exSprite>().color.a, 1);
		Assert.Null(window.transform.GetChild(1).GetComponent<AutoUpAlphaFont>());
		// Closing fades the back to zero or below and clears the static hintWinOpen flag.
		Host.Click(close);
		Host.Wait(0.5f);
		Assert.True(window.transform.GetChild(1).GetComponent<exSprite>().color.a <= 0f);
		Assert.False(ShowHintWindow.hintWinOpen);

		// A standard window shows itself when its object is first turned on.
		Host.Click(GameObject.Find("TipButton"));
		Host.Frame();
		Assert.True(ShowHintWindow.hintWinOpen);
		Assert.Equal("I can't use it here.", window.transform.GetChild(0).GetComponent<exSpriteFont>().text);
		// No line containing Exception may have been logged during the whole run.
		Assert.False(World.Logged("Exception"));
	}
}
