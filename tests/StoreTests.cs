/*
 * Checks purchases and the locked-chapter strip. Menu builds a menu with the purchase plugins, a
 * Buy button with four numbered state children, the no-internet alert and a banner that the full
 * version hides. The first test goes through a failed purchase, the offline alert and a paid
 * purchase, then checks the purchase is still there after a restart. Map adds a street with a door
 * to a locked chapter. The door opens the PhotoLenta strip, whose arrows and drags move the frames
 * between four places and whose Unlock button buys the part. GoogleIAB.SetPaidForTest decides
 * whether a purchase succeeds, and internetReachability decides whether one starts.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests
{
	/// <summary>
	/// The banner is kept in a static because a deactivated object can no longer be found by name.
	/// </summary>
	static GameObject shown;

	static void Menu()
	{
		Host.Load(() =>
		{
			World.Camera();
			World.Obj("MainData").AddComponent<GetMainData>();
			GameObject plugins = World.Obj("PluginManager");
			plugins.AddComponent<PurchaseManager>();
			plugins.AddComponent<PluginsInfo>();
			plugins.AddComponent<GoogleIABEventListener1>();
			plugins.AddComponent<UnlockLevelsManager>();
			GameObject buy = World.Box("Buy", new Vector3(0, -200, 0));
			// Children 0 to 3 of Buy mark purchase states. The test expects child 1 right after
			// the click and child 2 after 0.1 seconds.
			for (int i = 0; i < 4; i++) World.Obj(i.ToString(), buy);
			buy.AddComponent<PurchaseButton>();
			buy.AddComponent<PurchaseFullVersion>();
			World.Obj("Internet_alert_window", active: false);
			shown = World.Obj("FreeBanner");
			shown.AddComponent<disableOnFullVersion>();
		});
		Host.Wait(0.2f);
	}

	[Fact]
	public void TheFullVersionIsBoughtOnlyWhenTheStoreLetsThePurchaseSucceedAndStaysBought()
	{
		World.Fresh();
		Menu();
		Assert.False(GetMainData.isFullVersion);
		// The free build uses the free key. Once the full version is bought, the key switches to
		// the full one.
		Assert.Equal("GOOGLE_IAB_PUBLIC_KEY_FREE", PluginsInfo.GoogleIABkey);
		GameObject buy = GameObject.Find("Buy");
		Host.Click(buy);
		Assert.True(buy.transform.FindChild("1").gameObject.activeSelf);
		Host.Wait(0.1f);
		Assert.True(buy.transform.FindChild("2").gameObject.activeSelf);
		Assert.True(World.Logged("[GoogleIAB] purchaseProduct com.dalvetra.oepp.free.unlock"));
		Assert.True(World.Logged("purchaseFailedEvent"));
		Assert.False(GetMainData.isFullVersion);

		// Without internet, Buy shows the alert instead of starting a purchase.
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Click(buy);
		Assert.True(GameObject.Find("Internet_alert_window").activeSelf);

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		GoogleIAB.SetPaidForTest(true);
		Host.Click(buy);
		Host.Wait(0.1f);
		Assert.True(GetMainData.isFullVersion);
		// Success is stored as IsFullVersionChecked = 1 and removes the banner. After the restart
		// the banner is deactivated instead.
		Assert.Equal(1, PlayerPrefs.GetInt("IsFullVersionChecked", 0));
		Assert.Null(GameObject.Find("FreeBanner"));

		World.Restart();
		Menu();
		Assert.True(GetMainData.isFullVersion);
		Assert.Equal("GOOGLE_IAB_PUBLIC_KEY_FULL", PluginsInfo.GoogleIABkey);
		Assert.False(shown.activeSelf);
	}

	// A finger tap lasts a moment: the strip slides while the arrow is held.
	static void Tap(string arrow)
	{
		// The arrow is found by path under the spawned clone, so the strip must already be open.
		Host.Point(GameObject.Find("PhotoLenta(Clone)/" + arrow));
		Host.MouseDown();
		Host.Wait(0.2f);
		Host.MouseUp();
		// The extra 0.3 seconds lets the strip settle.
		Host.Wait(0.3f);
	}

	// A finger drags the strip across the screen from one x to another.
	static void Drag(float fromX, float toX)
	{
		Host.MoveMouse(new Vector3(fromX, 400, 0));
		Host.MouseDown();
		Host.Frame();
		Host.MoveMouse(new Vector3(toX, 400, 0));
		Host.Frame();
		Host.MouseUp();
		// Half a second lets the strip come to rest on a place.
		Host.Wait(0.5f);
	}

	static GameObject Map()
	{
		GameObject door = null;
		// The builder runs on the instance's root. frames is the part that moves, and frame_places
		// holds place i at x = -100 * i, so at 0, -100, -200 and -300.
		Host.RegisterPrefab("PhotoLenta", root =>
		{
			GameObject frames = World.Obj("frames", root);
			GameObject places = World.Obj("frame_places", root);
			for (int i = 0; i < 4; i++) World.Obj(i.ToString(), places).transform.position = new Vector3(-100 * i, 0, 0);
			World.Box("arrow_left", new Vector3(-400, -300, 0), root).AddComponent<PhotoLentaArrow>();
			World.Box("arrow_right", new Vector3(400, -300, 0), root).AddComponent<PhotoLentaArrow>();
			World.Box("Unlock", new Vector3(0, -300, 0), root).AddComponent<UnlockLevel>();
			root.AddComponent<PhotoLenta>();
		});
		// Mill is an empty prefab. Its clone under @Scene shows that the chapter loaded.
		Host.RegisterPrefab("Mill", root => { });
		Menu();
		Host.Load(() =>
		{
			World.Obj("FadeObject").AddComponent<exSprite>();
			World.Obj("GUI_FADE").AddComponent<exSprite>();
			World.Obj("Street", World.Obj("@Scene"));
			door = World.Box("MillDoor", new Vector3(300, 200, 0));
			door.AddComponent<LoadScenePrefab>().prefabName = "Mill";
			OpenPhotoLenta lenta = door.AddComponent<OpenPhotoLenta>();
			lenta.BlockedLevel = 1;
			// photoLentaPrefab is private, so World.Set assigns it by reflection from the
			// registered prefab.
			World.Set(lenta, "photoLentaPrefab", ((GameObject)Resources.Load("PhotoLenta")).transform);
			// The chain starts inactive. After part 1 is bought, it is expected to stay inactive
			// even when it is enabled.
			World.Obj("Chain", active: false).AddComponent<HideChine>().num = 1;
		});
		Host.Frame();
		return door;
	}

	[Fact]
	public void ALockedChapterShowsTheStripAndOpensOnlyOnceItsPartIsBought()
	{
		World.Fresh();
		GameObject door = Map();
		// The full-version purchase fails here. The door then shows the strip over the street, and
		// exactly one full-version purchase is logged.
		Host.Click(GameObject.Find("Buy"));
		Host.Wait(0.1f);
		Host.Click(door);
		Host.Wait(0.5f);
		GameObject strip = GameObject.Find("PhotoLenta(Clone)");
		Assert.NotNull(strip);
		Assert.NotNull(GameObject.Find("@Scene/Street"));
		Assert.Single(Host.Log, l => l.Contains("purchaseProduct com.dalvetra.oepp.free.unlock"));
		// From frames at 0, right moves to -100, right to -200, a third right stays at -200, and
		// left returns to -100.
		string[] arrows = { "arrow_right", "arrow_right", "arrow_right", "arrow_left" };
		float[] frames = { -100, -200, -200, -100 };
		for (int i = 0; i < arrows.Length; i++)
		{
			Tap(arrows[i]);
			Assert.Equal(frames[i], strip.transform.FindChild("frames").position.x);
		}
		// A drag of 90 to the left moves one place, from -100 to -200. The next drag reaches -300,
		// and a zero-length drag must not log an exception.
		Drag(600, 510);
		Assert.Equal(-200f, strip.transform.FindChild("frames").position.x);
		// Dragged onto the last place, the strip stays there when it is tapped.
		Drag(510, 420);
		Assert.Equal(-300f, strip.transform.FindChild("frames").position.x);
		Drag(420, 420);
		Assert.Equal(-300f, strip.transform.FindChild("frames").position.x);
		Assert.False(World.Logged("Exception"));

		// Unlock logs a purchase of part 1, but Part1Unlocked stays 0 until the store lets the
		// purchase succeed. Offline, it shows the alert instead.
		Host.Click(GameObject.Find("PhotoLenta(Clone)/Unlock"));
		Host.Wait(0.1f);
		Assert.True(World.Logged("[GoogleIAB] purchaseProduct OEPP_UNLOCK1"));
		Assert.Equal(0, PlayerPrefs.GetInt("Part1Unlocked", 0));
		Application.internetReachability = NetworkReachability.NotReachable;
		Host.Click(GameObject.Find("PhotoLenta(Clone)/Unlock"));
		Assert.True(GameObject.Find("Internet_alert_window").activeSelf);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		GoogleIAB.SetPaidForTest(true);
		Host.Click(GameObject.Find("PhotoLenta(Clone)/Unlock"));
		Host.Wait(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Part1Unlocked", 0));
		// With the strip removed and the part bought, the door loads Mill under @Scene.
		Object.Destroy(strip);
		Host.Click(door);
		Host.Wait(1f);
		Assert.NotNull(GameObject.Find("@Scene/Mill(Clone)"));
		// Find cannot reach the inactive chain, so this lookup finds disabled objects instead.
		GameObject chain = (GameObject)ObjectsRef.FindDisabledObjectOnPlayMode("Chain", typeof(GameObject));
		chain.SetActive(true);
		Assert.False(chain.activeSelf);
	}
}

public class SplashTests
{
	/// <summary>
	/// Builds a splash whose logos start transparent, plus a Download button. After 9 seconds the
	/// button's state shows whether an expansion file was found.
	/// </summary>
	static void Splash()
	{
		Host.RegisterScene("Splash", () => { });
		Host.RegisterScene("MainMenu", () => World.Obj("Menu"));
		Host.Load(() =>
		{
			World.Camera();
			GameObject button = World.Box("Download", Vector3.zero);
			button.AddComponent<exSprite>();
			DownloadObbExample obb = button.AddComponent<DownloadObbExample>();
			obb.backgroundEx = World.Obj("Background").AddComponent<exSprite>();
			obb.dalvetraLogoEx = World.Obj("Logo1").AddComponent<exSprite>();
			obb.garvoNexLogoEx = World.Obj("Logo2").AddComponent<exSprite>();
			obb.outputText = World.Obj("Output").AddComponent<exSpriteFont>();
			obb.btnText = World.Obj("ButtonText").AddComponent<exSpriteFont>();
			foreach (string logo in new[] { "Background", "Logo1", "Logo2" }) GameObject.Find(logo).GetComponent<exSprite>().color = new Color(1, 1, 1, 0);
		});
		Host.Wait(9f);
	}

	[Fact]
	public void TheSplashLoadsTheGameWhenTheExpansionFileIsThereAndOffersTheDownloadOtherwise()
	{
		World.Fresh();
		// An empty expansion folder leaves the button enabled and opaque. A click asks for a
		// fetch, and once a main obb file appears the menu loads.
		string folder = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(folder);
		GooglePlayDownloader.expansionFolder = folder;
		Splash();
		GameObject button = GameObject.Find("Download");
		Assert.True(button.collider.enabled);
		Assert.Equal(1f, button.GetComponent<exSprite>().color.a);
		Host.Click(button);
		Assert.True(World.Logged("[GooglePlayDownloader] FetchOBB"));
		File.WriteAllText(Path.Combine(folder, "main.1.com.example.obb"), "");
		Host.Wait(0.2f);
		Assert.NotNull(GameObject.Find("Menu"));

		// After a restart with the file present, the menu loads and no fetch is logged.
		World.Restart();
		GooglePlayDownloader.expansionFolder = folder;
		Splash();
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.False(World.Logged("[GooglePlayDownloader] FetchOBB"));
	}

	[Fact]
	public void TheIntroPlaysThenTheMenuLoadsAndAProfileSeesItsVideoOnce()
	{
		World.Fresh();
		Host.RegisterScene("MainMenu", () => World.Obj("Menu"));
		// The intro plays start_00.mp4, and the menu is loaded after about ten seconds.
		Host.Load(() => World.Obj("Intro").AddComponent<PlayVideoOnClick>());
		Host.Frame();
		Assert.True(World.Logged("[movie] start_00.mp4"));
		Host.Wait(10.1f);
		Assert.NotNull(GameObject.Find("Menu"));

		// With a language set and PlayOnce on, the file name gains a _ru suffix. The played flag
		// is stored per object name and profile key.
		GameData.CurrentLang = "ru";
		GameData.PlayerSaveKey = "key_1";
		GameObject video = World.Obj("Video", active: false);
		PlayAndroidVideo player = video.AddComponent<PlayAndroidVideo>();
		player.Name = "start_00";
		player.PlayOnce = true;
		video.SetActive(true);
		Assert.True(World.Logged("[movie] start_00_ru.mp4"));
		Assert.Equal(1, PlayerPrefs.GetInt("video_Video_paleyed_profile: key_1", 0));
		// A second Video object with PlayOnce is not played, so the log holds exactly two movie
		// lines.
		GameObject again = World.Obj("Video", active: false);
		again.AddComponent<PlayAndroidVideo>().PlayOnce = true;
		again.SetActive(true);
		Host.Frame();
		Assert.Null(GameObject.Find("Video") == video ? null : GameObject.Find("Video"));
		Assert.Equal(2, Host.Log.FindAll(l => l.StartsWith("[movie]")).Count);
		// With onClick set and onEnable cleared, the clip plays only when its collider is clicked.
		GameObject clip = World.Obj("Clip", active: false);
		clip.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		player = clip.AddComponent<PlayAndroidVideo>();
		player.Name = "mill";
		player.onEnable = false;
		player.onClick = true;
		clip.SetActive(true);
		Assert.False(World.Logged("[movie] mill.mp4"));
		Host.Click(clip);
		Assert.True(World.Logged("[movie] mill.mp4"));

		// ShowMoreGames opens a store search address, and ShowNewsLetters starts an Android
		// activity through JNI.
		DalvetraPlagins.ShowMoreGames();
		Assert.True(World.Logged("[OpenURL] market://search?q=<dalvetra>"));
		DalvetraPlagins.ShowNewsLetters();
		Assert.True(World.Logged("[JNI] new android.content.Intent(2 args)"));
		Assert.True(World.Logged("[JNI] currentActivity.startActivity(1 args)"));
	}
}

public class DebugToolTests
{
	[Fact]
	public void TheDebugButtonsCallTheStorePlayAnimationsAndTheFileWriterKeepsItsLines()
	{
		World.Fresh();
		exSpriteAnimation anim = null;
		Host.Load(() =>
		{
			World.Obj("IAB").AddComponent<IABUIManager1>();
			anim = World.Obj("Anim").AddComponent<exSpriteAnimation>();
			// One 20-frame clip named wave is the default animation. The Add button is expected to
			// play it.
			anim.animations.Add(new ex2D.exSpriteAnimClip { name = "wave", frames = 20 });
			anim.defaultAnimation = anim.animations[0];
			World.Obj("Test").AddComponent<AddActionTestButton>().anim = new[] { anim };
		});
		Host.Frame();
		Host.PressButton("Initialize IAB");
		Assert.True(World.Logged("[GoogleIAB] init"));
		Host.PressButton("Test Purchase with Test Product");
		Assert.True(World.Logged("[GoogleIAB] purchaseProduct android.test.purchased"));
		Host.PressButton("Add");
		Assert.True(anim.IsPlaying("wave"));

		// FileWriter writes lines to log.dat under persistentDataPath, which World.Fresh makes new
		// for each test. Carriage returns are stripped so the check holds with either line ending,
		// and Clear empties the file.
		FileWriter writer = new FileWriter("log");
		writer.AddString("first");
		writer.AddString("second");
		Assert.Equal("first\nsecond\n", File.ReadAllText(Path.Combine(Application.persistentDataPath, "log.dat")).Replace("\r", ""));
		writer.ReadFile();
		Assert.True(World.Logged("second"));
		writer.Clear();
		Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(Application.persistentDataPath, "log.dat")));
	}
}
