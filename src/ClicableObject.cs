/*
 * On click, makes this exSprite fully transparent. If animationN is set, it also plays that
 * animation's default clip, moves this object far off screen and removes this component.
 */
using UnityEngine;

public class ClicableObject : MonoBehaviour
{
    private Transform moveTo;
    public exSpriteAnimation animationN;

	void Start () {}

	void Update() {}


    void OnMouseDown()
    {
        exSprite sprite = gameObject.GetComponent<exSprite>();
        if (sprite.color.a <= 1f)
        {
            sprite.color = new Color(1f, 1f, 1f, 0f);

            if(animationN!=null)
            {
                animationN.PlayDefault();
                this.transform.position = new Vector3(-1000f, 1000f, 0f);
                // Only this component is destroyed, so the GameObject itself stays.
                Destroy(this);
            }
        }
    }
    
    void moveToObject()
    {

    }
}
