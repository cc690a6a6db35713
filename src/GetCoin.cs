/*
 * A click passes coinNum to CoinsFlyToBag, hands the object's name to SaveLoad, and disables its
 * collider.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour
{
	public int coinNum = -1;
	private void OnMouseDown()
	{
		CoinsFlyToBag.CorrectCoinNum = coinNum;
		SaveLoad.SaveDeletedObjects(name);
		collider.enabled = false;
	}
}
