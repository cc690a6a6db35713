/*
 * Covers level loading and screen transitions. A play button shows a loading screen until the next
 * registered scene loads, and a door loads a scene by index and spawns a prefab. Other checks
 * cover the switch into the hidden-object camera, a camera zoom, and the shared fade sprite.
 * Loading builds the loading screen that the loaders toggle, plus an inactive GCamera. Scenes and
 * prefabs are registered with Host before anything loads them.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject Loading(bool shown)
	{
		GameObject loading = World.Obj("Loading");
		// The screen child is created active or not from shown: the menu copy starts hidden, and
		// the loaded Street copy starts shown and is expected to be gone a second after the load.
		loading.AddComponent<ShowLoading>().screen = World.Obj("LoadingScreen", loading, shown);
		World.Obj("GCamera", active: false);
		return loading;
	}

	[Fact]
	public void APlayButtonShowsTheLoadingScreenAndTheLoadedLevelHidesIt()
	{
		World.Fresh();
		Host.RegisterScene("MainMenu", () => { });
		Host.RegisterScene("Street", () =>
		{
			World.Camera();
			Loading(true);
			World.Hud();
			World.Obj("SaveLoad").AddComponent<SaveLoad>();
		});
		Host.RegisterScene("Overlay", () => World.Obj("OverlayObject"));
		GameObject play = null, screen = null;
		Host.Load(() =>
		{
			World.Camera();
			screen = Loading(false).transform.FindChild("LoadingScreen").gameObject;
			play = World.Box("Play", new Vector3(0, 100, 0));
			play.AddComponent<exSprite>();
			play.AddComponent<LoadSceneByName>().levelName = "Street";
		});
		Host.Frame();
		Assert.Equal(0f, play.GetComponent<exSprite>().color.a);
		Assert.False(screen.activeSelf);

		Host.Point(play);
		Host.MouseDown();
		Host.Frame();
		Assert.True(screen.activeSelf);
		Assert.True(GameData.LoadingNewLevel);
		Assert.NotNull(GameObject.Find("LoadingScreen"));
		Assert.Null(GameObject.Find("Play"));
		Host.Wait(1f);
		Assert.Null(GameObject.Find("LoadingScreen"));
		Assert.NotNull(GameObject.Find("GCamera"));

		GameObject door = World.Box("Door", new Vector3(100, 0, 0));
		// Index 2 matches Overlay, the third scene registered; the asserts expect its object next
		// to the Shade clone and Street's GCamera.
		door.AddComponent<LoadLevelOnClick>().levelIndex = 2;
		door.GetComponent<LoadLevelOnClick>().prefab = World.Obj("Shade").transform;
		Host.Click(door);
		Assert.NotNull(GameObject.Find("OverlayObject"));
		Assert.NotNull(GameObject.Find("Shade(Clone)"));
		Assert.NotNull(GameObject.Find("GCamera"));
	}

	[Fact]
	public void ALocationDoorSwitchesToTheHiddenObjectViewAndTheZoomMovesTheCamera()
	{
		World.Fresh();
		GameObject camera = null, hogCamera = null, toHog = null, zoom = null;
		Host.Load(() =>
		{
			camera = World.Camera();
			World.Obj("FadeObject").AddComponent<exSprite>();
			World.Obj("Child", World.Obj("GUI_H"));
			World.Obj("HUD InGame");
			hogCamera = World.Obj("HogCamera", active: false);
			toHog = World.Box("ToHog", new Vector3(-100, 0, 0));
			LoadScene load = toHog.AddComponent<LoadScene>();
			load.toHOG = true;
			load.enableCam = hogCamera;
			// disaibleCam points at GameCamera, which the click is expected to destroy, while
			// HogCamera is activated and the GUI_H child is shown.
			load.disaibleCam = World.Obj("GameCamera");
			zoom = World.Box("Zoom", new Vector3(100, 0, 0));
			LoadLevelWhitCameraZoom zoomer = zoom.AddComponent<LoadLevelWhitCameraZoom>();
			zoomer.zoomSpeed = 100;
			zoomer.pointToMove = World.Obj("Point").transform;
			// The zoom is expected to shrink orthographicSize to between 290 and 300 within two
			// seconds and to move the camera to the point's x and y, keeping z at -10.
			zoomer.pointToMove.position = new Vector3(50, 20, 0);
		});
		Host.Frame();
		Assert.False(GameObject.Find("GUI_H").transform.GetChild(0).gameObject.activeSelf);

		Host.Click(toHog);
		Assert.True(GameObject.Find("GUI_H").transform.GetChild(0).gameObject.activeSelf);
		Assert.Null(GameObject.Find("HUD InGame"));
		Assert.True(hogCamera.activeSelf);
		Assert.Null(GameObject.Find("GameCamera"));

		Host.Click(zoom);
		Host.Wait(2f);
		Assert.True(camera.GetComponent<Camera>().orthographicSize <= 300f);
		Assert.True(camera.GetComponent<Camera>().orthographicSize > 290f);
		Assert.Equal(new Vector3(50, 20, -10), camera.transform.position);
	}

	[Fact]
	public void TheFadeObjectIsMadeOnceAndTheFadesGoThroughIt()
	{
		World.Fresh();
		// FadeObject starts opaque black, and it is expected to exist once even though two
		// AddFadeOnScene components run.
		Host.RegisterPrefab("FadeObject", root => root.AddComponent<exSprite>().color = new Color(0, 0, 0, 1));
		Host.RegisterPrefab("MainData/MainData", root => World.Obj("ED", root).AddComponent<ED_GUI>());
		Host.RegisterPrefab("MainData/@Scene", root => World.Obj("Room", root));
		Host.Load(() =>
		{
			World.Camera();
			World.Obj("Fader").AddComponent<AddFadeOnScene>();
			World.Obj("Fader2").AddComponent<AddFadeOnScene>();
			World.Obj("FadeUp").AddComponent<FadeUpOnLevelLoaded>().fadeSpeed = 0.1f;
			World.Obj("Loader").AddComponent<LoadLocRes>();
			World.Obj("Back").AddComponent<LocationBack>();
		});
		Host.Frame();
		exSprite fade = GameObject.Find("FadeObject").GetComponent<exSprite>();
		Assert.Single(Resources.FindObjectsOfTypeAll(typeof(exSprite)), o => o.name == "FadeObject");
		Assert.True(GameData.windowIsOpen);
		Assert.NotNull(GameObject.Find("New Sprite"));
		// windowIsOpen stays set while the fade runs; at fadeSpeed 0.1 the fade is expected to be
		// transparent and the flag cleared by 0.5 s.
		Host.Wait(0.5f);
		Assert.False(GameData.windowIsOpen);
		Assert.True(fade.color.a <= 0f);

		GameObject.Find("Loader").GetComponent<LoadLocRes>().StartLoad();
		Host.Wait(1.5f);
		GameObject data = GameObject.Find("data");
		Assert.NotNull(GameObject.Find("@Scene/Room"));
		Assert.Equal(new Vector3(828f, -162, -2070f), data.transform.position);
		data.SetActive(false);
		Assert.True(data.activeSelf);
		World.Obj("GUI_FADE").AddComponent<exSprite>();
		fade.color = new Color(0, 0, 0, 1);
		World.Obj("Prefab").AddComponent<FadeDownOnPrefabLoaded>();
		GameObject window = World.Obj("FinalWindow");
		window.AddComponent<exSprite>();
		Host.Wait(0.3f);
		Assert.True(fade.color.a <= 0f);
		Assert.Equal(0f, GameObject.Find("GUI_FADE").GetComponent<exSprite>().color.a);
		exSprite button = World.Obj("Button", window).AddComponent<exSprite>();
		window.AddComponent<FinalWindowFade>();
		Host.Wait(0.5f);
		Assert.True(window.GetComponent<exSprite>().color.a >= 1f);
		Assert.True(button.color.a >= 1f);
		Assert.True(fade.color.a >= 0.6f);
		// FinalWindowFade is expected to raise the window and its button to full alpha, darken the
		// fade to at least 0.6, and place the fade 2 units further along z than the window.
		Assert.Equal(window.transform.position.z + 2, fade.transform.position.z);
	}
}
