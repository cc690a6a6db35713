/*
 * Checks that collected pieces combine into one final inventory item. Each case registers item
 * objects with World.Play and builds, inside Host.Load, flying pieces whose FlyToHUD carries an
 * item ID plus the combining component. It then waits 2 s and expects the only nonzero entry in
 * GameData.Items to be the final item. Two cases restart and replay to check that the result is
 * restored from saved state. The knife case instead walks a click sequence through BagQuest,
 * CheeseQuest and ActivateObjOnDragObjFromBag. Flights creates the FlyToHUD and
 * MovePartiacleToPoint objects that each flying setup builds first.
 */
using UnityEngine;
using Xunit;

public class CombiningTests
{
	// A piece that was just picked up: visible, so it flies to the bar at once.
	static GameObject Piece(string name, int id)
	{
		// Each piece hangs under its own holder, for example piece1 under piece1.place.
		GameObject piece = World.Obj(name, World.Obj(name + ".place"));
		piece.AddComponent<exSprite>();
		FlyToHUD fly = piece.AddComponent<FlyToHUD>();
		// ObjectID is the piece's item ID: 1 to 4 for wood, 1 to 3 for cards, 406 for the last
		// mask.
		fly.ObjectID = id;
		fly.alpha = 1;
		fly.TimeToStartFly = 0;
		return piece;
	}

	static void Flights()
	{
		// FlyToHUD is placed at (2000, -330, 0), the same spot the coin tests give their Bag
		// target.
		World.Obj("FlyToHUD").transform.position = new Vector3(2000, -330, 0);
		World.Obj("MovePartiacleToPoint");
	}

	[Fact]
	public void FourWoodPiecesBecomeTheLastItemAndStaySoAfterARestart()
	{
		World.Fresh();
		World.Play("wood1", "wood2", "wood3", "wood4", "sticks", "bundle", "raft");
		Host.Load(() =>
		{
			Flights();
			for (int i = 1; i <= 4; i++)
			{
				// Every piece carries the whole chain of stage IDs: 5, then 6, then 7.
				WoodQ wood = Piece("piece" + i, i).AddComponent<WoodQ>();
				wood.SecondItemId = 5;
				wood.ThirdItemId = 6;
				wood.LastItemId = 7;
			}
		});
		Host.Wait(2f);
		// Zero entries are dropped before comparing, so the four pieces and both middle stages
		// must leave exactly one item, 7.
		Assert.Equal(new[] { 7 }, System.Array.FindAll(GameData.Items, id => id != 0));
		World.Restart();
		// No Host.Load follows the restart: only saved state is there to bring item 7 back after
		// one frame.
		World.Play("wood1", "wood2", "wood3", "wood4", "sticks", "bundle", "raft");
		Host.Frame();
		Assert.Equal(new[] { 7 }, System.Array.FindAll(GameData.Items, id => id != 0));
	}

	[Fact]
	public void ThreeCardsBecomeTheLastCard()
	{
		World.Fresh();
		World.Play("card1", "card2", "card3", "pair", "deck");
		Host.Load(() =>
		{
			Flights();
			for (int i = 1; i <= 3; i++)
			{
				// Cards are named card1.found to card3.found, each under its own .place holder;
				// the stages run 4, then 5.
				CardsQ card = Piece("card" + i + ".found", i).AddComponent<CardsQ>();
				card.SecondItemId = 4;
				card.LastItemId = 5;
			}
		});
		Host.Wait(2f);
		Assert.Equal(new[] { 5 }, System.Array.FindAll(GameData.Items, id => id != 0));
	}

	[Fact]
	public void FiveMasksBecomeOneAndStaySoAfterARestart()
	{
		World.Fresh();
		// Masks 402 to 405 are saved before play, so 406, carried by the picked-up piece, is the
		// only one of the five still to be found.
		for (int id = 402; id <= 405; id++) SaveLoad.SaveInventarItemToPrefs(id, false);
		string[] names = { "mask402", "mask403", "mask404", "mask405", "mask406", "mask407" };
		World.Play(names);
		// IDs follow the name order: mask402 gets 402, up to mask407 with 407, the combined mask
		// expected at the end.
		for (int i = 0; i < names.Length; i++) GameObject.Find(names[i]).GetComponent<InventaryItem>().ID = 402 + i;
		Host.Load(() =>
		{
			Flights();
			// InventMasks is given masks 402 to 406; mask407 is not assigned to it.
			InventMasks masks = World.Obj("Masks").AddComponent<InventMasks>();
			masks.mask_402 = GameObject.Find("mask402");
			masks.mask_403 = GameObject.Find("mask403");
			masks.mask_404 = GameObject.Find("mask404");
			masks.mask_405 = GameObject.Find("mask405");
			masks.mask_406 = GameObject.Find("mask406");
			Piece("mask.found", 406);
		});
		Host.Wait(2f);
		Assert.Equal(new[] { 407 }, System.Array.FindAll(GameData.Items, id => id != 0));
		World.Restart();
		World.Play(names);
		// IDs are assigned again after replaying, as before the first run, before the single frame
		// that must restore 407.
		for (int i = 0; i < names.Length; i++) GameObject.Find(names[i]).GetComponent<InventaryItem>().ID = 402 + i;
		Host.Frame();
		Assert.Equal(new[] { 407 }, System.Array.FindAll(GameData.Items, id => id != 0));
	}

	/// <summary>
	/// Builds an animation player with a bag child showing bag_open and sets its xmlName field to
	/// bag through World.Set; the bag and the cheese players both use this same XML.
	/// </summary>
	static xmlWorkEx2D Cut(string name, GameObject parent)
	{
		GameObject player = World.Obj(name, parent);
		World.Obj("bag", player).AddComponent<exSprite>().textureName = "bag_open";
		xmlWorkEx2D anim = player.AddComponent<xmlWorkEx2D>();
		World.Set(anim, "xmlName", "bag");
		return anim;
	}

	[Fact]
	public void TheKnifeOpensTheBagAndCutsTheCheese()
	{
		World.Fresh();
		Inventory inventory = World.Play("fknife", "rope");
		// The knife is registered as item 131 and put in the inventory together with item 2.
		GameObject.Find("fknife").GetComponent<InventaryItem>().ID = 131;
		inventory.addItemToInventory(131);
		inventory.addItemToInventory(2);
		GameObject bag = null, cheese = null, shelf = null;
		Host.Load(() =>
		{
			GameObject market = World.Obj("Market");
			Cut("bagAnimation", market);
			Cut("CheeseAnimations", market);
			World.Obj("market.items.cheese", market).AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			World.Obj("market.bag.fix2", market).AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			World.Obj("market.cheese.1", market);
			bag = World.Box("Bag", new Vector3(0, 100, 0), market);
			bag.AddComponent<BagQuest>();
			cheese = World.Box("CheeseBlock", new Vector3(200, 100, 0), market);
			cheese.AddComponent<CheeseQuest>();
			shelf = World.Box("Shelf", new Vector3(-200, 100, 0), market);
			// The box's own collider is turned off and a small 10 × 10 × 10 one added; the last
			// step expects dropping the rope here to enable a BoxCollider again.
			shelf.GetComponent<BoxCollider>().enabled = false;
			shelf.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
			shelf.AddComponent<ActivateObjOnDragObjFromBag>().ActivatorObj = GameObject.Find("rope");
		});
		Host.Frame();

		// Clicking the bag with nothing held must leave it in place.
		Host.Click(bag);
		Assert.NotNull(bag);
		World.Take("fknife");
		// First cut: the cheese piece object goes, the cut animation exists and the knife is still
		// held.
		Host.Click(cheese);
		Assert.Null(GameObject.Find("market.cheese.1"));
		Assert.NotNull(GameObject.Find("CheeseAnimations"));
		Assert.NotNull(GameObject.Find("fknife"));
		exSprite reveal = GameObject.Find("market.items.cheese").GetComponent<exSprite>();
		// Second cut after 0.5 s: the reveal sprite is still transparent while the animation's
		// sprite has left its start at x = 1000.
		Host.Wait(0.5f);
		World.Take("fknife");
		Host.Click(cheese);
		Assert.Equal(0f, reveal.color.a);
		Assert.True(GameObject.Find("CheeseAnimations").transform.GetChild(0).localPosition.x < 1000f);
		// 0.7 s later the cheese block is gone and the cheese reveal is fully shown.
		Host.Wait(0.7f);
		Assert.Null(GameObject.Find("CheeseBlock"));
		Assert.Equal(1f, reveal.color.a);
		World.Take("fknife");
		// The knife on the bag is used up, shows the fix sprite and plays the bag animation; 1.5 s
		// later the bag is removed.
		Host.Click(bag);
		Assert.Null(GameObject.Find("fknife"));
		Assert.Equal(1f, GameObject.Find("market.bag.fix2").GetComponent<exSprite>().color.a);
		Assert.NotNull(GameObject.Find("bagAnimation"));
		Host.Wait(1.5f);
		Assert.Null(GameObject.Find("Bag"));
		World.Take("rope");
		// Dropping the rope on the shelf enables its collider and leaves nothing attached.
		Host.Click(shelf);
		Assert.True(shelf.GetComponent<BoxCollider>().enabled);
		Assert.Equal(string.Empty, GameData.atachedObject);
	}
}
