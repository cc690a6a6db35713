/*
 * Checks the tutorial and the camera limits. Clicking tutor.next closes the first window, opens
 * the second, enables the arrow, shows hint1 and removes its own component. With Save on, that
 * state comes back after a restart through SaveLoadCurrentTutorWindow. Expert mode reads the
 * profile's stored difficulty into the checkbox and marks the tutorial action done for that
 * profile. An edge marker that comes into view blocks camera panning in its direction until it
 * leaves the view again.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static void Tutorial()
	{
		// World.Play with no items builds the HUD with an empty bar.
		World.Play();
		Host.Load(() =>
		{
			World.Obj("tutor.window1");
			World.Obj("tutor.window2", active: false);
			World.Obj("tutor.arrow", active: false);
			AddCountTutorial step = World.Box("tutor.next", new Vector3(0, 100, 0)).AddComponent<AddCountTutorial>();
			step.CloseCurrentWindow = new[] { "tutor.window1" };
			step.OpenNextWindow = "tutor.window2";
			step.EnableObjectName = "tutor.arrow";
			step.SaveEnableWindowInTutorial = "tutor.window2";
			step.SaveEnableAction = "tutor.arrow";
			step.Save = true;
			World.Obj("Restore").AddComponent<SaveLoadCurrentTutorWindow>();
			GameObject windows = World.Obj("Windows");
			World.Obj("hint1", windows);
			World.Obj("hint2", windows, false);
			// The counter hides hint1 at first and shows it once the step count reaches
			// openOnCounter 1.
			OpenWindowOnCounter counter = World.Obj("Counter").AddComponent<OpenWindowOnCounter>();
			counter.windowsParent = windows;
			counter.openOnCounter = 1;
		});
		Host.Frame();
	}

	[Fact]
	public void TheTutorialStepsOnAndReopensTheSavedStepAtTheNextStart()
	{
		World.Fresh();
		Tutorial();
		Assert.Null(GameObject.Find("hint1"));
		Host.Click(GameObject.Find("tutor.next"));
		Assert.NotNull(GameObject.Find("hint1"));
		Assert.Null(GameObject.Find("tutor.window1"));
		Assert.NotNull(GameObject.Find("tutor.window2"));
		Assert.NotNull(GameObject.Find("tutor.arrow"));
		Assert.Null(GameObject.Find("tutor.next").GetComponent<AddCountTutorial>());

		// After a restart, the saved step reopens window2, the arrow and hint1 without a click.
		World.Restart();
		Tutorial();
		Assert.NotNull(GameObject.Find("hint1"));
		Assert.NotNull(GameObject.Find("tutor.window2"));
		Assert.NotNull(GameObject.Find("tutor.arrow"));
		Assert.Null(GameObject.Find("tutor.next").GetComponent<AddCountTutorial>());
	}

	[Fact]
	public void ExpertModeShowsTheProfilesDifficultyAndSkipsTheTutorialActions()
	{
		World.Fresh();
		// Difficulty hard under key_1 checks the box, and key_1_tutorial_done = 1 records the
		// skipped tutorial action.
		PlayerPrefs.SetString("player_difficult_key_1", "hard");
		GameData.PlayerSaveKey = "key_1";
		GameObject box = null;
		Host.Load(() =>
		{
			box = World.Obj("Check", active: false);
			box.AddComponent<CheckBox>();
			World.Obj("Expert").AddComponent<ExpertMode>().checkBox = box;
			World.Obj("Skip").AddComponent<ExpertModeTutorial>().actionIDFullActionsQuest = "tutorial_done";
		});
		Host.Wait(0.5f);
		Assert.True(CheckBox.Checked);
		Assert.True(box.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("key_1_tutorial_done", 0));

		GameData.PlayerSaveKey = "key_2";
		// key_2 has no stored difficulty, so re-enabling Expert unchecks and hides the box.
		GameObject.Find("Expert").SetActive(false);
		((ExpertMode)Resources.FindObjectsOfTypeAll(typeof(ExpertMode))[0]).gameObject.SetActive(true);
		Host.Wait(0.5f);
		Assert.False(CheckBox.Checked);
		Assert.False(box.activeSelf);
	}
}

public class CameraTests
{
	[Fact]
	public void EdgeMarkersInViewBlockPanningThatWayAndFreeItOutOfView()
	{
		World.Fresh();
		GameObject camera = null;
		Host.Load(() =>
		{
			camera = World.Camera();
			camera.AddComponent<Zoomer>();
			GameObject edge = World.Obj("LeftEdge");
			// The left edge sits at -560, outside the view while the camera is at 0.
			edge.transform.position = new Vector3(-560, 0, 0);
			edge.AddComponent<exSprite>();
			edge.AddComponent<BlockCameraMove>().blockLeft = true;
		});
		Host.Frame();
		Assert.False(Zoomer.blockLeft);
		// A drag of +60 pans the camera to -60. On the next frame the edge counts as in view and
		// blocks left, so a further +60 does nothing. A drag of -200 pans to 140 and frees the
		// block.
		Host.Touch(new Vector2(60, 0));
		Assert.Equal(-60f, camera.transform.position.x);
		Host.Frame();
		Assert.True(Zoomer.blockLeft);
		Host.Touch(new Vector2(60, 0));
		Assert.Equal(-60f, camera.transform.position.x);
		Host.Touch(new Vector2(-200, 0));
		Assert.Equal(140f, camera.transform.position.x);
		Host.Frame();
		Assert.False(Zoomer.blockLeft);
	}
}
