/*
 * Checks the inventory bar in two ways. Items picked up in a street scene fly to the bar, a used
 * key leaves it, and both results survive a restart. The bar panel opens, closes and scrolls.
 * Street builds the pickup apple with its fly sprite and a door that takes the key.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
	static void Street()
	{
		GameObject room = World.Obj("Room");
		World.Obj("FlyToHUD").transform.position = new Vector3(2000, -330, 0);
		World.Obj("MovePartiacleToPoint").transform.position = new Vector3(0, -1000, 0);
		World.Obj("pick_item").AddComponent<ParticleRenderer>();
		GameObject apple = World.Box("Apple", new Vector3(100, 0, 0), room);
		apple.AddComponent<exSprite>();
		FullActions pick = apple.AddComponent<FullActions>();
		pick.FadeThisOnClick = true;
		pick.DeleteThisOnFaded = true;
		pick.inventarItemId = 2;
		GameObject fly = World.Obj("AppleFly", room);
		fly.transform.position = new Vector3(100, 0, 0);
		pick.MoveToInventar = fly.AddComponent<exSprite>();
		FullActions door = World.Box("Door", new Vector3(-100, 0, 0), room).AddComponent<FullActions>();
		door.ActivatorName = "key";
		door.OnClick = false;
		door.RemoveActivatorAfterUse = true;
	}

	[Fact]
	public void PickedItemsFlyToTheBarAndTheBarKeepsItsContentAfterARestart()
	{
		World.Fresh();
		// The key is saved as owned before play, so the bar is expected to hold IDs [1, 2] after
		// the apple pickup and [2, 0] after the key is used and the game restarts.
		SaveLoad.SaveInventarItemToPrefs(1, false);
		World.Play("key", "apple");
		Host.Load(Street);
		Host.Frame();
		Assert.False(GameObject.Find("HUD/FindedObjects").transform.FindChild("apple").gameObject.activeSelf);

		Host.Click(GameObject.Find("Apple"));
		Host.Wait(3f);
		Assert.Null(GameObject.Find("AppleFly"));
		Assert.Null(GameObject.Find("Apple"));
		Assert.NotNull(GameObject.Find("apple"));
		Assert.Equal(new[] { 1, 2 }, new[] { GameData.Items[0], GameData.Items[1] });
		Assert.False(GameData.BlockOnObjectFly);

		World.Take("key");
		Host.Click(GameObject.Find("Door"));
		Assert.Null(GameObject.Find("key"));

		World.Restart();
		World.Play("key", "apple");
		Host.Frame();
		Assert.NotNull(GameObject.Find("apple"));
		Assert.Null(GameObject.Find("key"));
		Assert.Equal(new[] { 2, 0 }, new[] { GameData.Items[0], GameData.Items[1] });
	}

	[Fact]
	public void TheBarOpensClosesAndScrollsBetweenItsBorders()
	{
		World.Fresh();
		World.Play();
		GameObject panel = null, tab = null, strip = null, mover = null;
		Host.Load(() =>
		{
			panel = World.Obj("Panel");
			panel.transform.position = new Vector3(0, -400, 0);
			tab = World.Box("Tab", new Vector3(0, -300, 0));
			OpenCloseInventory open = tab.AddComponent<OpenCloseInventory>();
			open.panel = panel.transform;
			open.speed = 200;
			open.left = World.Obj("Left").AddComponent<exSpriteAnimation>();
			open.right = World.Obj("Right").AddComponent<exSpriteAnimation>();
			// The strip is a 100-unit box that its own scroll script moves, with borders at -50
			// and 50.
			strip = World.Box("Strip", new Vector3(0, -200, 0), size: 100);
			InvenPanelToch scroll = strip.AddComponent<InvenPanelToch>();
			scroll.panenl = strip.transform;
			scroll.leftBorder = -50;
			scroll.rightBorder = 50;
			mover = World.Obj("Mover");
			mover.transform.position = new Vector3(0, -330, 0);
			mover.AddComponent<MoveInventoryPanel>();
			World.Obj("GCamera").AddComponent<Camera>();
			World.Box("Frame", new Vector3(300, -200, 0)).AddComponent<InventoryPanel>().panel = strip.transform;
		});
		Host.Wait(1f);
		// Left alone for a second, the panel is expected to rise from -400 to between -295 and
		// -290; a tab click then sends it back down to -400.
		Assert.InRange(panel.transform.position.y, -295f, -290f);
		Host.Click(tab);
		Host.Wait(1f);
		Assert.Equal(-400f, panel.transform.position.y, 0);

		// The expected x values trace the drag: a touch delta of 10 moves the strip to 20 and a
		// further 20 moves it to 60, twice each delta, while one more 20 leaves it at 60.
		Host.Point(strip);
		Host.MouseDown();
		Host.Frame();
		Host.Touch(new Vector2(10, 0));
		Assert.Equal(20f, strip.transform.position.x, 1);
		Host.Touch(new Vector2(20, 0));
		Assert.Equal(60f, strip.transform.position.x, 1);
		Host.Touch(new Vector2(20, 0));
		Assert.Equal(60f, strip.transform.position.x, 1);
		Assert.True(mover.transform.position.x < 0);
		Assert.Equal(-330f, mover.transform.position.y);
		Host.MouseUp();
		Host.Frame();
		Host.Click(GameObject.Find("Frame"));
	}
}
