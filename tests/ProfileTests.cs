/*
 * Menu tests for user profiles. Each test builds the main menu with Program.MainMenu inside
 * Host.Load and drives it with clicks, typed text and drags through Host. The tests check the
 * PlayerPrefs keys written for each profile, the ProfleName_ labels, and what GameData and the
 * music source read back after World.Restart. Create is the shared path to a new profile, and
 * slots are numbered from 1 with save keys key_1, key_2 and so on.
 */
using UnityEngine;
using Xunit;

public class ProfileTests
{
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Returns the text of the exSpriteFont on the label for that slot.
	/// </summary>
	static string Label(int slot) { return Find("ProfleName_" + slot).GetComponent<exSpriteFont>().text; }

	static void Create(string name)
	{
		// Closes the create menu before opening it, so every Create starts the same way even right
		// after an earlier one.
		Host.Click(Find("CloseCreateMenu"));
		Host.Click(Find("OpenCreateMenu"));
		Host.Click(Find("EnterName"));
		Host.Type(name);
		Host.Frame();
		Host.Click(Find("Easy"));
		Host.Frame();
		Host.Click(Find("CreateUser"));
	}

	/// <summary>
	/// Builds the main menu plus a Rename box with a ProfilesEditor and a Header whose
	/// SetTextUserName shows the active profile's name, then runs one frame.
	/// </summary>
	static void MenuWithHeader()
	{
		Host.Load(() =>
		{
			Program.MainMenu();
			World.Box("Rename", new Vector3(300, -300, 0)).AddComponent<ProfilesEditor>().RenameProfile = true;
			GameObject header = World.Obj("Header");
			header.AddComponent<exSpriteFont>();
			header.AddComponent<SetTextUserName>();
		});
		Host.Frame();
	}

	[Fact]
	public void ProfilesAreCreatedSelectedRenamedDeletedAndReadAtTheNextStart()
	{
		World.Fresh();
		MenuWithHeader();
		Create("Anna");
		Assert.Equal("Anna", PlayerPrefs.GetString("player_name_1", ""));
		Assert.Equal("key_1", PlayerPrefs.GetString("player_saves_key_1", ""));
		Assert.Equal("easy", PlayerPrefs.GetString("player_difficult_key_1", ""));
		Assert.Equal("Anna", Label(1));
		// Delete with no slot picked removes nothing.
		Host.Click(Find("Delete"));
		Assert.Equal("Anna", Label(1));
		Assert.Equal(1, PlayerPrefs.GetInt("profile_count", 0));
		// The empty delete must also log no exception.
		Assert.False(World.Logged("Exception"));

		// A duplicate name shows user_exist and leaves the profile count at 1.
		Create("Anna");
		Assert.True(Find("user_exist").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("profile_count", 0));

		Create("Ben");
		Assert.Equal("Ben", Label(2));
		// all_players_count is a separate key from profile_count, and it reaches 2 here.
		Assert.Equal(2, PlayerPrefs.GetInt("all_players_count", 0));

		Host.Click(Find("ProfleName_2"));
		Host.Click(Find("Select"));
		Assert.Equal("Ben", PlayerPrefs.GetString("Active_User", ""));
		Assert.Equal("key_2", PlayerPrefs.GetString("Active_User_key", ""));
		Host.Frame();
		Assert.Equal("Ben", Find("Header").GetComponent<exSpriteFont>().text);

		// Renaming applies the typed name to the selected slot 2 and updates both the stored name
		// and the label.
		Host.Click(Find("EnterName"));
		Host.Type("Bob");
		Host.Frame();
		Host.Click(Find("Rename"));
		Assert.Equal("Bob", PlayerPrefs.GetString("player_name_2", ""));
		Assert.Equal("Bob", Label(2));

		Host.Click(Find("ProfleName_1"));
		Host.Click(Find("Delete"));
		// Deleting slot 1 writes Empty as its name and drops profile_count back to 1. A second
		// Delete leaves the count unchanged.
		Assert.Equal("Empty", PlayerPrefs.GetString("player_name_1", ""));
		Assert.Equal(1, PlayerPrefs.GetInt("profile_count", 0));
		Host.Click(Find("Delete"));
		Assert.Equal(1, PlayerPrefs.GetInt("profile_count", 0));

		World.Restart();
		// After a restart GameData loads the profile that was selected, Ben, and its save key.
		Host.Load(() => World.Obj("GameData").AddComponent<GameData>());
		Assert.Equal("Ben", GameData.CurrentProfileName);
		Assert.Equal("key_2", GameData.PlayerSaveKey);
	}

	[Fact]
	public void ANewProfileKeepsItsVolumesUnderItsSaveKey()
	{
		World.Fresh();
		MenuWithHeader();
		Create("Anna");
		PlayerPrefs.SetFloat("player_music_vol_key_1", 0.8f);
		Host.Click(Find("ProfleName_1"));
		Host.Click(Find("Select"));
		// Selecting the new profile writes a default sfx volume of 0.5 under its key.
		// GameData.SoundVolume then reads the music value that was set directly.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("player_sfx_vol_key_1", -1f));
		Assert.Equal(0.8f, GameData.SoundVolume);
	}

	static void Music()
	{
		GameObject music = World.Obj("@Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MainMusic>().mainSound = (AudioClip)Resources.Load("Sounds/ho_step", typeof(AudioClip));
	}

	[Fact]
	public void TheActiveProfilesVolumesAndDifficultyAreAppliedAtTheNextStart()
	{
		World.Fresh();
		Host.Load(() =>
		{
			Program.MainMenu();
			World.Box("MusicKnob", new Vector3(-10, -300, 0)).AddComponent<SoundSlider>().music = true;
			Music();
		});
		Host.Frame();
		Create("Anna");
		Host.Point(Find("MusicKnob"));
		Host.MouseDown();
		Host.Frame();
		// Four 25-unit drags on the knob store a music volume of about 0.9167, compared to 3
		// decimals. The same value must be applied to the @Music AudioSource.
		for (int i = 0; i < 4; i++) Host.Touch(new Vector2(25, 0));
		Host.MouseUp();
		Host.Frame();
		float volume = PlayerPrefs.GetFloat("player_music_vol_key_1", 0f);
		Assert.Equal(0.9167f, volume, 3);
		Assert.Equal(volume, Find("@Music").GetComponent<AudioSource>().volume);

		// After a restart the menu reapplies the stored volume and the easy difficulty for the
		// active profile.
		World.Restart();
		Host.Load(() => { Program.MainMenu(); Music(); });
		Host.Frame();
		Assert.Equal("Anna", GameData.CurrentProfileName);
		Assert.Equal(volume, Find("@Music").GetComponent<AudioSource>().volume);
		Assert.Equal("easy", GameData.Difficult);
	}

	[Fact]
	public void TwoProfilesKeepTheirPlacesEachTimeTheMenuIsShown()
	{
		World.Fresh();
		MenuWithHeader();
		Create("Anna");
		Create("Ben");
		for (int shown = 0; shown < 2; shown++)
		{
			// A new sorter is added on each of two passes, and both times slot 1 must be above
			// slot 2 and slot 2 above slot 3.
			Host.Load(() => World.Obj("Sorter").AddComponent<SortUserNames>());
			Assert.True(Find("ProfleName_1").transform.position.y > Find("ProfleName_2").transform.position.y);
			Assert.True(Find("ProfleName_2").transform.position.y > Find("ProfleName_3").transform.position.y);
		}
	}
}
