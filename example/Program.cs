// The start: does the engine's part for the first scene (the main menu with the profile menu), built
// from the game's own classes on the stand-in engine, then runs frames and takes typed commands:
// click NAME, type TEXT, key KEY, wait SECONDS, prefs, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Every menu object gets an 80 by 40 collider so Host.Click can hit it; with the camera below,
	/// that is 80 by 40 screen pixels.
	/// </summary>
	static GameObject Obj(string name, float x, float y, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		go.SetActive(active);
		return go;
	}

	/// <summary>The main menu scene with its profile menu; the tests build it too.</summary>
	public static void MainMenu()
	{
		// Tagged MainCamera so Camera.main finds it. Host.Reset sets the screen height to 768, and
		// an orthographicSize of 384 then gives 2*384/768 = 1 world unit per pixel, so positions
		// here are pixel offsets from the screen centre.
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 384;
		new GameObject("GameData").AddComponent<GameData>();
		new GameObject("MainData").AddComponent<GetMainData>();
		new GameObject("MenuScene").AddComponent<IsGamePlay>();
		var plugins = new GameObject("PluginManager");
		plugins.AddComponent<PurchaseManager>();
		plugins.AddComponent<PluginsInfo>();
		plugins.AddComponent<GoogleIABEventListener1>();
		plugins.AddComponent<UnlockLevelsManager>();

		ProfilesEditor first = null;
		// Slots 1 to 4 sit at y = 100, 0, -100, -200. Each slot's editor gets DeleteNum i, and
		// first keeps slot 1's editor for CreateUser.profiles.
		for (int i = 1; i <= 4; i++)
		{
			GameObject slot = Obj("ProfleName_" + i, -300, 200 - 100 * i);
			slot.AddComponent<exSpriteFont>();
			ProfilesEditor editor = slot.AddComponent<ProfilesEditor>();
			editor.DeleteNum = i;
			first = first ?? editor;
			Obj("ProfleName_" + i + ".in", -300, 200 - 100 * i).transform.parent = slot.transform;
		}
		GameObject enter = Obj("EnterName", 300, 300);
		enter.AddComponent<EnterName>().userNameFont = enter.AddComponent<exSpriteFont>();
		GameObject easy = Obj("Easy", 300, 200);
		easy.AddComponent<exSprite>();
		easy.AddComponent<SelectDifficult>().easy = true;
		GameObject expert = Obj("Expert", 300, 100);
		expert.AddComponent<exSprite>();
		expert.AddComponent<SelectDifficult>().expert = true;
		// CreateUser starts inactive; the CreateMenu's EnableCreateUserButton holds it in obj.
		GameObject create = Obj("CreateUser", 300, 0, false);
		create.AddComponent<CreateUser>().profiles = first;
		var menu = new GameObject("CreateMenu");
		EnableCreateUserButton button = menu.AddComponent<EnableCreateUserButton>();
		button.obj = create;
		button.objs = new GameObject[0];
		Obj("OpenCreateMenu", 0, 300).AddComponent<EnableOBJOnClick>().go = menu;
		GameObject close = Obj("CloseCreateMenu", 0, 200);
		close.transform.parent = menu.transform;
		FullActions closing = close.AddComponent<FullActions>();
		closing.DisableObject = new[] { menu };
		closing.save = false;
		Obj("Select", 300, -100).AddComponent<ProfilesEditor>().SelectUser = true;
		Obj("Delete", 300, -200).AddComponent<ProfilesEditor>().DeleteButton = true;
		Obj("user_exist", 0, 0, false);
		Obj("AskWin_esc", 0, 0, false);
	}

	static void Main()
	{
		// Reset comes first because it clears objects, time and input, rereads PlayerPrefs and
		// sets the screen size the camera relies on. Load runs Awake and OnEnable only once all
		// objects exist, and the first Frame runs Start.
		Host.Reset();
		Host.Load(MainMenu);
		Host.Frame();
		Console.WriteLine("commands: click NAME | type TEXT | key KEY | wait SECONDS | prefs | quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// The limit of 2 keeps spaces inside the argument, so "type Ann Lee" gives "Ann Lee";
			// an empty line reaches the default case.
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "click":
					// Find sees only active objects, so hidden ones such as CreateUser are
					// reported until something shows them.
					GameObject go = GameObject.Find(arg);
					if (go) Host.Click(go);
					else Console.WriteLine("no active object " + arg);
					break;
				// Type does nothing unless the game opened an on-screen keyboard; the extra frame
				// lets the game read the new text.
				case "type": Host.Type(arg); Host.Frame(); break;
				case "key": Host.Key(arg); break;
				// The invariant culture reads "0.5" with a dot in any locale.
				case "wait": Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "prefs":
					Console.WriteLine("Active_User=" + PlayerPrefs.GetString("Active_User", "") + " profile_count=" + PlayerPrefs.GetInt("profile_count", 0));
					for (int i = 1; i <= 4; i++)
						Console.WriteLine("slot " + i + ": " + PlayerPrefs.GetString("player_name_" + i, "-") + " | label " + GameObject.Find("ProfleName_" + i).GetComponent<exSpriteFont>().text);
					break;
				default: Console.WriteLine("unknown command " + words[0]); break;
			}
		}
		// Quit destroys the remaining objects with their messages and saves PlayerPrefs, so
		// profiles made here are kept.
		Host.Quit();
	}
}
