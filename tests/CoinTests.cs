/*
 * Checks coin pickup end to end: each case builds a scene inside Host.Load, clicks a coin object,
 * steps game time with Host.Wait, then reads the counter label, the per-coin PlayerPrefs flag and
 * which purse coins are active. Market builds the shared market scene and runs one frame. It
 * refills the static purse array on every call, so purse points at the current scene's coins only
 * after Market has run. The first case then restarts and calls Market again to check that a found
 * coin stays found and counted. The second case covers a coin taken from a window and a FlyToPoint
 * effect.
 */
using UnityEngine;
using Xunit;

public class CoinTests
{
	/// <summary>
	/// Ten coins of the hidden CoinsWindow in order: purse[i] is named purse.coin(i+1), so purse[2]
	/// is purse.coin3.
	/// </summary>
	static GameObject[] purse;

	static void Market()
	{
		World.Play("amulet");
		// The amulet gets ID 500 before the scene loads; the first case expects 500 in
		// GameData.Items after the restart.
		GameObject.Find("amulet").GetComponent<InventaryItem>().ID = 500;
		Host.Load(() =>
		{
			GameObject scene = World.Obj("@Scene");
			World.Obj("State", scene).AddComponent<LoadObjectsState>();
			GameObject room = World.Obj("market", scene);
			// The window is built inactive, so the first case turns it on itself before reading
			// activeSelf on purse coins.
			GameObject window = World.Obj("CoinsWindow", active: false);
			purse = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				purse[i] = World.Obj("purse.coin" + (i + 1), window);
				purse[i].AddComponent<CoinScript>();
			}
			window.AddComponent<CoinsList>().Coins = purse;
			// GetCoinsWin starts inactive and is turned on by the coin's FullActions, which lists
			// it in EnableObjects.
			GameObject got = World.Obj("GetCoinsWin", room, false);
			World.Obj("CoinLabel", got).AddComponent<exSpriteFont>().gameObject.AddComponent<CoinsCounter>();
			GameObject flying = World.Obj("FlyingCoin", got);
			flying.AddComponent<exSprite>();
			CoinsFlyToBag fly = flying.AddComponent<CoinsFlyToBag>();
			fly.objToMove = World.Obj("Bag").transform;
			fly.objToMove.position = new Vector3(2000, -330, 0);
			fly.TimeToStartFly = 0.5f;
			fly.coinObjs = new CoinScript[10];
			// coinObjs holds the same CoinScripts in purse order, so index i again holds
			// purse.coin(i+1).
			for (int i = 0; i < 10; i++) fly.coinObjs[i] = purse[i].GetComponent<CoinScript>();
			GameObject coin = World.Box("market.coin3", new Vector3(100, 100, 0), room);
			coin.AddComponent<GetCoin>().coinNum = 3;
			coin.AddComponent<FullActions>().EnableObjects = new[] { got };
		});
		Host.Frame();
	}

	[Fact]
	public void AFoundCoinFliesToTheBagIsCountedAndStaysCollected()
	{
		World.Fresh();
		GameData.CurrentLang = "en";
		// Starting from 8 saved coins, finding one more makes the label read 9 of 10.
		PlayerPrefs.SetInt("_CoinsCount", 8);
		Market();
		Host.Click(GameObject.Find("market.coin3"));
		Assert.Equal("9 of 10", GameObject.Find("CoinLabel").GetComponent<exSpriteFont>().text);
		// The wait runs past the 0.5 s TimeToStartFly delay; coin 3's saved flag is checked after
		// it.
		Host.Wait(1.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("Coin_purse.coin3_enabled_", 0));
		GameObject window = purse[0].transform.parent.gameObject;
		window.SetActive(true);
		Assert.True(purse[2].activeSelf);
		// Only the found coin shows in the purse; coin 1 stays inactive.
		Assert.False(purse[0].activeSelf);

		// After the restart the collected state must come back from what the first run saved: the
		// market coin is gone at load, purse coin 3 shows and the count reads 10.
		World.Restart();
		GameData.CurrentLang = "en";
		Market();
		Assert.Null(GameObject.Find("market.coin3"));
		purse[0].transform.parent.gameObject.SetActive(true);
		Assert.True(purse[2].activeSelf);
		// GetCoinsWin was built inactive, so it is reached through FindChild on the market object
		// and switched on before the count is read.
		GameObject label = GameObject.Find("@Scene/market").transform.FindChild("GetCoinsWin").gameObject;
		label.SetActive(true);
		Assert.Equal(10, GameData.CoinsCount);
		Assert.Contains(500, GameData.Items);
	}

	[Fact]
	public void CoinsInWindowsGoStraightToThePurseAndFlyingPointsReturnAndFade()
	{
		World.Fresh();
		World.Play();
		GameObject coin = null, group = null, flyer = null;
		Host.Load(() =>
		{
			World.Obj("FlyToHUD");
			World.Obj("MovePartiacleToPoint");
			World.Obj("purse.coin1").AddComponent<CoinScript>();
			GameObject scene = World.Obj("@Scene");
			coin = World.Obj("coinObjInWindow", scene);
			coin.AddComponent<exSprite>();
			FlyToHUD fly = coin.AddComponent<FlyToHUD>();
			fly.Coin = true;
			// coinsObjName ties this coin to purse.coin1, the purse object created above.
			fly.coinsObjName = "purse.coin1";
			World.Box("WindowCoin", Vector3.zero, scene).AddComponent<GetCoinFromScene>().coinNum = 1;
			group = World.Obj("Group");
			World.Obj("Frame", group).AddComponent<exSprite>();
			flyer = World.Obj("Flyer", group);
			// The flyer starts fully transparent and is made opaque only after the click checks,
			// just before its timing is measured.
			flyer.AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			World.Obj("Trail", flyer, false);
			FlyToPoint point = flyer.AddComponent<FlyToPoint>();
			point.objToMove = World.Obj("Target").transform;
			point.objToMove.position = new Vector3(100, 0, 0);
			// With a 0.2 s start delay the trail is expected on by the 0.5 s check; the target
			// sits at (100, 0, 0) while the flyer starts at the origin.
			point.timeToStart = 0.2f;
		});
		Host.Frame();
		Host.Click(GameObject.Find("WindowCoin"));
		Assert.True(GameObject.Find("purse.coin1").GetComponent<CoinScript>().enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Coin_purse.coin1_enabled_", 0));
		Assert.False(GameObject.Find("WindowCoin").collider.enabled);
		Assert.Null(GameObject.Find("coinObjInWindow"));

		flyer.GetComponent<exSprite>().color = new Color(1, 1, 1, 1);
		Host.Wait(0.5f);
		Assert.True(flyer.transform.FindChild("Trail").gameObject.activeSelf);
		Host.Wait(1f);
		// 1.5 s after turning opaque the flyer is expected back at the origin, and 3 s later the
		// whole Group is expected gone.
		Assert.Equal(Vector3.zero, flyer.transform.position);
		Host.Wait(3f);
		Assert.Null(GameObject.Find("Group"));
	}
}
