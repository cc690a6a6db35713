/*
 * Runs the quest features through whole scenes. Each test builds objects with World helpers inside
 * Host.Load, then clicks, waits and advances frames through dialogue, the task journal and saved
 * progress, and checks the objects, texts and PlayerPrefs that result. Bakery builds a gameplay
 * scene with a dialogue window, a journal, an active-zone marker and two FullQuest givers. The
 * first test rebuilds that scene after World.Restart to check what survives a new start. Statics
 * such as TaskList.Tasks and GameData return to their first values only through World.Fresh or
 * World.Restart, so every test begins with World.Fresh.
 */
using UnityEngine;
using Xunit;

public class QuestTests
{
	/// <summary>
	/// GameObject.Find skips inactive objects, so reading the text of a closed window throws here
	/// instead of returning null.
	/// </summary>
	static string Text(string name) { return GameObject.Find(name).GetComponent<exSpriteFont>().text; }

	static Inventory Bakery()
	{
		// The bar holds one item, flour, which World.Hud gives ID 1. The first test stores a state
		// for ID 1 before it calls this.
		Inventory inventory = World.Play("flour");
		Host.Load(() =>
		{
			// World.Dialog returns the _def next button. NextQuestAction sits on that button, so
			// every _def click moves the quest dialogue one step.
			World.Dialog().AddComponent<NextQuestAction>();
			World.Journal();
			GameObject zone = World.Obj("Zone");
			// ShowActiveZone keeps the positions of quest givers that are still waiting. The test
			// expects only the miller's position once the baker is done.
			World.Obj("ActiveZones").AddComponent<ShowActiveZone>().activeZone = zone;
			GameObject room = World.Obj("Room");
			GameObject icon = World.Obj("BakerIcon");
			icon.AddComponent<exSprite>();
			// The text ids are shown as they stand. The dialogue is expected to read BakerName and
			// BakerHello, so these ids double as the visible text.
			FullQuest baker = World.Box("Baker", new Vector3(50, 100, 0), room).AddComponent<FullQuest>();
			baker.IconInGui = icon;
			baker.id_text_name = "BakerName";
			baker.id_first_text = "BakerHello";
			baker.id_second_text = "BakerAsk";
			baker.id_repeat_text = "BakerRepeat";
			baker.id_final_text = "BakerThanks";
			baker.TaskNameToTaskList = "FindFlour";
			baker.TextToTaskList = "FlourText";
			// The baker finishes only when the held item is named flour. DeleteActivator1 removes
			// the flour object once it is handed over.
			baker.ActivatorName1 = "flour";
			baker.DeleteActivator1 = true;
			// Bread starts inactive and is expected to appear after the baker's final dialogue
			// closes.
			baker.enabeObjects = new[] { World.Obj("Bread", room, false) };
			// Meeting the baker fires the action id baker_met. The Gate's FullActions waits for
			// the same id to enable Sign, so the two strings must match.
			baker.eanableFullActionID_1 = "baker_met";
			FullActions gate = World.Obj("Gate", room).AddComponent<FullActions>();
			gate.EnableThisOn_ID = "baker_met";
			gate.EnableObjects = new[] { World.Obj("Sign", room, false) };
			// A second quest, listed after the baker's, whose activator is a bar object that is no
			// inventory item.
			FullQuest miller = World.Box("Miller", new Vector3(-150, 100, 0), room).AddComponent<FullQuest>();
			miller.IconInGui = icon;
			miller.id_final_text = "MillerThanks";
			miller.ActivatorName1 = "grain";
			miller.DeleteActivator1 = true;
			// grain has ObjInHUD but no InventaryItem. The test uses it to check that such a bar
			// object can still end a quest and be removed.
			World.Box("grain", new Vector3(300, -330, 0)).AddComponent<ObjInHUD>();
		});
		// The scene gets 1.2 seconds before the test starts clicking.
		Host.Wait(1.2f);
		return inventory;
	}

	[Fact]
	public void TheBakersQuestTalksAddsItsTaskRemembersItsStepAndEndsWithTheFlour()
	{
		World.Fresh();
		GameData.CurrentLang = "en";
		SaveLoad.SaveInventarItemToPrefs(1, false);
		Bakery();
		Host.Click(GameObject.Find("Baker"));
		Assert.NotNull(GameObject.Find("DialogWindow"));
		Assert.Equal("BakerName", Text("PersName"));
		Assert.Equal("BakerHello", Text("MainText"));
		// The first _def click turns the greeting into the request. The second closes the
		// dialogue, opens the add-task window and puts FindFlour first in the journal.
		Host.Click(GameObject.Find("_def"));
		Assert.Equal("BakerAsk", Text("MainText"));
		Host.Click(GameObject.Find("_def"));
		Assert.Null(GameObject.Find("DialogWindow"));
		Assert.True(GameObject.Find("GetTaskWin").activeSelf);
		Assert.Equal("FindFlour", TaskList.Tasks[0].taskName);
		// One more frame lets the baker_met action enable Sign.
		Host.Frame();
		Assert.NotNull(GameObject.Find("Sign"));

		// World.Restart resets every static, so the quest step must come back from PlayerPrefs.
		// After two restarts the baker greets with its repeat text.
		World.Restart();
		Bakery();
		World.Restart();
		Bakery();
		Host.Click(GameObject.Find("Baker"));
		Assert.Equal("BakerRepeat", Text("MainText"));
		Host.Click(GameObject.Find("_def"));

		// Taking flour makes it the held item, which SelectedObjectInHUD marks. Clicking the baker
		// with it shows the final text, completes task 0 and removes both the flour and the
		// marker.
		World.Take("flour");
		Host.Wait(0.1f);
		Assert.NotNull(GameObject.Find("SelectedObjectInHUD"));
		Host.Click(GameObject.Find("Baker"));
		Assert.Equal("BakerThanks", Text("MainText"));
		Assert.True(TaskList.Tasks[0].isCompeted);
		Assert.Null(GameObject.Find("flour"));
		Assert.Null(GameObject.Find("SelectedObjectInHUD"));
		// Closing the final text removes the baker, enables Bread and stores BakerQuestEnded_ = 1.
		// The active zones drop from two to one, the miller at (-150, 100, 0).
		Host.Click(GameObject.Find("_def"));
		Assert.Null(GameObject.Find("Baker"));
		Assert.NotNull(GameObject.Find("Bread"));
		Assert.Equal(1, PlayerPrefs.GetInt("BakerQuestEnded_", 0));
		Assert.Equal(1, ShowActiveZone.ActiveZoneCount);
		Assert.Equal(new Vector3(-150, 100, 0), ShowActiveZone.ArrayActiveZonesPosition[0]);

		// The miller has no name or opening texts, yet clicking it with grain goes straight to its
		// final text. The grain is gone only after one more frame.
		World.Take("grain");
		Host.Click(GameObject.Find("Miller"));
		Assert.Equal("MillerThanks", Text("MainText"));
		Host.Frame();
		Assert.Null(GameObject.Find("grain"));
	}

	[Fact]
	public void ThePrototypeQuestsShowTheirTasksAndMessageLines()
	{
		World.Fresh();
		GameObject aptekar = null, door = null, button = null;
		Host.Load(() =>
		{
			World.Camera();
			// AptekarButtonQuest goes on _def and BackeryButtonQuest on a second button, _def2, so
			// each prototype quest has its own next button.
			GameObject next = World.Dialog();
			button = World.Box("_def2", new Vector3(0, -300, 0), GameObject.Find("DialogWindow"));
			next.AddComponent<AptekarButtonQuest>();
			button.AddComponent<BackeryButtonQuest>();
			World.Obj("HUD.GAME.resultscreen").AddComponent<exSprite>();
			// The coin starts fully transparent so the test can watch it turn opaque when the
			// pharmacist's quest ends.
			World.Obj("AptekarCoin").AddComponent<exSprite>().color = new Color(1, 1, 1, 0);
			World.Obj("animation.pharmacer");
			aptekar = World.Box("_Aptekar", new Vector3(-200, 0, 0));
			aptekar.AddComponent<Aptekar>().PersName = "Pharmacist";
			door = World.Box("BakeryDoor", new Vector3(200, 0, 0));
			door.AddComponent<BackeryClosedDoor>();
			AllQuests quests = World.Box("Quests", new Vector3(0, 200, 0)).AddComponent<AllQuests>();
			quests.id_text_name = "Elder";
			quests.id_text_1 = "ElderStep1";
			quests.id_text_2 = "ElderStep2";
		});
		Host.Frame();
		Host.Click(aptekar);
		Assert.Equal("Task 1", Text("MainText"));
		Assert.Equal("Pharmacist", Text("PersName"));
		Host.Click(GameObject.Find("_def"));
		// After the first step the message line is opaque. After 1.6 seconds it has faded to alpha
		// 0.
		Assert.Equal(1f, GameObject.Find("mgsText").GetComponent<exSpriteFont>().botColor.a);
		Host.Wait(1.6f);
		Assert.Equal(0f, GameObject.Find("mgsText").GetComponent<exSpriteFont>().botColor.a);
		Host.Click(aptekar);
		Assert.Equal("Task 2", Text("MainText"));
		Host.Click(GameObject.Find("_def"));
		// The second step removes the pharmacist and its animation object and shows the coin.
		Assert.Null(GameObject.Find("_Aptekar"));
		Assert.Null(GameObject.Find("animation.pharmacer"));
		Assert.Equal(1f, GameObject.Find("AptekarCoin").GetComponent<exSprite>().color.a);

		Host.Click(door);
		Assert.Equal("Bakery", Text("PersName"));
		Assert.Equal("Task 1", Text("MainText"));
		// The bakery button writes Task1 into the message line's taskText and leaves
		// GameData.windowIsOpen false.
		Host.Click(button);
		Assert.Equal("Task1", Text("taskText"));
		Assert.False(GameData.windowIsOpen);
		// Each click on Quests shows its next text id, first ElderStep1 and then ElderStep2.
		Host.Click(GameObject.Find("Quests"));
		Assert.Equal("Elder", Text("PersName"));
		Assert.Equal("ElderStep1", Text("MainText"));
		Host.Click(GameObject.Find("Quests"));
		Assert.Equal("ElderStep2", Text("MainText"));
	}

	[Fact]
	public void TheJournalAddsCompletesPagesAndKeepsItsTasks()
	{
		World.Fresh();
		GameData.CurrentLang = "en";
		TaskList list = null;
		GameObject add = null, done = null, forward = null, back = null, done4 = null;
		Host.Load(() =>
		{
			World.Camera();
			list = World.Journal();
			add = World.Box("AddTask", new Vector3(-200, 0, 0));
			AddTask adder = add.AddComponent<AddTask>();
			// addOnClick adds the task when AddTask is clicked. The AddTask object is then
			// expected to be gone.
			adder.addOnClick = true;
			adder.taskList = list;
			adder.taskName_text_1 = "FindKey";
			adder.taskText_text_2 = "KeyText";
			done = World.Box("KeyFound", new Vector3(200, 0, 0));
			TaskCompleted completer = done.AddComponent<TaskCompleted>();
			completer.TaskName = "FindKey";
			completer.FinalTaskText = "The key is found";
			done4 = World.Box("Task4Found", new Vector3(200, -200, 0));
			done4.AddComponent<TaskCompleted>().TaskName = "Task4";
			forward = World.Box("Forward", new Vector3(0, 200, 0));
			forward.AddComponent<ChangeTaskListPage>().forward = true;
			back = World.Box("Back", new Vector3(0, -200, 0));
			back.AddComponent<ChangeTaskListPage>();
			forward.GetComponent<ChangeTaskListPage>().taskList = list;
			back.GetComponent<ChangeTaskListPage>().taskList = list;
		});
		Host.Frame();
		Host.Click(add);
		Assert.Null(GameObject.Find("AddTask"));
		Assert.True(list.AddTaskWindow.gameObject.activeSelf);
		// Child 5 of the add-task window is the font that World.Journal assigns as
		// TaskNameInWindow. After 0.5 seconds its alpha should round to 1 at one decimal place.
		Assert.Equal("FindKey", list.AddTaskWindow.GetChild(5).GetComponent<exSpriteFont>().text);
		Host.Wait(0.5f);
		Assert.Equal(1f, list.AddTaskWindow.GetChild(5).GetComponent<exSpriteFont>().botColor.a, 1);
		// Completing a task replaces its text with FinalTaskText and plays a sound from an
		// AudioSource on the completer's object.
		Host.Click(done);
		Assert.True(TaskList.Tasks[0].isCompeted);
		Assert.Equal("The key is found", TaskList.Tasks[0].taskText);
		Assert.True(done.GetComponent<AudioSource>().isPlaying);
		// Three more tasks make four. The fourth starts hidden because it belongs to page 2.
		for (int i = 2; i <= 4; i++) list.AddTask("Task" + i, "Text " + i, false);
		Assert.False(TaskList.Tasks[3].nameFont.activeSelf);
		Host.Click(forward);
		Assert.True(TaskList.Tasks[3].nameFont.activeSelf);
		Assert.False(TaskList.Tasks[0].nameFont.activeSelf);
		Assert.Equal("2", list.pageNumObject.text);
		Host.Click(back);
		Assert.True(TaskList.Tasks[0].nameFont.activeSelf);
		// Task4 is completed while page 1 is shown, so its done icon and strike line stay hidden
		// until page 2 is opened.
		Host.Click(done4);
		Assert.True(TaskList.Tasks[3].isCompeted);
		Assert.False(TaskList.Tasks[3].completedObj.activeSelf);
		Assert.False(TaskList.Tasks[3].copletedLine.activeSelf);
		Host.Click(forward);
		Assert.True(TaskList.Tasks[3].completedObj.activeSelf);

		// After a restart, a bare journal reloads all four tasks with their completion and changed
		// text, so the journal is kept outside the statics that are reset.
		World.Restart();
		Host.Load(() => World.Journal());
		Host.Frame();
		Assert.Equal(4, TaskList.Tasks.Count);
		Assert.True(TaskList.Tasks[0].isCompeted);
		Assert.Equal("The key is found", TaskList.Tasks[0].taskText);
		Assert.False(TaskList.Tasks[1].isCompeted);
		Assert.Equal("Task4", TaskList.Tasks[3].taskName);
	}
}
