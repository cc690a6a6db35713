/*
 * Drives a hidden-object scene and a search scene through clicks and timed waits, then checks the
 * game state they leave. Scene builds a hog of eight clickable items with matching HUD cells, a
 * second hog, and a result screen with flyers and an OK animation. Find clicks a range of those
 * items. The hog test finds items 0 to 2, restarts and rebuilds the scene to check that progress
 * was kept, then finds the rest and presses OK. The search test does the same for two keys and
 * also covers a bonus pickup and a drop gated on a drawer's animation frame.
 */
using UnityEngine;
using Xunit;

public class HogTests
{
	/// <summary>
	/// Name of the hog under test: it is set as the current hog, used as the name of the silhouette
	/// object in each cell, and is the hog the OK button hands in.
	/// </summary>
	const string Hog = "mill.hog.crossbow";

	// The hidden-object scene: eight items to find in the current hog, their cells in the list,
	// and the result screen with its flyers, activator and OK button.
	static void Scene()
	{
		World.Play("crossbow");
		Host.Load(() =>
		{
			World.HogInterface();
			GameObject scene = World.Obj("@Scene");
			World.Obj("State", scene).AddComponent<LoadObjectsState>();
			GameObject hogs = World.Obj("_HOGS", scene);
			// Only the current hog holds the eight items; the other hog gets cart.item so the test
			// can check that an item outside the current hog starts with its collider off.
			GameObject current = World.Obj(Hog, hogs), other = World.Obj("tower.hog.bell", hogs);
			World.Box("cart.item", new Vector3(-400, 300, 0), other);
			GameObject list = World.Obj("List", scene);
			// Cell and item i share x = -350 + 100 * i, so cell0 sits at -350 and cell7 at 350;
			// the cells are at y -330 and the items at y 100.
			for (int i = 0; i < 8; i++)
			{
				GameObject cell = World.Obj("cell" + i, list);
				cell.transform.position = new Vector3(-350 + 100 * i, -330, 0);
				cell.AddComponent<ObjFoundCell>();
				GameObject complete = World.Obj("item" + i + "_complete", cell);
				complete.AddComponent<exSprite>();
				complete.AddComponent<SetFoundObjectCount>();
				// The cell child named after the current hog is the silhouette linked to the item
				// below; the test expects it opaque black before the item is found and white
				// after.
				exSprite silhouette = World.Obj(Hog, cell).AddComponent<exSprite>();
				World.Obj("tower.hog.bell", cell).AddComponent<exSprite>();
				GameObject item = World.Box("item" + i, new Vector3(-350 + 100 * i, 100, 0), current);
				item.AddComponent<exSprite>();
				World.Obj("shadow" + i, item);
				item.AddComponent<ObjInHOScene>().objectInHud = silhouette;
			}
			hogs.AddComponent<ActivateHog>();
			World.Obj("Results").AddComponent<QuestCompletedHOG>();
			GameObject screen = World.Obj("HUD.HOG.resultscreen");
			screen.transform.position = new Vector3(0, 300, 0);
			screen.AddComponent<exSprite>();
			screen.AddComponent<AutoUpAlpha>();
			GameObject reward = World.Obj("reward", screen);
			reward.AddComponent<exSprite>();
			reward.AddComponent<ActivateExitButtonAddObjToInventar>().currentHog = Hog;
			for (int i = 0; i < 8; i++)
			{
				GameObject flyer = World.Obj("flyer" + i, screen);
				flyer.transform.position = new Vector3(-350 + 100 * i, -330, 0);
				flyer.AddComponent<exSprite>();
				flyer.AddComponent<FinalObjFlyHOG>().flyTurn = i;
			}
			GameObject ok = World.Box("HID.HOG.okanim", new Vector3(0, 200, 0));
			// The OK animation starts fully transparent; after the four-second wait the test
			// expects alpha 1 and its collider on.
			ok.AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			ok.AddComponent<exSpriteAnimation>();
			// Pressing OK is expected to hand in item 1 for this hog, remove this hog from the
			// active list, add electric.hog.leg as the last saved hog and set the crossbow_found
			// flag.
			AddItemToInventarAndEnableHOG give = ok.AddComponent<AddItemToInventarAndEnableHOG>();
			give.HOG_Name_Result_1 = Hog;
			give.ObjectID_Result_1 = 1;
			give.EnableHogName_1 = "electric.hog.leg";
			give.EnableFullActionID_1 = "crossbow_found";
			World.Obj("HUD.HOG.okbutton").AddComponent<exSprite>();
			World.Obj("Ok_hog_txt").AddComponent<exSpriteFont>();
			World.Obj("HOG_result_effect");
			World.Obj("Done").AddComponent<OnEnableHOG>();
		});
		Host.Wait(0.2f);
	}

	/// <summary>
	/// The upper bound is exclusive, so Find(0, 3) clicks item0, item1 and item2; the one-second
	/// wait gives each found item time to leave the scene and its cell time to update.
	/// </summary>
	static void Find(int from, int to)
	{
		for (int i = from; i < to; i++) Host.Click(GameObject.Find("item" + i));
		Host.Wait(1f);
	}

	[Fact]
	public void FindingEveryItemOpensTheResultAndOkGivesTheRewardAndTheNextHog()
	{
		World.Fresh();
		Scene();
		Assert.Equal(Hog, GameData.currentHog);
		Assert.True(ActivateHog.HOGActive);
		Assert.False(GameObject.Find("cart.item").collider.enabled);
		Assert.Equal(new Color(0, 0, 0, 1), GameObject.Find("@Scene/List/cell0/" + Hog).GetComponent<exSprite>().color);
		Find(0, 3);
		Assert.Null(GameObject.Find("item0"));
		Assert.NotNull(GameObject.Find("item0_complete"));
		Assert.Equal(Color.white, GameObject.Find("@Scene/List/cell0/" + Hog).GetComponent<exSprite>().color);

		// After the restart the scene is rebuilt from scratch, and the asserts expect items 0 to 2
		// to come back already found and item 3 not, restored from what the first run saved.
		World.Restart();
		Scene();
		Assert.Null(GameObject.Find("item2"));
		Assert.NotNull(GameObject.Find("item2_complete"));
		Assert.Null(GameObject.Find("item3_complete"));
		// Counts updateId raises from here on; finding the last five items and pressing OK is
		// expected to raise it exactly once.
		int events = 0;
		EventManager.updateId += () => events++;
		Find(3, 8);
		Assert.NotNull(GameObject.Find("HUD.HOG.resultscreen"));
		Host.Wait(4f);
		GameObject ok = GameObject.Find("HID.HOG.okanim");
		Assert.True(ok.collider.enabled);
		Assert.Equal(1f, ok.GetComponent<exSprite>().color.a);
		Assert.Equal("fine_hog", GameObject.Find("reward").GetComponent<AudioSource>().clip.name);
		Host.Click(ok);
		Assert.NotNull(GameObject.Find("crossbow"));
		Assert.DoesNotContain(Hog, GameData.activHogs);
		Assert.Contains("electric.hog.leg", GameData.activHogs);
		Assert.Equal(1, PlayerPrefs.GetInt("_crossbow_found", 0));
		Assert.Equal(1, events);
		Assert.Equal("electric.hog.leg", PlayerPrefs.GetString("hog_name_" + (GameData.activHogs.Count - 1) + "_", ""));
	}
}

/// <summary>
/// Searches two keys into their slots under QuestComplited, then checks a bonus pickup that swaps
/// active hogs and a drop gated on a drawer animation.
/// </summary>
public class SearchTests
{
	[Fact]
	public void FoundItemsOpenTheFinalWindowWhosePrizeFliesInAndIsGiven()
	{
		World.Fresh();
		World.Play("lighter", "rope");
		GameData.initActiveHogList();
		GameObject take = null, bonus = null, drop = null;
		exSpriteAnimation drawer = null;
		Host.Load(() =>
		{
			GameObject window = World.Obj("FinalWin");
			window.transform.position = new Vector3(0, 200, 0);
			window.AddComponent<exSprite>();
			take = World.Box("Take", new Vector3(0, 100, 0));
			GameObject prize = World.Obj("Prize", window);
			prize.AddComponent<exSprite>();
			SetActiveObjHOG give = prize.AddComponent<SetActiveObjHOG>();
			give.ObjectID = 1;
			give.activatedButtonColider = take;
			QuestComplited quest = World.Obj("Quest").AddComponent<QuestComplited>();
			quest.objectCount = 2;
			quest.finalWindow = window.transform;
			for (int i = 1; i <= 2; i++)
			{
				GameObject slot = World.Obj("slot" + i);
				slot.transform.position = new Vector3(100 * i, -300, 0);
				World.Obj("slot" + i + "_done", slot, false);
				ObjFound found = slot.AddComponent<ObjFound>();
				found.hidenObject = slot.AddComponent<exSprite>();
				GameObject key = World.Box("key" + i, new Vector3(-100 * i, 0, 0));
				key.AddComponent<exSprite>();
				SearchObj search = key.AddComponent<SearchObj>();
				search.TargetToMove = slot.transform;
				search.objFound = found;
			}
			GameObject flyer = World.Obj("Flyer");
			flyer.transform.position = new Vector3(0, -300, 0);
			flyer.AddComponent<exSprite>();
			flyer.AddComponent<FinalObjFly>().finalWin = window.transform;
			bonus = World.Box("Bonus", new Vector3(300, 0, 0));
			AddItemToInventarOnClick onClick = bonus.AddComponent<AddItemToInventarOnClick>();
			onClick.ObjectID = 2;
			onClick.DisableHogName = "rod";
			onClick.EnableHogName = "whirl";
			// Closer starts inactive and GameObject.Find cannot see inactive objects, so the end
			// of the test reaches its OnEnableHOG through Resources.FindObjectsOfTypeAll and
			// activates it, expecting windowIsOpen to drop.
			World.Obj("Closer", active: false).AddComponent<OnEnableHOG>();
			drop = World.Box("Drop", new Vector3(300, 200, 0));
			drawer = World.Obj("Drawer").AddComponent<exSpriteAnimation>();
			// Three frames put the last frame at index 2, matching animationLastFrameIndex; the
			// test sets that frame before clicking the drop, which is then expected to move down.
			drawer.animations.Add(new ex2D.exSpriteAnimClip { name = "open", frames = 3 });
			SearchObjScript script = drop.AddComponent<SearchObjScript>();
			script.curAnimation = drawer;
			script.animationLastFrameIndex = 2;
		});
		Host.Frame();
		Assert.Equal(new Color(0, 0, 0, 1), GameObject.Find("slot1").GetComponent<exSprite>().color);
		Assert.False(take.collider.enabled);
		Assert.False(drop.collider.enabled);

		Host.Click(GameObject.Find("key1"));
		Host.Click(GameObject.Find("key2"));
		Host.Wait(3f);
		Assert.Null(GameObject.Find("key1"));
		Assert.NotNull(GameObject.Find("slot1_done"));
		Assert.Equal(1f, GameObject.Find("slot2").GetComponent<exSprite>().color.r, 1);
		Assert.NotNull(GameObject.Find("FinalWin"));
		Host.Wait(1f);
		Assert.True(take.collider.enabled);
		Assert.True(GameObject.Find("Prize").GetComponent<exSprite>().enabled);
		Assert.Equal(1, GameData.Items[0]);
		Assert.Equal(0f, GameObject.Find("Flyer").GetComponent<exSprite>().color.a, 1);

		int hogs = GameData.activHogs.Count;
		Host.Click(bonus);
		Host.Frame();
		Assert.Equal(2, GameData.Items[1]);
		Assert.DoesNotContain("rod", GameData.activHogs);
		Assert.Contains("whirl", GameData.activHogs);
		Assert.Equal(hogs, GameData.activHogs.Count);
		Assert.Equal(string.Empty, GameData.currentHog);

		GameData.windowIsOpen = true;
		Host.Frame();
		Assert.True(drop.collider.enabled);
		drawer.SetFrame("open", 2);
		Host.Click(drop);
		Assert.True(drop.transform.position.y < 200f);
		((OnEnableHOG)Resources.FindObjectsOfTypeAll(typeof(OnEnableHOG))[0]).gameObject.SetActive(true);
		Assert.False(GameData.windowIsOpen);
	}
}
