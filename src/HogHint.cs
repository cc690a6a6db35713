/*
 * Spawns a hint particle over one hidden object in the active hidden-object scene. A click
 * consumes the ready auto hint, picks a random child of the current hog under "_HOGS", and sets
 * `inst`. Each `Update` either first eases the camera back toward its starting position and size
 * 384, or spawns at once. `InstantiateParts` then places one particle copy at that child's
 * position plus `Offset`. `Start` restores a saved hint-ready flag.
 */
using UnityEngine;

public class HogHint : MonoBehaviour
{
	private GameObject objectsParent;
    public GameObject particle;
	public static bool camSizeIncorect=false;
	private GameObject copy;
	private int chekStatus;
    private Vector3 Offset = new Vector3(0, 0, -500);
    private Vector3 stdPos;
	private GameObject taskList;
	private GameObject coinsList;
	private int objNum;
	private bool inst;

	void Start()
	{
		stdPos = Camera.main.transform.position;
		// A stored 1 marks the hint as ready. The key is reset to 0 so the flag is restored only
		// once.
		chekStatus = PlayerPrefs.GetInt("hint_chek_status",0);
		if(chekStatus==1)
		{
			AutoHint.Ready=true;
            PlayerPrefs.SetInt("hint_chek_status", 0);
		}
	}
    void InstantiateFullHintParticle(Transform partiacle, Vector3 position)
    {
        Transform copy = (Transform)Instantiate(partiacle);
        copy.position = position;
        copy.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns true when TaskList or CoinsWindow is active in the hierarchy. Each lookup is cached,
    /// and disabled objects are searched for when `GameObject.Find` misses them.
    /// </summary>
    bool ReturnOnOpenedWindow()
    {
	    if(taskList==null)
			taskList = GameObject.Find("TaskList");
	    if(taskList==null)
			taskList =(GameObject) ObjectsRef.FindDisabledObjectOnPlayMode("TaskList", typeof(GameObject));
		if(taskList!=null)
			if(taskList.activeInHierarchy)
				return true;
	    if(coinsList==null)
		    coinsList = GameObject.Find("CoinsWindow");
	    if(coinsList==null)
		    coinsList=(GameObject) ObjectsRef.FindDisabledObjectOnPlayMode("CoinsWindow", typeof(GameObject));
	    if(coinsList!=null)
			if(coinsList.activeInHierarchy)
					return true;
		return false;
		
	}
    void OnMouseDown()
    {
        if (GameData.windowIsOpen)
            return;
		if (ActivateHog.HOGActive && AutoHint.Ready)
        {
            HintFromFile.emptyHint = true; 
            AutoHint.Ready = false;
            GetHintObject();
            // The size test runs after the child is chosen, so the spawn in `SetStandartCamSize`
            // waits until the zoom reaches 384.
            if (Camera.main.orthographicSize != 384)
                camSizeIncorect = true;
        }
    }

	void Update()
	{
		SetStandartCamSize();
	}

	void SetStandartCamSize()
	{
		if (camSizeIncorect)
        {
            // Position moves at 1500 units per second and size grows at 250 per second, clamped to
            // 384. From size 300 the zoom takes about 0.34 s. The spawn fires on the frame the
            // size reaches 384, whether or not the position has arrived.
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, stdPos, Time.deltaTime * 1500);
            if(Camera.main.orthographicSize<384)
                Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize + Time.deltaTime * 250, 0, 384);
            else
            {
                camSizeIncorect = false;
                InstantiateParts();
            }
        }
        else
        {
            InstantiateParts();
        }
	}

	void Init()
    {
		// Runs its search once. Afterwards `objectsParent` is the child named like
		// `GameData.currentHog`, or stays "_HOGS" itself when no child matches.
		if(objectsParent)
		    return;
		objectsParent = GameObject.Find("_HOGS");
		foreach(Transform child in objectsParent.transform)
            if (child.name == GameData.currentHog)
			{
				objectsParent = child.gameObject;
                break;
			}
    }

	void GetHintObject()
    {
		Init();
		int childrensCount = objectsParent.transform.GetChildCount();
		print(childrensCount);
		// With no children nothing is flagged. `Random.Range` with ints excludes the maximum, so
		// `objNum` lies in 0..count-1.
		if(childrensCount>0)
		{
			if(childrensCount>1)
				objNum = Random.Range(0,childrensCount);
			else
				objNum = 0;
			inst=true;
		}
    }

	void InstantiateParts()
    {
        if (!inst)
            return;
		// Cleared before spawning, so one hint yields one particle.
		inst = false;
		if (particle != null)
        {
			copy = (GameObject) Instantiate(particle,objectsParent.transform.GetChild(objNum).transform.position+Offset,Quaternion.identity);
   			copy.AddComponent<DeleteOnDontHaveChildrens>();
			copy.SetActive(true);
		}
    }
}
