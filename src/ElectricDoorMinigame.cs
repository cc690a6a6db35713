/*
 * Runs a puzzle of eight lamps in which touching one flips it and its neighbours. It animates
 * their switch sprites in two timed steps and plays an on or off sound. Once every lamp is lit, it
 * enables and destroys the listed objects, then destroys itself. switchNow blocks new touches from
 * the start of TouchSwitcher until ShowLastSwitcher ends the animation, and swNow holds the up to
 * three lamp indices flipped by the last touch, with -1 for none.
 */
using UnityEngine;

public class ElectricDoorMinigame : MonoBehaviour
{   
	public GameObject[] deleteObjects;
	public GameObject[] enableObjects;
	public AudioClip SwitchOnSound;
	public AudioClip SwitchOffSound;
	private AudioSource audio;

	private bool switchNow;

	/// <summary>
	/// Per-lamp state: on mirrors the lights child, sw1 is shown while off, sw2 while on, and sw3
	/// as the in-between pose during a flip.
	/// </summary>
	public struct Switcher
	{
		public bool on;
		public GameObject light;
		public GameObject sw1;
		public GameObject sw2;
		public GameObject sw3;
	}
	private Switcher[] sws;
	private int[] swNow;

    MinigameSoundManager soundManager;

    void Start()
    {
        soundManager = transform.GetComponent<MinigameSoundManager>();

		sws = new Switcher[8]; 
		Transform lamp;

		for (int i = 0; i < 8; i++)
		{
			// Even indices start lit and the last is forced on, so indices 0, 2, 4, 6 and 7 begin
			// lit and 1, 3, 5 begin dark.
			sws[i].on = i % 2 == 0;
			if (i == 7)
			{
				sws[i].on = true;
			}
			lamp = transform.FindChild("lamp." + (i + 1).ToString());
			sws[i].light = lamp.FindChild("lights").gameObject;
			sws[i].sw1 = lamp.FindChild("switch1").gameObject;
			sws[i].sw2 = lamp.FindChild("switch2").gameObject;
			sws[i].sw3 = lamp.FindChild("switch3").gameObject;
			sws[i].light.SetActive(sws[i].on);
			sws[i].sw1.SetActive(!sws[i].on);
			sws[i].sw2.SetActive(sws[i].on);
			sws[i].sw3.SetActive(false);
		}

		swNow = new int[3];
		for (int i = 0; i < 3; i++)
		{
			swNow[i] = -1;
		}
	}

	public void TouchSwitcher(int numb)
	{
		if (!switchNow)
		{
			switchNow = true;

			// numb arrives 1-based; touching lamp 1 flips indices 0 and 1 only, with swNow[1] set
			// to -1 because there is no left neighbour.
			numb--;

			SwitchSwitcher(numb);
			swNow[0] = numb;

			if (numb - 1 > -1)
			{
				SwitchSwitcher(numb - 1);
				swNow[1] = (numb - 1);
			}
			else
			{
				swNow[1] = -1;
			}

			if (numb + 1 < 8)
			{
				SwitchSwitcher(numb + 1);
				swNow[2] = (numb + 1);
			}
			else
			{
				swNow[2] = -1;
			}
		}
	}

	void SwitchSwitcher(int numb)
	{
		sws[numb].on = !sws[numb].on;
		sws[numb].light.SetActive(sws[numb].on);

		// Every flip schedules both animation steps, so a touch with two neighbours queues each
		// step three times.
		Invoke("ShowMiddleSwitcher", 0.1f);
		Invoke("ShowLastSwitcher", 0.2f);
		if (sws[numb].on)
		{
			// One AudioSource is added at the first flip and reused after.
			if (!gameObject.GetComponent< AudioSource>())
				gameObject.AddComponent< AudioSource>();
			audio = gameObject.GetComponent< AudioSource>();
			audio.playOnAwake = false;
			audio.clip = SwitchOnSound;
			audio.volume = GameData.SfxVolume;
			audio.loop = false;
			audio.Play();
		}
		else
		{
			if (!gameObject.GetComponent< AudioSource>())
				gameObject.AddComponent< AudioSource>();
			audio = gameObject.GetComponent< AudioSource>();
			audio.playOnAwake = false;
			audio.clip = SwitchOffSound;
			audio.volume = GameData.SfxVolume;
			audio.loop = false;
			audio.Play();
		}
	}

	/// <summary>
	/// Hides the old pose of each flipped lamp and shows sw3; because on is already toggled, a lamp
	/// now on hides sw1.
	/// </summary>
	void ShowMiddleSwitcher()
	{
		for (int i = 0; i < 3; i++)
		{
			if (swNow[i] != -1)
			{
				if (!sws[swNow[i]].on)
				{
					sws[swNow[i]].sw2.SetActive(false);
				}
				else
				{
					sws[swNow[i]].sw1.SetActive(false);
				}
				sws[swNow[i]].sw3.SetActive(true);
			}
		}
	}

	void Update()
	{
		MainMusic.UpdateVolume(GameData.SfxVolume, audio);
	}

	/// <summary>
	/// Shows the final pose for the new state, then allows touches again.
	/// </summary>
	void ShowLastSwitcher()
	{
		for (int i = 0; i < 3; i++)
		{
			if (swNow[i] != -1)
			{
				sws[swNow[i]].sw3.SetActive(false);
				if (!sws[swNow[i]].on)
				{
					sws[swNow[i]].sw1.SetActive(true);
				}
				else
				{
					sws[swNow[i]].sw2.SetActive(true);
				}
				sws[swNow[i]].sw3.SetActive(false);
			}
		}

		switchNow = false;
		
		CheckForWin();
	}

	/// <summary>
	/// Runs only after the animation; the win needs all eight lamps on at once.
	/// </summary>
	void CheckForWin()
	{
		for (int i = 0; i < 8; i++)
		{
			if (!sws[i].on)
			{
				return;
			}
		}
		Win();
	}

	void Win()
	{
		for (int i = 0; i < enableObjects.Length; i++)
		{
			enableObjects[i].SetActive(true);
		}
		for (int i = 0; i < deleteObjects.Length; i++)
		{
			Destroy(deleteObjects[i]);
		}
		Destroy(gameObject);
	}
}
