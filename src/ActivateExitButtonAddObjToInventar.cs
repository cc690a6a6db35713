/*
 * When its public active flag is set, the next frame plays a finishing sound, makes two HUD
 * sprites found by name fully opaque, and jumps the button animation to frame 2. It then clears
 * the flag, so the block runs once per activation. Start must run first, because it finds both
 * objects and creates the AudioSource that Update plays.
 */
using UnityEngine;

public class ActivateExitButtonAddObjToInventar  : MonoBehaviour
{
    public bool active;
    public string currentHog = string.Empty;
    
    AudioClip finAudio;
    AudioSource aSource;

    GameObject button;
    GameObject buttonBorder;

    // Use this for initialization
    void Start ()
    {
        button = GameObject.Find("HID.HOG.okanim");
        buttonBorder = GameObject.Find("HUD.HOG.okbutton");
        
        // The clip loads from Resources under Sounds; if it is not found, no AudioSource is added.
        if (finAudio == null)
            finAudio = Resources.Load("Sounds/fine_hog", typeof(AudioClip)) as AudioClip;
        if (finAudio)
        {
            aSource = gameObject.AddComponent<AudioSource>();
            aSource.clip = finAudio;
            aSource.volume = GameData.SfxVolume;
        }
    }

    void Update ()
    {
        if (active)
        {
            if (!aSource.isPlaying)
                aSource.Play();
                
            exSprite spr;
            
            spr = button.GetComponent<exSprite>();
            spr.color = new Color(1, 1, 1, 1);
            
            spr = buttonBorder.GetComponent<exSprite>();
            spr.color = new Color(1, 1, 1, 1);
            
            exSpriteAnimation anim = button.GetComponent<exSpriteAnimation>();
            
            anim.SetFrame(anim.name, 2);
            active = false;
        }
    }
}
