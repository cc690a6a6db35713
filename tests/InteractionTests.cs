/*
 * Checks click-driven scene widgets by building objects in code, clicking them and asserting the
 * state, saved flags and sounds they leave. The first test uses a chest that reacts to a held
 * item: a wrong item shows a hint and drops the held item, and the key runs the chest's actions. A
 * lid gated on the chest's action ID wakes up a second later. The second test wires many small
 * click components, clicks them all in one pass and checks the results both at once and after a
 * short wait.
 */
using UnityEngine;
using Xunit;

public class InteractionTests
{
	/// <summary>
	/// Adds a window under Room with a sprite child named name + .picture, which becomes its first
	/// child and is the sprite whose alpha the tests read. Room must already exist, because the
	/// window is parented to whatever GameObject.Find returns.
	/// </summary>
	static GameObject Window(string name, bool active)
	{
		GameObject window = World.Obj(name, GameObject.Find("Room"), active);
		World.Obj(name + ".picture", window).AddComponent<exSprite>();
		return window;
	}

	[Fact]
	public void AnItemUsedOnItsObjectRunsTheActionsAndOpensTheGatedOne()
	{
		World.Fresh();
		Inventory inventory = World.Play("key", "apple");
		GameObject room = World.Obj("Room");
		GameObject gem = World.Obj("Gem", room, false), note = World.Obj("Note", active: false);
		GameObject closeUp = Window("CloseUp", false), window = Window("Window", true);
		GameObject chest = World.Box("Chest", new Vector3(0, 100, 0));
		FullActions actions = chest.AddComponent<FullActions>();
		actions.ActivatorName = "key";
		// OnClick is off and the chest is driven by held items: the apple gets a WrongUse hint,
		// and the key runs the actions and, with RemoveActivatorAfterUse, leaves the inventory.
		actions.OnClick = false;
		actions.RemoveActivatorAfterUse = true;
		actions.actionIDFullActionsQuest = "chest_open";
		actions.id_text_1 = "WrongUse1";
		actions.EnableObjects = new[] { gem };
		actions.EnableCloseUp = new[] { closeUp };
		actions.CloseWindow = window.transform;
		actions.playSoundOnClick = (AudioClip)Resources.Load("Sounds/fine_kvest");
		chest.AddComponent<QuestObject>().FinishOnFullAction = true;
		FullActions lid = World.Box("Lid", new Vector3(200, 100, 0)).AddComponent<FullActions>();
		// Lid is gated on chest_open, so clicking it first does nothing; it is expected to enable
		// the note within a second of the chest's action.
		lid.EnableThisOn_ID = "chest_open";
		lid.EnableObjects = new[] { note };
		inventory.addItemToInventory(1);
		inventory.addItemToInventory(2);
		Host.Wait(1f);

		Host.Click(lid.gameObject);
		Assert.False(note.activeSelf);
		World.Take("apple");
		Assert.Equal("apple", GameData.atachedObject);
		Host.Click(chest);
		Assert.Contains(GameObject.Find("Hint_Text").GetComponent<exSpriteFont>().text, new[] { "That doesn't work here.", "I can't use it here.", "Nothing happens." });
		Assert.False(gem.activeSelf);
		Assert.Equal(string.Empty, GameData.atachedObject);

		World.Take("key");
		Host.Click(chest);
		Assert.True(gem.activeSelf);
		Assert.True(closeUp.activeSelf);
		Assert.Contains(2, GameData.Items);
		Assert.DoesNotContain(1, GameData.Items);
		Assert.Null(GameObject.Find("key"));
		Assert.Equal(1, PlayerPrefs.GetInt("_chest_open", 0));
		Assert.True(GameData.QuestCompleted);
		Assert.Equal("fine_kvest", GameObject.Find("FullAction_Audio").GetComponent<AudioSource>().clip.name);
		Host.Wait(1f);
		Assert.True(note.activeSelf);
		// One second on, the closed Window is expected to be destroyed and the close-up faded in
		// with its fade component removed, and both are recorded under tutorial(Clone) index 0.
		Assert.Null(GameObject.Find("Window"));
		Assert.True(closeUp.transform.GetChild(0).GetComponent<exSprite>().color.a >= 1f);
		Assert.Null(closeUp.GetComponent<AutoFadeUpInSceneWindow>());
		Assert.Equal("Gem", PlayerPrefs.GetString("enableOnStart_tutorial(Clone)_0_", ""));
		Assert.Equal("Window", PlayerPrefs.GetString("DeleteOnStart_tutorial(Clone)_0_", ""));
	}

	[Fact]
	public void ClickWidgetsShowHideEnableAndSwapActions()
	{
		World.Fresh();
		World.Play();
		GameObject room = null, picture = null, next = null, door = null, bug = null, vase = null, win = null, bomb = null, gate = null, glow = null, lamp = null;
		exSprite shown = null;
		SetVisibleOnClick reveal = null;
		exSpriteAnimation crack = null;
		OpenWindowGUI opener = null;
		PlayAnimationsListOnClick show = null;
		ChangeFullAction change = null;
		Host.Load(() =>
		{
			room = World.Obj("Room");
			picture = World.Obj("Picture");
			shown = picture.AddComponent<exSprite>();
			next = World.Box("Next", new Vector3(300, 0, 0));
			reveal = World.Box("Reveal", new Vector3(-300, 0, 0)).AddComponent<SetVisibleOnClick>();
			reveal.objToVisible = shown;
			reveal.activateClickObj = next.transform;
			door = World.Obj("Door", active: false);
			World.Box("Opener", new Vector3(-300, 100, 0)).AddComponent<EnableOBJOnClick>().go = door;
			bug = World.Box("Bug", new Vector3(-300, 200, 0));
			bug.AddComponent<DeleteOnClick>();
			vase = World.Box("Vase", new Vector3(0, 200, 0));
			vase.AddComponent<exSprite>();
			crack = World.Obj("Crack").AddComponent<exSpriteAnimation>();
			crack.animations.Add(new ex2D.exSpriteAnimClip { name = "crack", frames = 50 });
			crack.defaultAnimation = crack.animations[0];
			vase.AddComponent<ClicableObject>().animationN = crack;
			win = Window("Win", false);
			opener = World.Box("WinButton", new Vector3(0, -200, 0)).AddComponent<OpenWindowGUI>();
			opener.winName = "Win";
			bomb = World.Obj("Bomb", active: false);
			show = World.Box("Show", new Vector3(300, 200, 0)).AddComponent<PlayAnimationsListOnClick>();
			show.enableObjectOnClick = bomb;
			show.timeToPlayAnimation = 0.2f;
			show.Animations = new[] { crack };
			gate = World.Box("Gate", new Vector3(300, -200, 0));
			// Gate starts without a working collider; the collider switcher names it and, with
			// AutoEx 0.5, the gate is expected to be clickable by the 0.6 s check.
			gate.collider.enabled = false;
			EnableDisableCollider colliders = World.Obj("Colliders").AddComponent<EnableDisableCollider>();
			colliders.Colliders = new[] { "Gate" };
			colliders.enable = true;
			colliders.AutoEx = 0.5f;
			glow = World.Obj("Glow");
			glow.AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			glow.AddComponent<AutoUpAlpha>();
			lamp = World.Box("Lamp", new Vector3(-100, -300, 0));
			FullActions old = lamp.AddComponent<FullActions>();
			FullActions replacement = World.Obj("Replacement").AddComponent<FullActions>();
			replacement.EnableObjects = new[] { World.Obj("Light", room, false) };
			change = World.Box("Switch", new Vector3(100, -300, 0)).AddComponent<ChangeFullAction>();
			change.OnObject = lamp;
			// ChangeFullAction swaps the lamp's own FullActions for the replacement, so after the
			// switch the lamp keeps a single FullActions and clicking it enables Light.
			change.removeScript = old;
			change.AddScript = replacement;
		});
		Host.Frame();
		Assert.Equal(0f, shown.color.a);
		Assert.False(next.collider.enabled);

		Host.Click(reveal.gameObject);
		Host.Click(GameObject.Find("Opener"));
		Host.Click(bug);
		Host.Click(vase);
		Host.Click(opener.gameObject);
		Host.Click(show.gameObject);
		Host.Click(change.gameObject);
		// The switch is clicked before the lamp, so the lamp click runs the replacement actions
		// rather than the removed ones.
		Host.Click(lamp);
		Assert.Equal(1f, shown.color.a);
		Assert.True(next.collider.enabled);
		Assert.Null(GameObject.Find("Reveal"));
		Assert.True(door.activeSelf);
		Assert.Null(GameObject.Find("Bug"));
		Assert.Equal(0f, vase.GetComponent<exSprite>().color.a);
		// Clicking the vase is expected to make it transparent and park it at (-1000, 1000, 0),
		// while its crack animation is checked as playing after the wait.
		Assert.Equal(new Vector3(-1000f, 1000f, 0f), vase.transform.position);
		Assert.True(win.activeSelf);
		Assert.True(GameData.windowIsOpen);
		Assert.True(bomb.activeSelf);
		Assert.True(GameObject.Find("Light").activeSelf);
		Assert.Single(lamp.GetComponents<FullActions>());
		// After 0.6 s the window is expected to have faded in, the bomb enabled by the Show click
		// to be gone, and the glow to have reached full alpha and dropped AutoUpAlpha.
		Host.Wait(0.6f);
		Assert.Equal(1f, win.transform.GetChild(0).GetComponent<exSprite>().color.a);
		Assert.Null(GameObject.Find("Bomb"));
		Assert.True(crack.IsPlaying("crack"));
		Assert.True(gate.collider.enabled);
		Assert.Equal(1f, glow.GetComponent<exSprite>().color.a, 1);
		Assert.Null(glow.GetComponent<AutoUpAlpha>());
	}
}
