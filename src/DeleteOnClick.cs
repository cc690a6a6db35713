using UnityEngine;

public class DeleteOnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Unity sends clicks only if this object has a collider. The whole object is destroyed, not
    /// just this script.
    /// </summary>
    void OnMouseDown()
    {
        Destroy(gameObject); 
    }

}
