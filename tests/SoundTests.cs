/*
 * Covers the sound components: the music player that survives scene loads and switches tracks, the
 * slider that stores a profile's volume, one-shot effects, and the track bar's limits. Clips are
 * loaded by name from Resources/Sounds. Volumes come from the static GameData.SoundVolume and
 * GameData.SfxVolume, which each test sets after World.Fresh.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
	/// <summary>
	/// Resources.Load returns null when no clip of that name exists, so a missing clip gives a null
	/// here.
	/// </summary>
	static AudioClip Clip(string name) { return (AudioClip)Resources.Load("Sounds/" + name, typeof(AudioClip)); }

	static void MusicScene(bool inHouse)
	{
		GameObject music = World.Obj("@Music");
		music.AddComponent<AudioSource>();
		MainMusic player = music.AddComponent<MainMusic>();
		player.mainSound = Clip("ho_step");
		player.inHouseSound = Clip("turning_vanes");
		// MusicSwitcher tells the player which of its two clips the scene wants.
		World.Obj("Switcher").AddComponent<MusicSwitcher>().inHouse = inHouse;
	}

	[Fact]
	public void OneMusicPlayerCrossFadesIntoTheHouseMusicAndFollowsTheVolume()
	{
		World.Fresh();
		// LoadLevel needs House registered first. House's builder makes a second @Music player,
		// yet only one MainMusic is expected to remain after the load.
		Host.RegisterScene("House", () => MusicScene(true));
		GameData.SoundVolume = 0.4f;
		Host.Load(() => MusicScene(false));
		Host.Frame();
		AudioSource audio = GameObject.Find("@Music").GetComponent<AudioSource>();
		Assert.Equal("ho_step", audio.clip.name);
		Assert.True(audio.isPlaying);
		Assert.Equal(0.4f, audio.volume);

		Application.LoadLevel("House");
		Host.Wait(2f);
		Assert.Single(Resources.FindObjectsOfTypeAll(typeof(MainMusic)));
		Assert.Equal("turning_vanes", audio.clip.name);
		Assert.True(audio.isPlaying);
		// A volume change is picked up on the next frame.
		GameData.SoundVolume = 0.7f;
		Host.Frame();
		Assert.Equal(0.7f, audio.volume);
	}

	[Fact]
	public void DraggingTheMusicSliderSetsAndSavesTheProfilesVolume()
	{
		World.Fresh();
		GameData.PlayerSaveKey = "key_1";
		World.Camera();
		GameObject knob = World.Box("MusicKnob", new Vector3(-10, 0, 0));
		knob.AddComponent<SoundSlider>().music = true;
		Host.Frame();
		Host.Point(knob);
		Host.MouseDown();
		Host.Frame();
		// Four drags of 25 move the knob by 100, from -10 to 90. At that position the test expects
		// a volume of 0.9167, saved under the profile key.
		for (int i = 0; i < 4; i++) Host.Touch(new Vector2(25, 0));
		Host.MouseUp();
		Host.Frame();
		Assert.Equal(90f, knob.transform.position.x, 2);
		Assert.Equal(0.9167f, GameData.SoundVolume, 3);
		Assert.Equal(GameData.SoundVolume, PlayerPrefs.GetFloat("player_music_vol_key_1", 0f));
		// Re-enabling the knob puts it back at the position of the saved volume, wherever it was
		// moved before.
		knob.SetActive(false);
		knob.transform.position = new Vector3(-10, 0, 0);
		knob.SetActive(true);
		Assert.Equal(90f, knob.transform.position.x, 2);
	}

	[Fact]
	public void EffectsPlayAtTheSfxVolumeAndTheirObjectGoesWhenTheClipEnds()
	{
		World.Fresh();
		GameData.SfxVolume = 0.3f;
		World.Camera();
		// The large background box catches clicks that miss every other object.
		GameObject miss = World.Box("Background", new Vector3(0, 0, 10), size: 500);
		miss.AddComponent<MissClick>();
		GameObject minigame = World.Obj("Minigame");
		minigame.AddComponent<MinigameSoundManager>().sounds = new[] { Clip("ho_step"), Clip("turning_vanes") };
		GameObject radio = World.Obj("Radio");
		radio.AddComponent<AudioSource>();
		radio.AddComponent<PlayMusicOnLevelLoaded>().clip = Clip("fine_games");
		Host.Frame();

		GlobalEffects.PlaySound("fine_games");
		AudioSource effect = GameObject.Find("GlobalEffects_Audio").GetComponent<AudioSource>();
		Assert.Equal("fine_games", effect.clip.name);
		Assert.Equal(0.3f, effect.volume);
		Assert.True(effect.isPlaying);
		Host.Click(miss);
		Assert.Equal("misclick", miss.GetComponent<AudioSource>().clip.name);
		Assert.True(miss.GetComponent<AudioSource>().isPlaying);
		minigame.GetComponent<MinigameSoundManager>().Play("turning_vanes");
		Assert.Equal("turning_vanes", minigame.GetComponent<AudioSource>().clip.name);
		Assert.True(radio.GetComponent<AudioSource>().isPlaying);
		// After 0.6 seconds the effect's object has been removed.
		Host.Wait(0.6f);
		Assert.Null(GameObject.Find("GlobalEffects_Audio"));
	}

	[Fact]
	public void TheTrackBarKnobMovesOnlyBetweenItsLimits()
	{
		World.Fresh();
		World.Camera();
		GameObject knob = World.Box("Knob", Vector3.zero);
		TrackBar bar = knob.AddComponent<TrackBar>();
		bar.LeftX = -50;
		bar.RightX = 50;
		Host.Point(knob);
		Host.MouseDown();
		Host.Frame();
		// A drag of 10 moves the knob to 10 and a GUI label shows 10. A further drag of 45 would
		// pass RightX, so the knob stays at 10.
		Host.Touch(new Vector2(10, 0));
		Assert.Equal(10f, knob.transform.position.x, 2);
		Assert.Contains("10", Host.GuiLabels);
		Host.Touch(new Vector2(45, 0));
		Assert.Equal(10f, knob.transform.position.x, 2);
	}
}
