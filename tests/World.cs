using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Test helper: a fresh program on the stand-in engine, and small scene builders.</summary>
public static class World
{
	/// <summary>A new program with empty PlayerPrefs in a temp folder.</summary>
	public static void Fresh()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Start();
	}

	/// <summary>The program quits and starts again on the same saved PlayerPrefs.</summary>
	public static void Restart()
	{
		Host.Quit();
		Start();
	}

	static void Start()
	{
		Host.Echo = false;
		Host.Reset();
		UnityEngine.Random.InitState(1);
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type t in typeof(GameData).Assembly.GetTypes())
				if (!t.IsGenericTypeDefinition)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
		}
		foreach (var field in initial) field.Key.SetValue(null, Copy(field.Value));
	}

	// The game's statics as a new program has them: arrays and lists are copied so that no run
	// changes the first values.
	static Dictionary<FieldInfo, object> initial;
	static object Copy(object value)
	{
		if (value is Array a) return a.Clone();
		if (value is IList l && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), l);
		return value;
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>An object with a click box of the given size at a position.</summary>
	public static GameObject Box(string name, Vector3 position, GameObject parent = null, float size = 10f)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return go;
	}

	public static GameObject Camera(float orthographicSize = 384f)
	{
		GameObject go = Obj("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<UnityEngine.Camera>().orthographicSize = orthographicSize;
		return go;
	}

	/// <summary>The HUD that gameplay scenes have: the inventory bar with its items (ids 1..n) and cells.</summary>
	public static Inventory Hud(params string[] items)
	{
		GameObject hud = Obj("HUD");
		Obj("SetItemStartPosition", hud).transform.position = new Vector3(-300, -330, 0);
		GameObject found = Obj("FindedObjects", hud);
		for (int i = 0; i < items.Length; i++)
		{
			GameObject item = Box(items[i], new Vector3(-300, -330, 0), found);
			item.AddComponent<exSprite>();
			item.AddComponent<InventaryItem>().ID = i + 1;
			item.AddComponent<ObjInHUD>();
		}
		for (int i = 0; i < 8; i++) Obj("HUD.GAME.cell" + i, hud).transform.position = new Vector3(-300 + 85 * i, -330, 0);
		return Obj("_inventoreBehavior", hud).AddComponent<Inventory>();
	}

	/// <summary>A gameplay scene: camera, GameData, HUD with these items in the bar, SaveLoad and the text panel.</summary>
	public static Inventory Play(params string[] items)
	{
		Inventory inventory = null;
		Host.Load(() =>
		{
			Camera();
			Obj("GameData").AddComponent<GameData>();
			inventory = Hud(items);
			Obj("SaveLoad").AddComponent<SaveLoad>();
			Obj("TextPanel").transform.position = new Vector3(0, 400, 0);
			GameObject text = Obj("Hint_Text");
			text.transform.position = new Vector3(0, 400, 0);
			text.AddComponent<exSpriteFont>();
		});
		return inventory;
	}

	/// <summary>The dialogue window (name, text and its next button) and the message line.</summary>
	public static GameObject Dialog()
	{
		GameObject window = Obj("DialogWindow");
		Obj("PersName", window).AddComponent<exSpriteFont>();
		Obj("MainText", window).AddComponent<exSpriteFont>();
		GameObject next = Box("_def", new Vector3(0, -250, 0), window);
		next.AddComponent<exSprite>();
		GameObject line = Obj("Mgs");
		Obj("mgsText", line).AddComponent<exSpriteFont>();
		Obj("taskText", line).AddComponent<exSpriteFont>();
		return next;
	}

	/// <summary>The task journal with its add-task window; it hides itself at start.</summary>
	public static TaskList Journal()
	{
		GameObject journal = Obj("TaskList");
		TaskList list = journal.AddComponent<TaskList>();
		list.Parent = Obj("TasksParent", journal);
		GameObject window = Obj("GetTaskWin", active: false);
		for (int i = 0; i < 6; i++) Obj("part" + i, window).AddComponent<exSprite>();
		window.transform.GetChild(5).gameObject.AddComponent<exSpriteFont>();
		list.AddTaskWindow = window.transform;
		list.TaskNameInWindow = window.transform.GetChild(5).GetComponent<exSpriteFont>();
		list.questName = Obj("Task_Name", journal);
		list.questName.AddComponent<exSpriteFont>();
		list.questText = Obj("Task_Text", journal);
		list.questText.AddComponent<exSpriteFont>();
		foreach (string part in new[] { "done", "active", "completeLine", "scroll_final" }) Obj(part, journal).AddComponent<exSprite>();
		list.copletedIcon = journal.transform.FindChild("done").gameObject;
		list.activeIcon = journal.transform.FindChild("active").gameObject;
		list.comletedLine = journal.transform.FindChild("completeLine").gameObject;
		list.scrollFinal = journal.transform.FindChild("scroll_final").gameObject;
		list.pageNumObject = Obj("Page_Num_Text", journal).AddComponent<exSpriteFont>();
		return list;
	}

	/// <summary>The interface a hidden-object scene moves to its own layer, with the hint button.</summary>
	public static void HogInterface()
	{
		HintButton();
		Obj("Optinon.All");
		Obj("Menu");
		Obj("HUD.GAME.rightbackskip");
	}

	/// <summary>The hint button (HINT_HUD) with its charge bar, particles and the HUD strip it slides.</summary>
	public static AutoHint HintButton()
	{
		GameObject hud = Obj("HINT_HUD");
		hud.transform.position = new Vector3(450, -300, 0);
		hud.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		AutoHint hint = hud.AddComponent<AutoHint>();
		hint.hintScaleImg = Obj("HintScale", hud);
		hint.hintLine = Obj("HintLine", hud);
		hint.FullImage = Obj("HintFull", hud, false);
		hint.fullHintPosition = hud.transform;
		hint.fullHintParticle = Obj("HintFullParticle", active: false).transform;
		GameObject particle = Obj("HO.hint Particle", active: false);
		Obj("Spark", particle);
		hint.hogParticle = particle.transform;
		Obj("HUD.GAME.back");
		Obj("_HintPanelMoveObject");
		Obj("HintPosGameObj").transform.position = new Vector3(450, -250, 0);
		return hint;
	}

	/// <summary>Takes an item from the inventory bar: it becomes the held item.</summary>
	public static void Take(string item)
	{
		Host.Wait(0.2f);
		Host.Click(GameObject.Find(item));
	}

	/// <summary>Sets a private serialized field, as a scene does.</summary>
	public static void Set(object component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
	}

	public static bool Logged(string part) { return Host.Log.Exists(l => l.Contains(part)); }
}
