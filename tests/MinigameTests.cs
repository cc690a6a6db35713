/*
 * Plays each minigame through clicks, drags and waits, and checks what a solved game leaves
 * behind. Room creates the shared room with an inactive prize and an active lid, and stores them
 * in static fields that each test rebuilds. AssertWon expects the prize shown, the lid gone or
 * hidden, the lid saved as disabled, the effects sound present and the minigame flag cleared.
 * Sounds gives a game its sound manager, and Child adds a part at a set world position, clickable
 * on request. Inputs are replayed as fixed click counts, swap lists and move lists that the tests
 * expect to solve the setups built here.
 */
using UnityEngine;
using Xunit;

public class MinigameTests
{
	/// <summary>
	/// Shared by the helpers and the tests; Room must run first in each test's load so these fields
	/// point at that test's objects.
	/// </summary>
	internal static GameObject room, prize, lid;

	// The scene around a minigame: a room with the prize it shows and the lid it takes away.
	internal static void Room()
	{
		room = World.Obj("Room", World.Obj("@Scene"));
		prize = World.Obj("Prize", room, false);
		lid = World.Obj("Lid", room);
	}

	internal static MinigameSoundManager Sounds(GameObject game)
	{
		MinigameSoundManager sounds = game.AddComponent<MinigameSoundManager>();
		sounds.sounds = new[] { (AudioClip)Resources.Load("Sounds/turning_vanes") };
		return sounds;
	}

	static void AssertWon(bool saved = true, bool sound = true)
	{
		Assert.True(prize.activeSelf);
		// lid == null uses Unity's destroyed-object equality, so a deleted lid passes as well as
		// an inactive one.
		Assert.True(lid == null || !lid.activeSelf);
		if (saved) Assert.Equal("Lid", PlayerPrefs.GetString("DisableOnStart__tutorial(Clone)_0_", ""));
		if (sound) Assert.NotNull(GameObject.Find("GlobalEffects_Audio"));
		Assert.False(OpenCloseInventory.MiniGameIsActive);
	}

	static GameObject Child(GameObject parent, string name, Vector3 position, bool click = false)
	{
		// Clickable parts are 30-unit boxes; the position is set again so that plain objects also
		// land on the given point.
		GameObject go = click ? World.Box(name, position, parent, 30) : World.Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	[Fact]
	public void TheFortuneMachineStartsWithItsItemAndDropsTheCoinIntoTheWindow()
	{
		World.Fresh();
		Inventory inventory = World.Play("coin");
		inventory.addItemToInventory(1);
		GameObject machine = null;
		Host.Load(() =>
		{
			Room();
			const string pref = "gadalka.minigame.5.";
			machine = World.Box("Gadalka", new Vector3(0, 300, 0), room, 30);
			Sounds(machine);
			Child(machine, pref + "eyes_fiery", Vector3.zero).SetActive(false);
			Child(machine, pref + "eyes_open", Vector3.zero).SetActive(false);
			Child(machine, pref + "lower_jaw", Vector3.zero);
			Child(machine, pref + "lewer_01", new Vector3(-100, 0, 0), true).AddComponent<GadalkaLeftButton>();
			Child(machine, pref + "lewer_02", new Vector3(100, 0, 0), true).AddComponent<GadalkaRightButton>();
			GameObject mechanism = Child(machine, pref + "mechanizm", Vector3.zero);
			for (int i = 1; i <= 5; i++) Child(mechanism, pref + "pinion" + i, Vector3.zero);
			GameObject coin = Child(mechanism, pref + "cooper", new Vector3(0, 40, 0));
			coin.AddComponent<Animation>().AddClip("coinfall", 1f);
			Gadalka game = machine.AddComponent<Gadalka>();
			game.ActivatorName = "coin";
			game.eyes = World.Obj("eyes", room, false);
			game.EnableSkipGame = World.Obj("Skip", room, false);
			game.EnableObjects = new[] { prize };
			game.disableObjects = new[] { lid };
		});
		Host.Frame();
		Host.Click(machine);
		// Without the coin the machine is expected to ignore the click; Assert.False on a
		// GameObject relies on Unity's bool conversion, which is false for a missing object.
		Assert.False(GameObject.Find("eyes"));
		World.Take("coin");
		Host.Click(machine);
		Assert.True(GameObject.Find("eyes"));
		Assert.Null(GameObject.Find("coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("MiniGame__", 0));
		// The right lever, a 1.2 s wait and then the left lever solve the machine, which is
		// expected to remove its Gadalka component.
		Host.Click(GameObject.Find("gadalka.minigame.5.lewer_02"));
		Host.Wait(1.2f);
		Host.Click(GameObject.Find("gadalka.minigame.5.lewer_01"));
		AssertWon();
		Assert.Null(machine.GetComponent<Gadalka>());
	}

	[Fact]
	public void TheSearcherDraggedOverTheLettersRevealsThemAll()
	{
		World.Fresh();
		World.Play();
		GameObject searcher = null;
		Host.Load(() =>
		{
			Room();
			GameObject game = World.Obj("Gadanie", room);
			Sounds(game);
			for (int i = 1; i <= 4; i++) World.Obj("gadalka.minigame.3.paper_" + i, game);
			// Four targets named 0 to 3 sit at x = -116.36 + 20 * (i + 1), running from -96.36 to
			// -36.36, all at y 38.18.
			for (int i = 0; i < 4; i++) Child(game, i.ToString(), new Vector3(-116.36f + 20 * (i + 1), 38.18f, 0));
			searcher = World.Box("gadalka.minigame.3.searcher", Vector3.zero, game, 30);
			searcher.AddComponent<GadanieSearcher>();
			Gadanie gadanie = game.AddComponent<Gadanie>();
			gadanie.enableObjects = new[] { prize };
			gadanie.disableObjects = new[] { lid };
		});
		Host.Frame();
		Assert.Null(GameObject.Find("gadalka.minigame.3.paper_1"));
		Host.Point(searcher);
		Host.MouseDown();
		// Sixty frames of pointing at the searcher with a zero touch delta; all four papers are
		// expected to be revealed afterwards.
		for (int i = 0; i < 60; i++)
		{
			Host.Point(searcher);
			Host.Touch(new Vector2(0, 0));
		}
		Host.MouseUp();
		Host.Frame();
		Assert.NotNull(GameObject.Find("gadalka.minigame.3.paper_4"));
		AssertWon();
	}

	[Fact]
	public void SwappingTheTillButtonsUntilEveryLineMakesFifteenOpensIt()
	{
		World.Fresh();
		World.Play();
		GameObject till = null;
		Host.Load(() =>
		{
			Room();
			till = World.Obj("Kassa", room);
			Sounds(till);
			for (int n = 1; n <= 9; n++)
			{
				// Buttons 1 to 9 fill a 3 by 3 grid row by row: n = 1 at (-100, 100), n = 5 at (0,
				// 0), n = 9 at (100, -100).
				GameObject button = World.Box(n.ToString(), new Vector3(-100 + 100 * ((n - 1) % 3), 100 - 100 * ((n - 1) / 3), 0), till, 30);
				World.Obj("on", button, false);
				World.Obj("off", button);
				button.AddComponent<KassaButton>();
			}
			GameObject lines = World.Obj("15", till);
			foreach (string line in new[] { "col1", "col2", "col3", "line1", "line2", "line3" })
			{
				GameObject indicator = World.Obj(line, lines);
				World.Obj("on", indicator, false);
				World.Obj("off", indicator);
			}
			Kassa kassa = till.AddComponent<Kassa>();
			kassa.enableObjects = new[] { prize };
			kassa.disableObjects = new[] { lid };
		});
		Host.Frame();
		// Each pair is two clicks that swap those buttons, with 1.1 s after each swap; after the
		// eighth swap line3 is expected to be lit and the game won.
		int[,] swaps = { { 1, 2 }, { 2, 4 }, { 1, 3 }, { 8, 9 }, { 6, 8 }, { 1, 8 }, { 7, 9 }, { 2, 9 } };
		for (int i = 0; i < swaps.GetLength(0); i++)
		{
			Host.Click(till.transform.FindChild(swaps[i, 0].ToString()).gameObject);
			Host.Click(till.transform.FindChild(swaps[i, 1].ToString()).gameObject);
			Host.Wait(1.1f);
		}
		Assert.True(till.transform.FindChild("15/line3/on").gameObject.activeSelf);
		AssertWon();
	}

	[Fact]
	public void TurningTheRingsAndTheClockHandToTheirMarksSolvesThem()
	{
		World.Fresh();
		World.Play();
		GameObject rings = null, clock = null, prize2 = null;
		Host.Load(() =>
		{
			Room();
			GameObject lights = World.Obj("Lights");
			for (int i = 0; i < 4; i++) World.Obj(i.ToString(), lights);
			rings = World.Obj("Circles", room);
			Sounds(rings);
			// Handles 1 to 4 sit at x -200, -100, 0 and 100 as the only children of Circles, so
			// GetChild(ring) reaches handle ring + 1.
			for (int i = 1; i <= 4; i++) World.Box("gadalka.minigame.4.handle_" + i, new Vector3(-300 + 100 * i, 0, 0), rings, 30).AddComponent<Circle>();
			CirclesMinigame circles = rings.AddComponent<CirclesMinigame>();
			prize2 = World.Obj("Prize2", room, false);
			circles.enableObjects = new[] { prize, prize2 };
			circles.disableObjects = new[] { lid };
			clock = World.Obj("Clocks", room);
			Sounds(clock);
			World.Box("gadalka.minigame.2.arrowclock", new Vector3(0, 200, 0), clock, 30).AddComponent<Clock>();
			ClocksMinigame clocks = clock.AddComponent<ClocksMinigame>();
			clocks.enableObjects = new[] { World.Obj("ClockPrize", room, false) };
			clocks.disableObjects = new[] { World.Obj("ClockLid", room) };
		});
		Host.Frame();
		// Click counts per ring, each click followed by 0.6 s; both prizes are then expected to be
		// saved as enableOnStart indices 0 and 1, in list order.
		int[] clicks = { 2, 3, 7, 6 };
		for (int ring = 0; ring < 4; ring++)
			for (int i = 0; i < clicks[ring]; i++)
			{
				Host.Click(rings.transform.GetChild(ring).gameObject);
				Host.Wait(0.6f);
			}
		Assert.NotNull(GameObject.Find("Lights/3"));
		AssertWon();
		Assert.True(prize2.activeSelf);
		Assert.Equal("Prize", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_0_", ""));
		Assert.Equal("Prize2", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_1_", ""));

		for (int i = 0; i < 5; i++)
		{
			Host.Click(clock.transform.GetChild(0).gameObject);
			Host.Wait(0.6f);
		}
		Assert.NotNull(GameObject.Find("ClockPrize"));
		Assert.Null(GameObject.Find("ClockLid"));
	}

	[Fact]
	public void LightingEveryLampOpensTheElectricDoor()
	{
		World.Fresh();
		World.Play();
		GameObject door = null;
		Host.Load(() =>
		{
			Room();
			door = World.Obj("ElectricDoor", room);
			Sounds(door);
			for (int i = 1; i <= 8; i++)
			{
				GameObject lamp = World.Obj("lamp." + i, door);
				foreach (string part in new[] { "lights", "switch1", "switch2", "switch3" }) World.Obj(part, lamp);
				// The button of lamp i sits at x = -450 + 100 * i, from -350 for lamp 1 to 350 for
				// lamp 8.
				World.Box("button", new Vector3(-450 + 100 * i, 0, 0), lamp, 30).AddComponent<ElectricDoorSwitcher>();
			}
			ElectricDoorMinigame game = door.AddComponent<ElectricDoorMinigame>();
			game.SwitchOnSound = (AudioClip)Resources.Load("Sounds/button_click");
			game.enableObjects = new[] { prize };
			game.deleteObjects = new[] { lid };
		});
		Host.Frame();
		Assert.Null(GameObject.Find("ElectricDoor/lamp.2/lights"));
		// Lamps 3, 4 and 5 light the door; the door is expected to be deleted, and AssertWon skips
		// the disable record and the effects sound.
		foreach (int lamp in new[] { 3, 4, 5 })
		{
			Host.Click(door.transform.FindChild("lamp." + lamp + "/button").gameObject);
			Host.Wait(0.3f);
		}
		Assert.Null(GameObject.Find("ElectricDoor"));
		AssertWon(saved: false, sound: false);
	}

	[Fact]
	public void SlidingTheBlocksOntoTheirMarksOpensTheSmithyDoor()
	{
		World.Fresh();
		World.Play();
		GameObject[] blocks = new GameObject[4];
		Vector3[] starts = { new Vector3(80, 0, 0), new Vector3(-70, 0, 0), new Vector3(-174.5f, 130, 0), new Vector3(30, -50, 0) };
		Vector3[] marks = { new Vector3(96.5f, 0, 0), new Vector3(-83.5f, 0, 0), new Vector3(-174.5f, 168.5f, 0), new Vector3(5.5f, -50, 0) };
		string[] lines = { "gor", "gor", "ver", "gor" };
		Host.Load(() =>
		{
			Room();
			GameObject win = World.Obj("WinObject", room);
			GameObject door = World.Obj("Smithy", room);
			BlacksmithdoorMinigame[] games = new BlacksmithdoorMinigame[4];
			for (int i = 0; i < 4; i++)
			{
				blocks[i] = World.Box("block" + (i + 1), starts[i], door, 8);
				games[i] = blocks[i].AddComponent<BlacksmithdoorMinigame>();
				games[i].line = lines[i];
				// Each mark cell sits 5 units further along z than its block's mark and is flagged
				// block = false; its name starts with the block's axis, gor or ver.
				GameObject cell = World.Box(lines[i] + ".cell" + (i + 1), marks[i] + new Vector3(0, 0, 5), door, 8);
				cell.AddComponent<BlacksmithdoorMinigame>().block = false;
			}
			foreach (BlacksmithdoorMinigame game in games)
			{
				game.block_1 = blocks[0].transform;
				game.block_2 = blocks[1].transform;
				game.block_3 = blocks[2].transform;
				game.block_4 = blocks[3].transform;
			}
		});
		Host.Frame();
		Assert.Null(GameObject.Find("WinObject"));
		for (int i = 0; i < 4; i++)
		{
			// Press on the block, point at its cell, hold for 3 s, release; for example block 1
			// goes from (80, 0) to (96.5, 0), and block 3 from y 130 to 168.5.
			Host.Point(blocks[i]);
			Host.MouseDown();
			Host.Frame();
			Host.Point(GameObject.Find(lines[i] + ".cell" + (i + 1)));
			Host.Wait(3f);
			Host.MouseUp();
			Host.Frame();
		}
		Assert.NotNull(GameObject.Find("WinObject"));
	}

	[Fact]
	public void SkippingAMinigameDoesWhatWinningDoesAndStoresIt()
	{
		World.Fresh();
		World.Play();
		GameObject skip = null, junk = null;
		Host.Load(() =>
		{
			Room();
			junk = World.Obj("Junk", room);
			skip = World.Box("Skip", Vector3.zero, room);
			SkipMiniGame game = skip.AddComponent<SkipMiniGame>();
			game.enableObjects = new[] { prize };
			game.disableObjects = new[] { lid };
			game.deleteObjects = new[] { junk };
		});
		Host.Frame();
		// The flag is expected to be set on load while the game runs, and the skip click clears
		// it.
		Assert.True(OpenCloseInventory.MiniGameIsActive);
		Host.Click(skip);
		AssertWon();
		Assert.Null(GameObject.Find("Junk"));
		Assert.Equal("Prize", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_0_", ""));
		Assert.Equal("Junk", PlayerPrefs.GetString("DeleteOnStart_tutorial(Clone)_0_", ""));
	}

	[Fact]
	public void SlidingTheLockBlocksIntoTheOrderThreeTwoFourOneOpensIt()
	{
		World.Fresh();
		World.Play();
		GameObject lockGame = null;
		Vector3[] points = {
			new Vector3(-1000, 200, 0), new Vector3(-900, 200, 0), new Vector3(-800, 200, 0), new Vector3(-700, 200, 0),
			new Vector3(-1000, 100, 0), new Vector3(-800, 100, 0), new Vector3(-1000, 0, 0), new Vector3(-900, 0, 0), new Vector3(-1000, -100, 0) };
		Host.Load(() =>
		{
			Room();
			lockGame = World.Obj("Lock", room);
			Sounds(lockGame);
			GameObject track = World.Obj("points", lockGame);
			for (int i = 0; i < 9; i++) Child(track, "point" + i, points[i]);
			GameObject cubes = World.Obj("cubes", lockGame);
			// Cubes 1 to 4 start on track points 0 to 3, and the handle sits between them at
			// (-850, 50).
			for (int i = 0; i < 4; i++) World.Box((i + 1).ToString(), points[i], cubes, 40).AddComponent<Lock1234Cube>();
			GameObject handle = World.Box("handle", new Vector3(-850, 50, 0), lockGame, 20);
			World.Obj("handle_base", handle);
			handle.AddComponent<Lock1234Circle>();
			Lock1234Minigame game = lockGame.AddComponent<Lock1234Minigame>();
			game.enableObjects = new[] { prize };
			game.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// Each pair is {cube, track point}, and cube 0 means a handle click; the eighteen moves
		// are expected to end with the cubes in the order three, two, four, one.
		int[,] moves = { { 1, 4 }, { 1, 6 }, { 1, 8 }, { 2, 0 }, { 3, 5 }, { 4, 2 }, { 4, 1 }, { 0, 0 }, { 3, 6 }, { 3, 4 },
			{ 1, 6 }, { 1, 7 }, { 0, 0 }, { 1, 2 }, { 1, 3 }, { 4, 2 }, { 2, 1 }, { 3, 0 } };
		for (int i = 0; i < moves.GetLength(0); i++)
		{
			if (moves[i, 0] == 0)
			{
				Host.Click(GameObject.Find("Lock/handle"));
				Host.Wait(0.6f);
				continue;
			}
			GameObject cube = GameObject.Find("Lock/cubes/" + moves[i, 0]);
			Vector3 from = cube.transform.position;
			Host.Point(cube);
			Host.MouseDown();
			Host.Frame();
			Host.Frame();
			Vector3 target = points[moves[i, 1]];
			// The pointer moves by the world offset from the cube to the target point; for
			// example, cube 1 going from point 0 at (-1000, 200) to point 4 at (-1000, 100) is a
			// move of (0, -100).
			Host.MoveMouse(Input.mousePosition + (target - from));
			Host.Wait(0.2f);
			Host.MouseUp();
			Host.Wait(0.2f);
		}
		Assert.Null(GameObject.Find("Lock"));
		Assert.True(prize.activeSelf);
		Assert.Null(GameObject.Find("Lid"));
	}

	[Fact]
	public void TurningTheZodiacPointerToItsSignSolvesIt()
	{
		World.Fresh();
		World.Play();
		GameObject left = null, right = null, pointer = null;
		Host.Load(() =>
		{
			Room();
			GameObject wheel = World.Obj("Zodiac", room);
			pointer = World.Obj("pointer", wheel);
			left = World.Box("btn.left2", new Vector3(-100, 0, 0), wheel);
			right = World.Box("btn.right", new Vector3(100, 0, 0), wheel);
			left.AddComponent<ZodiacButton>().pazl = wheel;
			right.AddComponent<ZodiacButton>().pazl = wheel;
			ZodiacCircle circle = wheel.AddComponent<ZodiacCircle>();
			circle.pointer = pointer.transform;
			circle.winStep = 10;
			circle.enableObjects = new[] { prize };
			circle.disableObjects = new[] { lid };
		});
		Host.Frame();
		// Left turns the pointer by +30 and right by -30, so the pointer goes from 0 to 30, back
		// to 0, then to 330.
		Host.Click(left);
		Assert.Equal(30f, pointer.transform.eulerAngles.z, 1);
		Host.Click(right);
		Host.Click(right);
		Assert.Equal(330f, pointer.transform.eulerAngles.z, 1);
		Assert.False(prize.activeSelf);
		// The third right click reaches 300 and solves the wheel; the later left click is expected
		// to leave the pointer at 300, so the buttons stop turning after the win.
		Host.Click(right);
		AssertWon();
		Assert.Equal("Prize", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_0_", ""));
		Host.Click(left);
		Assert.Equal(300f, pointer.transform.eulerAngles.z, 1);
	}
}
