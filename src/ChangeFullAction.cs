/*
 * On click, adds a new FullActions to OnObject, marks it as tutorial and copies AddScript's action
 * settings into it. It then destroys removeScript. Nothing happens unless OnObject and
 * removeScript are both set, and AddScript must be set as well.
 */
using UnityEngine;

public class ChangeFullAction : MonoBehaviour {

    public FullActions removeScript;
    public FullActions AddScript;
    public GameObject OnObject;

    void OnMouseDown()
    {
        if (OnObject && removeScript)
        {
            FullActions fa = OnObject.AddComponent<FullActions>();
            fa.tutorial = true;
            fa.OnClick = AddScript.OnClick;
            fa.EnableCloseUp = AddScript.EnableCloseUp;
            fa.ShowObjects = AddScript.ShowObjects;
            fa.HideObjects = AddScript.HideObjects;
            fa.EnableObjects = AddScript.EnableObjects;
            fa.DisableObject = AddScript.DisableObject;
            fa.enableColider = AddScript.enableColider;
            fa.disableColider = AddScript.disableColider;
            fa.CloseWindow = AddScript.CloseWindow;
            Destroy(removeScript);
        }
    }
}
