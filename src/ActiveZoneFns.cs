/*
 * Declares an empty AddActiveZone method and empty Unity callbacks, so attaching this component
 * adds no behavior.
 */
using UnityEngine;

public class ActiveZoneFns : MonoBehaviour {
	
    void AddActiveZone()
    {

    }
    void Start()
    {

    }
    void Update()
    {

    }
    void OnMouseDown()
    {

    }
	
}
