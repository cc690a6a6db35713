/*
 * Scene tests for nine minigames. Each test resets the world and builds a small object tree under
 * the shared room inside Host.Load. It attaches the minigame component with the shared prize to
 * enable and the lid to delete, then drives clicks, mouse moves and waits through Host and checks
 * the result with AssertWon. Game, Part and AssertWon are the shared builders and check, and room,
 * prize and lid are read from MinigameTests. Each test only works while the child names, nesting
 * and positions it builds match what its component looks up, so a rename on either side breaks the
 * pairing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MinigameTests2
{
	/// <summary>
	/// Each access reads MinigameTests at that moment instead of caching, so the objects set up by
	/// MinigameTests.Room for the current world are the ones used.
	/// </summary>
	static GameObject room { get { return MinigameTests.room; } }
	static GameObject prize { get { return MinigameTests.prize; } }
	static GameObject lid { get { return MinigameTests.lid; } }

	/// <summary>
	/// Runs MinigameTests.Room first, then creates the named game object under room and passes it
	/// to MinigameTests.Sounds. Every call in this class is made inside a Host.Load callback.
	/// </summary>
	static GameObject Game(string name)
	{
		MinigameTests.Room();
		GameObject game = World.Obj(name, room);
		MinigameTests.Sounds(game);
		return game;
	}

	static GameObject Part(GameObject parent, string name, float x = 0, float y = 0, float size = 0)
	{
		// A positive size builds the part with World.Box, and zero or a negative size uses
		// World.Obj. Box always gets Vector3.zero because the next line sets the real position.
		// Tests later read .collider on parts built with a size.
		GameObject go = size > 0 ? World.Box(name, Vector3.zero, parent, size) : World.Obj(name, parent);
		// The x and y offsets are local to parent, and z is always reset to 0, so any part that
		// needs depth must set localPosition again after this call.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static void AssertWon(string game)
	{
		// A win means three things: the game object with that name is gone, the prize is active,
		// and no object named Lid is left.
		Assert.Null(GameObject.Find(game));
		Assert.True(prize.activeSelf);
		Assert.Null(GameObject.Find("Lid"));
	}

	[Fact]
	public void TheHammerStruckAtFullForceRingsTheBell()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Hammer");
			// The later clicks target the game root itself, so the root gets a 50-unit box
			// collider.
			game.AddComponent<BoxCollider>().size = new Vector3(50, 50, 50);
			Part(game, "force").AddComponent<exSprite>();
			exSpriteAnimation hammer = Part(game, "hammer.animation").AddComponent<exSpriteAnimation>();
			hammer.animations.Add(new ex2D.exSpriteAnimClip { name = "zoo.power.hammer.animation", frames = 5 });
			Part(game, "ball").AddComponent<Animation>().AddClip("up", 3f);
			MinigameHammer strike = game.AddComponent<MinigameHammer>();
			strike.EnableObjects = new[] { prize };
			strike.deleteObjects = new[] { lid };
		});
		// Lets the loaded scene run one frame before its children are looked up and input starts.
		Host.Frame();
		exSprite force = game.transform.FindChild("force").GetComponent<exSprite>();
		exSpriteAnimation hammer = game.transform.FindChild("hammer.animation").GetComponent<exSpriteAnimation>();
		// A weak swing: the ball falls back, and a click while it moves is ignored.
		Host.Wait(1f);
		Host.Click(game);
		Host.Wait(0.9f);
		Host.Click(game);
		Assert.False(hammer.IsPlaying("zoo.power.hammer.animation"));
		Host.Wait(1f);
		// A second after the ignored click, the weak swing has still not ended the game.
		Assert.NotNull(GameObject.Find("Hammer"));
		while (force.scale.y < 0.95f) Host.Frame();
		Host.Click(game);
		Host.Wait(2.5f);
		AssertWon("Hammer");
	}

	[Fact]
	public void TurningEveryMaskToItsPlaceOpensTheWall()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Masks");
			// The five masks sit at x = -200, -100, 0, 100 and 200, each as a 30-unit box. The
			// click loop reaches them by child index 0 to 4, so they must be the game's first five
			// children.
			for (int i = 1; i <= 5; i++) Part(game, "mask" + i, -300 + 100 * i, 0, 30).AddComponent<MinigameMasksMask>();
			MinigameMasks masks = game.AddComponent<MinigameMasks>();
			// This component takes the prize as a single object, not an array.
			masks.EnableObjects = prize;
			masks.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// The number of clicks each mask gets, in order: 2, 4, 2, 6 and 4, which is 18 clicks in
		// all, each followed by 0.6 s.
		int[] clicks = { 2, 4, 2, 6, 4 };
		for (int mask = 0; mask < 5; mask++)
			for (int i = 0; i < clicks[mask]; i++)
			{
				Host.Click(game.transform.GetChild(mask).gameObject);
				Host.Wait(0.6f);
			}
		AssertWon("Masks");
		// Winning is also expected to leave a GlobalEffects_Audio object in the scene.
		Assert.NotNull(GameObject.Find("GlobalEffects_Audio"));
	}

	[Fact]
	public void TurningTheMillWheelsUntilEveryArrowPointsRightOpensTheDoor()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Mill");
			// Starting z angles in degrees: the arrows are at 320, 120 and 0, and the circles at
			// 40, 40 and 320, for sets 1 to 3.
			float[] arrows = { 320, 120, 0 }, circles = { 40, 40, 320 };
			for (int i = 1; i <= 3; i++)
			{
				GameObject arrow = Part(game, "arrow" + i);
				arrow.transform.eulerAngles = new Vector3(0, 0, arrows[i - 1]);
				Part(arrow, "in");
				// Each arrow has an in child and an inactive ac child. Pointing at wheel1 is later
				// expected to switch arrow1/ac on.
				Part(arrow, "ac").SetActive(false);
				GameObject circle = Part(game, "circle" + i);
				circle.transform.eulerAngles = new Vector3(0, 0, circles[i - 1]);
				Part(circle, "answer" + i);
				// The wheels are 30-unit boxes at x = -100, 0 and 100.
				Part(game, "wheel" + i, -200 + 100 * i, 0, 30).AddComponent<MinigameMilldoorCircle>();
			}
			MinigameMilldoor mill = game.AddComponent<MinigameMilldoor>();
			mill.enableObjects = new[] { prize };
			mill.deleteObjects = new[] { lid };
		});
		Host.Frame();
		GameObject wheel1 = GameObject.Find("Mill/wheel1");
		Host.Point(wheel1);
		Host.Frame();
		Assert.True(GameObject.Find("Mill/arrow1/ac").activeSelf);
		Host.Click(wheel1);
		Host.Wait(0.6f);
		// Unity's GameObject.Find skips inactive objects, and a missing object converts to false.
		// So this asserts that circle3/answer3 is gone or hidden after a single click on wheel1.
		Assert.False(GameObject.Find("Mill/circle3/answer3"));
		// One click on wheel2 from this state must complete the puzzle.
		Host.Click(GameObject.Find("Mill/wheel2"));
		Host.Wait(0.6f);
		AssertWon("Mill");
		// The win also stores the prize's name under the enableOnStart_tutorial(Clone)_0_
		// PlayerPrefs key.
		Assert.Equal("Prize", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_0_", ""));
	}

	/// <summary>
	/// Starts a new scene with an inactive Letter and a Story OnStrAction for paper_read that
	/// enables the letter. It runs one frame and returns the letter, so callers see whether an
	/// already stored paper_read action switches it on at load.
	/// </summary>
	static GameObject Letter()
	{
		GameObject letter = null;
		World.Play();
		Host.Load(() =>
		{
			letter = World.Obj("Letter", active: false);
			OnStrAction story = World.Obj("Story").AddComponent<OnStrAction>();
			story.actionID = "paper_read";
			story.EnableObjects = new[] { letter };
		});
		Host.Frame();
		return letter;
	}

	[Fact]
	public void InkOnEveryMarkOfThePaperShowsTheMessageAndTheLetterStaysRead()
	{
		World.Fresh();
		// The read state is checked per user key: key_1 is set here, and key_2 is set before the
		// last load below.
		PlayerPrefs.SetString("Active_User_key", "key_1");
		World.Play();
		GameObject game = null;
		// Both prefabs are registered under the names later passed to Resources.Load. The front
		// prefab carries a Renderer.
		Host.RegisterPrefab("front", root => root.AddComponent<Renderer>());
		Host.RegisterPrefab("ink", root => { });
		Host.Load(() =>
		{
			game = Game("Paper");
			game.AddComponent<BoxCollider>().size = new Vector3(600, 600, 10);
			MinigamePaper paper = game.AddComponent<MinigamePaper>();
			// The private fields are set by name. frontPrefab becomes null if the load does not
			// return a GameObject, and flask is a part created under room, not under the game.
			World.Set(paper, "frontPrefab", Resources.Load("front") is GameObject f ? f.transform : null);
			World.Set(paper, "chernilaPrefab", ((GameObject)Resources.Load("ink")).transform);
			World.Set(paper, "flask", Part(room, "flask").transform);
			// This must equal the Story actionID used in Letter for the read state to carry over.
			paper.actionID = "paper_read";
			paper.enableGameObjects = new[] { prize };
			paper.deleteObjects = new[] { lid };
		});
		GameObject.Find("flask").SetActive(false);
		Host.Frame();
		// Fifteen mark offsets. Adding 512 to x and 384 to y turns each into a mouse position, so
		// the first mark -190, -50 becomes 322, 334.
		float[,] marks = { { -190, -50 }, { -170, 55 }, { -90, 150 }, { 0, 180 }, { 130, 150 }, { 205, 50 }, { 205, -50 }, { 140, -140 },
			{ 30, -180 }, { -95, -170 }, { -55, 30 }, { 90, 40 }, { 80, -55 }, { -45, -65 }, { 30, -30 } };
		for (int i = 0; i < 15; i++)
		{
			// For each mark: move, press, hold for one frame, release, then wait 0.8 s.
			Host.MoveMouse(new Vector3(marks[i, 0] + 512, marks[i, 1] + 384, 0));
			Host.MouseDown();
			Host.Frame();
			Host.MouseUp();
			Host.Wait(0.8f);
		}
		Assert.True(prize.activeSelf);
		Assert.Null(GameObject.Find("Lid"));

		// After a restart the letter loads active for key_1, so the paper_read action was stored.
		// With Active_User_key switched to key_2 before the next load it stays inactive.
		World.Restart();
		Assert.True(Letter().activeSelf);
		World.Restart();
		PlayerPrefs.SetString("Active_User_key", "key_2");
		Assert.False(Letter().activeSelf);
	}

	[Fact]
	public void TheRodCatchesTheCoinInTheWellAndBringsItUp()
	{
		World.Fresh();
		World.Play();
		GameObject game = null, rod = null;
		Host.Load(() =>
		{
			game = Game("Well");
			// rodHi is a 20-unit trigger at y 500, and the coin is a 10-unit box just below it at
			// 475.
			rod = Part(game, "rodHi", 0, 500, 20);
			rod.collider.isTrigger = true;
			Part(game, "goldcoin", 0, 475, 10).AddComponent<exSprite>().gameObject.AddComponent<Renderer>();
			GameObject catcher = Part(game, "rodCatcher");
			Part(catcher, "opened");
			Part(catcher, "closed");
			Part(Part(game, "Bounds"), "0", 0, 1130, 10);
			Part(game, "-1", 0, 520, 10);
			GameObject buttons = Part(game, "buttons");
			foreach (string b in new[] { "Up", "Down", "Left", "Right" })
			{
				// Up is placed at -300, 300, Down at 300, -300, and Left and Right both at 300,
				// 300. Only Up and Down are clicked.
				GameObject button = Part(buttons, b, b == "Up" ? -300 : 300, b == "Down" ? -300 : 300, 30);
				Part(button, "ac");
				Part(button, "in");
				Part(button, "pr");
				button.AddComponent<MinigameWellButton>();
			}
			MinigameWell well = game.AddComponent<MinigameWell>();
			well.enableObject = prize;
			well.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// The catcher has not closed before any move.
		Assert.False(GameObject.Find("Well/rodCatcher/closed"));
		// Clicks Down up to 20 times, 0.3 s apart, and stops as soon as rodCatcher/closed can be
		// found.
		for (int i = 0; i < 20 && !GameObject.Find("Well/rodCatcher/closed"); i++)
		{
			Host.Click(GameObject.Find("Well/buttons/Down"));
			Host.Wait(0.3f);
		}
		// Once the catcher closes, the coin sits under rodCatcher with its Renderer disabled, and
		// the Bounds/0 collider is turned off.
		Assert.False(GameObject.Find("Well/rodCatcher/goldcoin").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("Well/Bounds/0").collider.enabled);
		// Clicks Up up to 40 times, 0.3 s apart, until the Well object is gone.
		for (int i = 0; i < 40 && GameObject.Find("Well"); i++)
		{
			Host.Click(GameObject.Find("Well/buttons/Up"));
			Host.Wait(0.3f);
		}
		AssertWon("Well");
		Assert.NotNull(GameObject.Find("GlobalEffects_Audio"));
	}

	[Fact]
	public void TheMagesEarringCaughtOnTheHookAndLandedOnTheTrayEndsTheGame()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Mage");
			Part(game, "rodHi", 0, 600);
			Part(game, "HookBox", 0, 100, 20);
			GameObject earring = Part(game, "earring", 0, 110, 10);
			earring.collider.isTrigger = true;
			earring.AddComponent<MinigameMageEarring>();
			// Part sets z to 0, so localPosition is overwritten to put part 0 at depth 100 while
			// keeping x 9 and y 70.
			Part(game, "0", 9, 70, 10).transform.localPosition = new Vector3(9, 70, 100);
			MinigameMage mage = game.AddComponent<MinigameMage>();
			mage.enableObject = new[] { prize };
			mage.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// After one frame the earring has moved under HookBox. One more frame must end the game.
		Assert.Equal("HookBox", GameObject.Find("Mage/HookBox/earring").transform.parent.name);
		Host.Frame();
		AssertWon("Mage");
		// The deleted lid's name is stored under the DeleteOnStart_tutorial(Clone)_0_ key.
		Assert.Equal("Lid", PlayerPrefs.GetString("DeleteOnStart_tutorial(Clone)_0_", ""));
	}

	[Fact]
	public void ThePedalAndTheThreeContactsDriveTheMagnetThatOpensTheLock()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Magnet");
			GameObject sliders = Part(game, "sliders");
			// The three contacts start at 0, 235, then 145, 0, then 145, -100.
			Part(sliders, "0", 0, 235, 20).AddComponent<MinigameMagnetLockSlider>();
			Part(sliders, "1", 145, 0, 20).AddComponent<MinigameMagnetLockSlider>();
			Part(sliders, "2", 145, -100, 20).AddComponent<MinigameMagnetLockSlider>();
			GameObject left = Part(game, "gearsLeft"), right = Part(game, "gearsRight"), flashes = Part(game, "flashes");
			for (int i = 0; i < 3; i++) Part(left, i.ToString());
			for (int i = 0; i < 7; i++) Part(right, i.ToString());
			for (int i = 0; i < 6; i++) Part(flashes, i.ToString()).SetActive(false);
			foreach (string chain in new[] { "chain1", "chain2" })
			{
				exSpriteAnimation anim = Part(game, "animation." + chain).AddComponent<exSpriteAnimation>();
				// Both chain clips are set as the default and set to play automatically, with no
				// click needed.
				anim.animations.Add(new ex2D.exSpriteAnimClip { name = "minigame.machine." + chain + ".animation", frames = 10 });
				anim.defaultAnimation = anim.animations[0];
				anim.playAutomatically = true;
			}
			GameObject handle = Part(game, "animation.handle", -300, -300, 40);
			handle.AddComponent<exSpriteAnimation>().animations.Add(new ex2D.exSpriteAnimClip { name = "minigame.machine.pedal.animation", frames = 3 });
			handle.AddComponent<MinigameMagnetLockHandle>();
			Part(game, "bolt", -230, 0);
			MinigameMagnetLock magnet = game.AddComponent<MinigameMagnetLock>();
			magnet.enableObjects = prize;
			magnet.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// The contacts are clicked in the order 0, 1, 1, 2. Afterwards slider 0 is at y 250, 15
		// above its start, and slider 1 is at x 175, 30 right of its start, even though it was
		// clicked twice.
		foreach (string contact in new[] { "0", "1", "1", "2" }) Host.Click(GameObject.Find("Magnet/sliders/" + contact));
		Assert.Equal(250f, GameObject.Find("Magnet/sliders/0").transform.localPosition.y);
		Assert.Equal(175f, GameObject.Find("Magnet/sliders/1").transform.localPosition.x);
		// Clicks the pedal up to 60 times, 0.3 s apart, until the Magnet object is gone.
		for (int i = 0; i < 60 && GameObject.Find("Magnet"); i++)
		{
			Host.Click(GameObject.Find("Magnet/animation.handle"));
			Host.Wait(0.3f);
		}
		AssertWon("Magnet");
		Assert.NotNull(GameObject.Find("GlobalEffects_Audio"));
	}

	[Fact]
	public void TheCannonShotWithTheLitFuseHitsTheSunAndEndsThePuzzle()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Cannon");
			foreach (string part in new[] { "tree", "umbrellainhand", "handumbrella", "handfire2", "handfire1" }) Part(game, part);
			Part(game, "nutPlace1", -150, -200);
			Part(game, "nutPlace2", 100, -250);
			GameObject clouds = Part(game, "clouds", 0, 250, 60);
			Part(clouds, "zeus.bolt");
			Part(clouds, "flashPlace", 0, -200);
			Part(game, "storm", -460, 250);
			GameObject ball = Part(game, "cannonball");
			ball.transform.localPosition = new Vector3(0, -100, -46);
			ball.AddComponent<Animation>().AddClip("cannonball0", 5f);
			ball.GetComponent<Animation>().AddClip("cannonballReturn", 1f);
			Part(Part(game, "sun", 0, -41), "target");
			Part(game, "wind", 300, 300, 30).AddComponent<exSprite>();
			// The six touch targets are 30-unit boxes at the given x, y positions.
			foreach (var touch in new[] { ("nut", -200f, -200f), ("dirt", 100f, -250f), ("umbrella", -250f, 0f), ("fireontree", 0f, -41f), ("cannon", -300f, -300f), ("cannoneer", -350f, -100f) })
				Part(game, touch.Item1, touch.Item2, touch.Item3, 30);
			// Runs after every child exists, so clouds, wind and the six touch targets, all built
			// with a size, are candidates for the touchable component.
			foreach (Transform child in game.transform)
				if (child.collider) child.gameObject.AddComponent<MinigameCannonTouchableObject>();
			MinigameCannon cannon = game.AddComponent<MinigameCannon>();
			cannon.enableObjects = new[] { prize };
			cannon.deleteObjects = new[] { lid };
		});
		Host.Frame();
		// The order of clicks is the solution sequence. The checks in between confirm that tree,
		// fireontree, umbrellainhand and handfire2 can still be found at those points.
		Click("cannon", 0.5f);
		Click("nut", 0.1f);
		Click("dirt", 0.1f);
		Click("wind", 3f);
		Assert.True(GameObject.Find("Cannon/tree"));
		Click("wind", 3f);
		Click("clouds", 1f);
		Assert.True(GameObject.Find("Cannon/fireontree"));
		Click("umbrella", 0.1f);
		Click("cannoneer", 0.1f);
		Assert.True(GameObject.Find("Cannon/umbrellainhand"));
		Click("fireontree", 0.1f);
		Click("cannoneer", 0.1f);
		Assert.True(GameObject.Find("Cannon/handfire2"));
		Click("wind", 3f);
		Click("cannoneer", 5f);
		AssertWon("Cannon");
		Assert.Equal("Lid", PlayerPrefs.GetString("DeleteOnStart_tutorial(Clone)_0_", ""));
	}

	/// <summary>
	/// Clicks Cannon/part and then waits the given seconds. Only the cannon test uses it.
	/// </summary>
	static void Click(string part, float wait)
	{
		Host.Click(GameObject.Find("Cannon/" + part));
		Host.Wait(wait);
	}

	/// <summary>
	/// Parses the number after the first slash and drops trailing o characters, so 3/7o gives 7 and
	/// 0/10 gives 10. An m suffix is not stripped, and the callers pass only dealer o cards and
	/// unsuffixed hand cards.
	/// </summary>
	static int Value(string card) { return int.Parse(card.Substring(card.IndexOf('/') + 1).TrimEnd('o')); }

	[Fact]
	public void BeatingTheDealerThreeTimesOpensTheThreeLocks()
	{
		World.Fresh();
		World.Play();
		GameObject game = null;
		Host.Load(() =>
		{
			game = Game("Cards");
			Part(game, "ramka");
			// The deck is four suits of 2 to 10, which is 36 cards, parked at y -1000.
			GameObject cards = Part(game, "cards", 0, -1000);
			for (int s = 0; s < 4; s++)
			{
				GameObject suit = Part(cards, s.ToString());
				for (int n = 2; n <= 10; n++) Part(suit, n.ToString());
			}
			GameObject places = Part(game, "CardPlaces");
			// Six hand places at x -250 to 250 and y -300, each a clickable 40-unit box.
			for (int i = 0; i < 6; i++) Part(places, i.ToString(), -250 + 100 * i, -300, 40).AddComponent<MinigameCardsCardPlace>();
			GameObject fields = Part(game, "fields");
			// Eight fields at x -350 to 350. Each has an inactive window1, a window2, and an
			// inactive m and o variant of every card.
			for (int i = 0; i < 8; i++)
			{
				GameObject field = Part(fields, i.ToString(), -350 + 100 * i, 100);
				Part(field, "window1").SetActive(false);
				Part(field, "window2");
				for (int s = 0; s < 4; s++)
				{
					GameObject suit = Part(field, s.ToString());
					for (int n = 2; n <= 10; n++)
					{
						Part(suit, n + "m").SetActive(false);
						Part(suit, n + "o").SetActive(false);
					}
				}
				field.AddComponent<MinigameCardsFieldPlace>();
			}
			GameObject nums = Part(game, "NumPlaces");
			for (int i = 0; i < 4; i++)
			{
				GameObject num = Part(nums, i.ToString());
				foreach (string digit in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "00", "20" }) Part(num, digit);
				num.AddComponent<MinigameCardsNumPlace>();
			}
			GameObject board = Part(game, "scoreboard");
			for (int i = 0; i < 3; i++) { Part(board, "up" + i); Part(board, "down" + i); }
			GameObject locks = Part(game, "locks");
			for (int i = 0; i < 3; i++) Part(locks, i.ToString());
			MinigameCards play = game.AddComponent<MinigameCards>();
			play.EnableObjects = new[] { prize };
			play.deleteObjects = new[] { lid };
		});
		// Plays up to six rounds while the Cards object exists. A round waits 1 s, reads the
		// dealer and the hand from the scene, clicks a winning pick, then waits 5 s.
		for (int round = 0; round < 6 && GameObject.Find("Cards"); round++)
		{
			Host.Wait(1f);
			int[] dealer = new int[4];
			for (int f = 4; f < 8; f++)
				foreach (Transform suit in GameObject.Find("Cards/fields/" + f).transform)
					foreach (Transform card in suit)
						if (card.name.EndsWith("o") && card.gameObject.activeSelf) dealer[f - 4] = Value(suit.name + "/" + card.name);
			int[] hand = new int[6];
			for (int i = 0; i < 6; i++)
			{
				Vector3 place = GameObject.Find("Cards/CardPlaces/" + i).transform.position;
				foreach (Transform suit in GameObject.Find("Cards/cards").transform)
					foreach (Transform card in suit)
						if (card.position == place) hand[i] = Value(suit.name + "/" + card.name);
			}
			// The first target is the sum of fields 4 and 5, and the second is the sum of fields 6
			// and 7.
			int[] pick = Pick(hand, dealer[0] + dealer[1], dealer[2] + dealer[3]);
			foreach (int i in pick) Host.Click(GameObject.Find("Cards/CardPlaces/" + i));
			Host.Wait(5f);
		}
		AssertWon("Cards");
	}

	// Two cards that beat the first dealer pair, then two others that beat the second.
	static int[] Pick(int[] hand, int first, int second)
	{
		// Tries all 6×6×6×6 = 1296 ordered index tuples and returns the first with four distinct
		// indices where each pair's sum strictly beats its target. For example, hand 2, 3, 9, 10,
		// 4, 5 against 12 and 8 gives 1, 3, 0, 2, because 3+10 = 13 and 2+9 = 11.
		for (int a = 0; a < 6; a++)
			for (int b = 0; b < 6; b++)
				for (int c = 0; c < 6; c++)
					for (int d = 0; d < 6; d++)
						if (new HashSet<int> { a, b, c, d }.Count == 4 && hand[a] + hand[b] > first && hand[c] + hand[d] > second)
							return new[] { a, b, c, d };
		// With no winning split it falls back to the first four places.
		return new[] { 0, 1, 2, 3 };
	}
}
