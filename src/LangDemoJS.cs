/*
 * Unity component whose only method, Main, has an empty body.
 */
using UnityEngine;

[System.Serializable]
public class LangDemoJS : MonoBehaviour {
    public virtual void Main() {
    }
}
