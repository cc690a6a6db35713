using UnityEngine;
using Xunit;

public class HogTests
{
	const string Hog = "mill.hog.crossbow";

	// The hidden-object scene: eight items to find in the current hog, their cells in the list,
	// and the result screen with its flyers, activator and OK button.
	static void Scene()
	{
		World.Play("crossbow");
		Host.Load(() =>
		{
			World.HintButton();
			World.Obj("Optinon.All");
			World.Obj("Menu");
			World.Obj("HUD.GAME.rightbackskip");
			GameObject scene = World.Obj("@Scene");
			World.Obj("State", scene).AddComponent<LoadObjectsState>();
			GameObject hogs = World.Obj("_HOGS", scene);
			GameObject current = World.Obj(Hog, hogs), other = World.Obj("tower.hog.bell", hogs);
			World.Box("cart.item", new Vector3(-400, 300, 0), other);
			GameObject list = World.Obj("List", scene);
			for (int i = 0; i < 8; i++)
			{
				GameObject cell = World.Obj("cell" + i, list);
				cell.transform.position = new Vector3(-350 + 100 * i, -330, 0);
				cell.AddComponent<ObjFoundCell>();
				GameObject complete = World.Obj("item" + i + "_complete", cell);
				complete.AddComponent<exSprite>();
				complete.AddComponent<SetFoundObjectCount>();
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
			ok.AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			ok.AddComponent<exSpriteAnimation>();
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

		World.Restart();
		Scene();
		Assert.Null(GameObject.Find("item2"));
		Assert.NotNull(GameObject.Find("item2_complete"));
		Assert.Null(GameObject.Find("item3_complete"));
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
