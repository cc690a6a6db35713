/*
 * Shows where the item picked up in the HUD can be used. While GameData.atachedObject is
 * non-empty, it spawns a copy of GameData.SelectedObjectInHUD inside a copy of the activeZone
 * border at each stored position, and it destroys those copies once nothing is attached. Positions
 * live in two static ten-slot arrays, one for the scene and one for open windows, and
 * GameData.windowIsOpen picks which one is used. Other code fills the arrays and uses the static
 * helpers to query, remove or clear entries. Each instance's Awake wipes both arrays and both
 * counts.
 */
using UnityEngine;

public class ShowActiveZone : MonoBehaviour {

    public GameObject activeZone;

    private GameObject ActiveObjectCopy;

    private GameObject ActiveBordersCopy;

    /// <summary>
    /// These are static, so every instance and the static helpers share them. Each holds 10 slots,
    /// and the matching count tells how many leading slots are in use, so a count above 10 would
    /// index past the end in Update.
    /// </summary>
    public static Vector3[] ArrayActiveZonesPosition;
    public static Vector3[] ArrayActiveZonesPositionInWindows;
    public static int ActiveZoneCount;
    public static int ActiveZoneWinCount;

    /// <summary>
    /// Spawned copies, indexed like the position array they came from. The cleanup branch in Update
    /// destroys whatever is in them.
    /// </summary>
    GameObject[] allObjects;
    GameObject[] allBorders;

    void Awake()
    {
        allObjects = new GameObject[10];
        allBorders = new GameObject[10];
        ArrayActiveZonesPosition = new Vector3[10];
        ArrayActiveZonesPositionInWindows = new Vector3[10];
        ActiveZoneCount = 0;
        ActiveZoneWinCount = 0;
        activeZone.SetActive(false);
        color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is reset; it clears the same state as
    /// Awake.
    /// </summary>
    void Reset()
    {
        allObjects = new GameObject[10];
        allBorders = new GameObject[10];
        ArrayActiveZonesPosition = new Vector3[10];
        ArrayActiveZonesPositionInWindows = new Vector3[10];
        ActiveZoneCount = 0;
        ActiveZoneWinCount = 0;
        activeZone.SetActive(false);
        color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Returns true only when cat is true and pos equals some slot; with cat false the result is
    /// false. The scan covers all 10 slots, including unused zero ones.
    /// </summary>
    public static bool ContainPosition(Vector3 pos, bool cat = false)
    {
        for (int i = 0; i < ArrayActiveZonesPosition.Length; i++)
        {
            if (ArrayActiveZonesPosition[i] == pos)
            {
                if (cat)
                {
                    return true;
                }
            }
        }
        return false;
    }
    

    /// <summary>
    /// Scans all 10 slots, so a zero pos also matches any unused slot.
    /// </summary>
    public static bool ContainPositionWindow(Vector3 pos)
    {
        for (int i = 0; i < ArrayActiveZonesPositionInWindows.Length; i++)
        {
            if (ArrayActiveZonesPositionInWindows[i] == pos)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a compacted copy of the first ActiveZoneCount entries. It drops every entry equal to
    /// pos and every zero entry, and lowers the count once for each one dropped. Example: entries
    /// a, b, a with count 3 and pos a leave b in slot 0 and a count of 1.
    /// </summary>
    public static void DeletePosition(Vector3 pos)
    {
        Vector3[] newArray = new Vector3[10];
        int j = 0;
        // The count shrinks as entries go, so the loop runs over the count it started with.
        int count = ActiveZoneCount;
        for (int i = 0; i < count; i++)
        {
            if (ArrayActiveZonesPosition[i] == Vector3.zero)
            {
                Debug.LogError("Deleted >>>>>>>>>>>>>>>>>>>>>>>>>");
                ActiveZoneCount--;
                continue;
            }

            if (ArrayActiveZonesPosition[i] != pos)
            {
                newArray[j] = ArrayActiveZonesPosition[i];
                j++;
            }
            else
            {
                ActiveZoneCount--;
            }
        }

        ArrayActiveZonesPosition = newArray;
    }

    /// <summary>
    /// Same compaction over the window array, but it walks all 10 slots and drops nothing just for
    /// being zero.
    /// </summary>
    public static void DeletePositionWindow(Vector3 pos)
    {
        Vector3[] newArray = new Vector3[10];
        int j = 0;
        for (int i = 0; i < ArrayActiveZonesPositionInWindows.Length; i++)
        {
            if (ArrayActiveZonesPositionInWindows[i] != pos)
            {
                newArray[j] = ArrayActiveZonesPositionInWindows[i];
                j++;
            }
            else
            {
                ActiveZoneWinCount--;
            }
        }

        ArrayActiveZonesPositionInWindows = newArray;
    }


    /// <summary>
    /// Clears only the scene array; the window array has its own method.
    /// </summary>
    public static void ClearData()
    {
        ArrayActiveZonesPosition = new Vector3[10];
        ActiveZoneCount = 0;
    }

    public static void ClearDataWindow()
    {
        ArrayActiveZonesPositionInWindows = new Vector3[10];
        ActiveZoneWinCount = 0;
    }

    Color color;
    
    /// <summary>
    /// ActiveObjectCopy also works as a flag. Once any copy exists, later frames skip spawning
    /// until the cleanup branch sets it back to null.
    /// </summary>
    void Update()
    {
        if (GameData.atachedObject != string.Empty)
        {

            if (GameData.SelectedObjectInHUD && ActiveObjectCopy == null)
            {
                
                if (GameData.windowIsOpen)
                {
                    Debug.LogError(ActiveZoneWinCount + " ActiveZoneWinCount");
                    Debug.LogError(GameData.windowIsOpen + " windowIsOpen");

                    activeZone.SetActive(true);
                    // An entry within 60 units on both x and y of the entry before it is skipped,
                    // so near duplicates get no second copy. The first entry always spawns.
                    for (int i = 0; i < ActiveZoneWinCount; i++)
                    {
                        bool inZone = false;
                        if (i != 0)
                        {
                            if (ArrayActiveZonesPositionInWindows[i].x + 60f > ArrayActiveZonesPositionInWindows[i-1].x &&
                                ArrayActiveZonesPositionInWindows[i].x - 60f < ArrayActiveZonesPositionInWindows[i-1].x &&
                                ArrayActiveZonesPositionInWindows[i].y + 60f > ArrayActiveZonesPositionInWindows[i-1].y && 
                                ArrayActiveZonesPositionInWindows[i].y - 60f < ArrayActiveZonesPositionInWindows[i-1].y)
                            {
                                Debug.LogError("In x zone");
                                inZone = true;
                            }
                        }

                        if (!inZone)
                        {
                            // The item copy is placed 10 units along z from the camera, and its
                            // border one unit further along z.
                            Vector3 posi = new Vector3(ArrayActiveZonesPositionInWindows[i].x, ArrayActiveZonesPositionInWindows[i].y, Camera.main.transform.position.z + 10f);
                            posi.x += 2.72f;
                            posi.y -= 20.14f;
                            ActiveObjectCopy = Instantiate(GameData.SelectedObjectInHUD, posi, Quaternion.identity) as GameObject;
                            ActiveObjectCopy.name = "SelectedObjectInHUD";
                            ActiveObjectCopy.GetComponent<exSprite>().color = color;
                            ActiveObjectCopy.SetActive(true);
                            InventaryItem item = ActiveObjectCopy.GetComponent<InventaryItem>();
                            // The copy is for display only: its ID is set to -1 and its
                            // InventaryItem and ObjInHUD scripts are turned off.
                            item.ID = -1;
                            ActiveObjectCopy.GetComponent<InventaryItem>().enabled = false;
                            ActiveObjectCopy.GetComponent<ObjInHUD>().enabled = false;
                            allObjects[i] = ActiveObjectCopy;

                            posi = new Vector3(ArrayActiveZonesPositionInWindows[i].x, ArrayActiveZonesPositionInWindows[i].y, Camera.main.transform.position.z + 10f);
                            posi.z++;
                            ActiveBordersCopy = Instantiate(activeZone, posi, Quaternion.identity) as GameObject;
                            ActiveBordersCopy.SetActive(true);
                            allBorders[i] = ActiveBordersCopy;

                            // Parenting comes first, so the 150-unit drop below moves the border
                            // and the item copy together.
                            ActiveObjectCopy.transform.parent = ActiveBordersCopy.transform;
                            posi = ActiveBordersCopy.transform.position;
                            posi.y -= 150f;
                            ActiveBordersCopy.transform.position = posi;
                        }
                    }

                }
                else
                {
                    // With no scene positions it returns before spawning, so ActiveObjectCopy
                    // stays null and the check repeats every frame.
                    if (ActiveZoneCount == 0)
                    {
                        return;
                    }

                    Debug.LogError(ActiveZoneCount + " ActiveZoneCount");

                    activeZone.SetActive(true);
                    for (int i = 0; i < ActiveZoneCount; i++)
                    {
                        Vector3 posi = new Vector3(ArrayActiveZonesPosition[i].x, ArrayActiveZonesPosition[i].y, Camera.main.transform.position.z + 10f);
                        posi.x += 2.72f;
                        posi.y -= 20.14f;
                        ActiveObjectCopy = Instantiate(GameData.SelectedObjectInHUD, posi, Quaternion.identity) as GameObject;
                        ActiveObjectCopy.name = "SelectedObjectInHUD";
                        ActiveObjectCopy.GetComponent<exSprite>().color = color;
                        ActiveObjectCopy.SetActive(true);
                        InventaryItem item = ActiveObjectCopy.GetComponent<InventaryItem>();
                        item.ID = -1;
                        ActiveObjectCopy.GetComponent<InventaryItem>().enabled = false;
                        ActiveObjectCopy.GetComponent<ObjInHUD>().enabled = false;
                        allObjects[i] = ActiveObjectCopy;

                        posi = new Vector3(ArrayActiveZonesPosition[i].x, ArrayActiveZonesPosition[i].y, Camera.main.transform.position.z + 10f);
                        posi.z++;
                        ActiveBordersCopy = Instantiate(activeZone, posi, Quaternion.identity) as GameObject;
                        ActiveBordersCopy.SetActive(true);
                        allBorders[i] = ActiveBordersCopy;

                        ActiveObjectCopy.transform.parent = ActiveBordersCopy.transform;
                        posi = ActiveBordersCopy.transform.position;
                        posi.y -= 150f;
                        ActiveBordersCopy.transform.position = posi;
                    }
                }
            }
        }
        else
        {
            // Cleanup runs once, keyed on the template being active, and clears all 10 slots
            // whatever the count was.
            if (activeZone.activeInHierarchy)
            {
                activeZone.SetActive(false);
                ActiveObjectCopy = null;
                for (int i = 0; i < 10; i++)
                {
                    if (allObjects[i] != null)
                    {
                        Destroy(allObjects[i]);
                    }
                    
                    if (allBorders[i] != null)
                    {
                        Destroy(allBorders[i]);
                    }
                }
            }
        }   
    }
}
