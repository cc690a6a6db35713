/*
 * Swaps which of two sprites is enabled: inPessed always takes the opposite state of def.
 */
using UnityEngine;

public class GlobalGUI : MonoBehaviour
{
	public static void ChangeButtonStateAlpha (exSprite def, exSprite inPessed)
	{
		if(def.enabled)
		{
			def.enabled = false;
			inPessed.enabled = true;
		}
		else
		{
			def.enabled = true;
			inPessed.enabled = false;
		}
	}
}
