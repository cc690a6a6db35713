/*
 * Static slots for mouse world positions; nothing here assigns them.
 */
using UnityEngine;

public class GetMousePosition : MonoBehaviour
{
	public static Vector3 MouseWorldPos;
	public static Vector3 MouseWorldPosGlobal;
}
