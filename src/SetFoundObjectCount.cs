using UnityEngine;

/// <summary>
/// Each found-object marker counts itself down in the results counter and highlights the sibling
/// named after the current hidden-object scene.
/// </summary>
public class SetFoundObjectCount : MonoBehaviour {

	void Start () {
		// Each marker that starts lowers the shared count by one; eight of them bring it to zero
		// and trigger the results screen.
		QuestCompletedHOG.itemsCount--;
	}
	void OnEnable () {
		for (int i = 0; i < transform.parent.GetChildCount(); i++) {	
			if(transform.parent.GetChild(i).name == GameData.currentHog){
			 	exSprite s =  transform.parent.GetChild(i).gameObject.GetComponent<exSprite>();
				if(s){
					s.color = new Color(1,1,1,1);
				}
			}
		}
	}
	void OnDestroy(){
		// Destroying any marker resets the count to 8.
		if (QuestCompletedHOG.itemsCount != 8) {
			QuestCompletedHOG.itemsCount = 8;
		}
	}
}
