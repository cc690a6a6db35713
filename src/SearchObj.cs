/*
 * A clickable hidden object. A click lifts it to setPositionOnClickZ, and each frame it then moves
 * toward TargetToMove while fading itself and its shadow. When fully transparent it starts the
 * linked ObjFound swing, lowers the quest counter and destroys itself.
 */
using UnityEngine;

public class SearchObj : MonoBehaviour
{
    public exSprite shadowSprite;
    private exSprite mainSprite;
    public Transform TargetToMove;
	
    public float fadeSpeed = 0.01f;
    private float spriteAlpha = 1f;

    public ObjFound objFound;
    public float smooth = 33f;

    bool move = false;
    public object GameObject;
    public float setPositionOnClickZ;

    // Use this for initialization
    void Start()
    {
        mainSprite = gameObject.GetComponent<exSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            moveToObject();
            if (mainSprite.color.a > 0f)
            {
                // spriteAlpha is lowered once for the main sprite and again for the shadow, so
                // with a shadow the fade runs twice as fast: at 0.01 it takes about 50 frames
                // instead of 100.
                mainSprite.color = new Color(1f, 1f, 1f, spriteAlpha -= fadeSpeed);
                if (shadowSprite != null)
                {
                    shadowSprite.color = new Color(1f, 1f, 1f, spriteAlpha -= fadeSpeed);
                }
            }
            if (mainSprite.color.a <= 0f)
            {
				
				 
                objFound.end=true;
                // Destroying shadowSprite removes only that exSprite component, not its object.
                Destroy(shadowSprite);
                QuestComplited.counter -= 1;

                Destroy(gameObject);
            }
        }    
    }



    void OnMouseDown()
    {
        // Disabling the collider keeps a second click from restarting the move.
        collider.enabled = false;        
        transform.position = new Vector3(transform.position.x, transform.position.y, setPositionOnClickZ);
        move = true;
    }

    void moveToObject()
    {
        Vector3 temp = new Vector3(TargetToMove.position.x, TargetToMove.position.y, setPositionOnClickZ);
        transform.position = Vector3.Lerp(transform.position, temp, Time.deltaTime * (smooth+=0.01f));

    }
}
