using UnityEngine;

public class LocationBack : MonoBehaviour {
    public Texture2D tex;
    GameObject go;
    exSprite sprite;
    /// <summary>
    /// Creates a separate sprite object on Awake; the texture in tex is only checked and is never
    /// assigned.
    /// </summary>
    void Awake()
    {
        go = new GameObject();
        sprite = go.AddComponent<exSprite>();
        sprite.name = "New Sprite";
    }
    // Use this for initialization
    void Start()
    {
        if (tex == null)
        {
            Debug.LogError("texture not found");
        }
        else
        { 
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
