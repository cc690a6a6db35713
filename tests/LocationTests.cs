/*
 * Checks that a location prefab keeps its state when the player walks through doors and restarts,
 * and that ResetUserData makes a new game forget that state. Level registers Street and House as
 * prefabs, builds the HUD, fade sprites and a hint window, and places Street under @Scene. Walk
 * and Hint click a button and wait long enough for the load or fade to finish. Doors are also
 * expected to stay shut, and timed loads to wait, while the hint window is open.
 */
using UnityEngine;
using Xunit;

public class LocationTests
{
	// A location as the scenes have it: a door to the other one, its state loader, and objects.
	static void Street(GameObject root)
	{
		LoadScenePrefab door = World.Box("Door", new Vector3(200, 0, 0), root).AddComponent<LoadScenePrefab>();
		door.prefabName = "House";
		World.Obj("State", root).AddComponent<LoadObjectsState>();
		GameObject lamp = World.Obj("Lamp", root);
		World.Obj("Glass", lamp).AddComponent<exSprite>();
		World.Obj("Bench", root);
		World.Obj("Cat", root, false);
		World.Obj("Dog", root, false);
		FullActions button = World.Box("Switch", new Vector3(-200, 0, 0), root).AddComponent<FullActions>();
		// Cat and Bench are found by name under root, so they must be created before the switch;
		// its click enables Cat, disables Bench and closes Lamp.
		button.EnableObjects = new[] { root.transform.FindChild("Cat").gameObject };
		button.DisableObject = new[] { root.transform.FindChild("Bench").gameObject };
		button.CloseWindow = lamp.transform;
		// The story object ties the dog_fed action to showing Dog and removing Crate, which the
		// first test triggers by presetting the saved flag.
		OnStrAction story = World.Obj("Story", root).AddComponent<OnStrAction>();
		story.actionID = "dog_fed";
		story.EnableObjects = new[] { root.transform.FindChild("Dog").gameObject };
		story.DisableObject = new[] { World.Obj("Crate", root) };
		GameObject sign = World.Box("Sign", new Vector3(0, 200, 0), root);
		sign.AddComponent<exSprite>();
		sign.AddComponent<SaveObjectState>();
	}

	static void House(GameObject root)
	{
		World.Box("DoorBack", new Vector3(-200, 0, 0), root).AddComponent<LoadScenePrefab>().prefabName = "Street";
	}

	static void Level()
	{
		Host.RegisterPrefab("Street", Street);
		Host.RegisterPrefab("House", House);
		Host.Load(() =>
		{
			World.Camera();
			World.Obj("FadeObject").AddComponent<exSprite>().color = new Color(0, 0, 0, 0);
			World.Obj("GUI_FADE").AddComponent<exSprite>();
			World.Hud();
			World.Obj("SaveLoad").AddComponent<SaveLoad>();
			GameObject window = World.Obj("HintWindow");
			World.Obj("HintText", window).AddComponent<exSpriteFont>();
			World.Obj("HintBack", window).AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			ShowHintWindow open = World.Box("HintOpen", new Vector3(0, -200, 0)).AddComponent<ShowHintWindow>();
			open.standart = false;
			open.openWindow = true;
			ShowHintWindow close = World.Box("HintClose", new Vector3(100, -200, 0)).AddComponent<ShowHintWindow>();
			close.standart = false;
			close.closeWindow = true;
			GameObject scene = World.Obj("@Scene");
			Street(World.Obj("Street", scene));
		});
		Host.Frame();
	}

	static void Walk(string door)
	{
		Host.Click(GameObject.Find(door));
		Host.Wait(3f);
	}

	static void Hint(string button)
	{
		Host.Click(GameObject.Find(button));
		Host.Wait(0.5f);
	}

	[Fact]
	public void ALocationKeepsItsStateAcrossDoorsAndARestart()
	{
		World.Fresh();
		// With save key key_1 the saved names take that suffix, as in dog_fed_key_1 and
		// Last_Scene_Name_key_1; the second test sets no key and reads names ending in an
		// underscore.
		GameData.PlayerSaveKey = "key_1";
		PlayerPrefs.SetInt("dog_fed_key_1", 1);
		Level();
		Assert.NotNull(GameObject.Find("Dog"));
		Assert.Null(GameObject.Find("Crate"));
		Host.Click(GameObject.Find("Switch"));
		Host.Wait(0.5f);
		// The sign's collider and alpha are changed by hand so that SaveObjectState has a changed
		// state to carry over to the return trip and the restart.
		GameObject.Find("Sign").collider.enabled = false;
		GameObject.Find("Sign").GetComponent<exSprite>().color = new Color(1, 1, 1, 0.25f);
		// A door clicked while the hint window is open stays shut, and opens once it is closed.
		Hint("HintOpen");
		Walk("Door");
		Assert.NotNull(GameObject.Find("Switch"));
		Hint("HintClose");

		Walk("Door");
		Assert.NotNull(GameObject.Find("@Scene/House(Clone)"));
		Assert.Null(GameObject.Find("Switch"));
		Assert.Equal("Street", PlayerPrefs.GetString("Last_Scene_Name_key_1", ""));

		Walk("DoorBack");
		AssertStreetAsLeft();
		Assert.Equal("House", PlayerPrefs.GetString("Last_Scene_Name_key_1", ""));

		World.Restart();
		GameData.PlayerSaveKey = "key_1";
		// The dog flag is cleared before the restart, yet Dog is still expected, so Dog comes back
		// from the saved location state and not from the story action.
		PlayerPrefs.SetInt("dog_fed_key_1", 0);
		Level();
		AssertStreetAsLeft();
	}

	static void AssertStreetAsLeft()
	{
		Assert.Null(GameObject.Find("Lamp"));
		Assert.Null(GameObject.Find("Bench"));
		Assert.NotNull(GameObject.Find("Cat"));
		Assert.NotNull(GameObject.Find("Dog"));
		GameObject sign = GameObject.Find("Sign");
		Assert.False(sign.collider.enabled);
		Assert.Equal(0.25f, sign.GetComponent<exSprite>().color.a);
	}

	[Fact]
	public void ANewGameThroughResetUserDataForgetsTheLocationsState()
	{
		World.Fresh();
		Level();
		Host.Click(GameObject.Find("Switch"));
		Host.Wait(0.5f);
		World.Obj("Reset").AddComponent<ResetUserData>();
		World.Obj("Remember").AddComponent<SaveLoadedPrefab>();
		// The loader is added to an inactive object so its fields are set before Unity runs its
		// Awake and OnEnable, which happen on SetActive(true).
		AutoLoadPrefabByName loader = World.Obj("Auto", active: false).AddComponent<AutoLoadPrefabByName>();
		loader.prefabName = "House";
		loader.TimeToLoad = 0.5f;
		loader.EndGame = true;
		loader.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal("Street", PlayerPrefs.GetString("Last_Scene_Name_", ""));
		// The timed load waits while the hint window is open.
		Hint("HintOpen");
		Assert.NotNull(GameObject.Find("Street"));
		Hint("HintClose");
		Host.Wait(0.2f);
		Assert.Null(GameObject.Find("Street"));
		Assert.Equal("House(Clone)", LoadScenePrefab.currentPrefab);
		Assert.Equal(1, PlayerPrefs.GetInt("GameIsEnd_", 0));

		Walk("DoorBack");
		Assert.NotNull(GameObject.Find("Lamp"));
		Assert.NotNull(GameObject.Find("Bench"));
		Assert.Null(GameObject.Find("Cat"));
	}
}
