/*
 * Drives a hint button whose gauge must refill before each use. A click asks HintFromFile for the
 * next scripted step. If HintFromFile.emptyHint is still set afterwards, the gauge empties and
 * Update regrows it over a time that depends on difficulty, until HintIsFull shows the full image
 * again. The static position lists feed a chain of TryHint methods, and each one spawns the hint
 * particle at one random entry. When HintFromFile finds a pair activator it sets movePanel and
 * pairPartGO, and MoveToCenter then slides the HUD panel and marks both objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutoHint : MonoBehaviour
{
    public float hintPartPosZ;
    public Transform hogParticle;
    public float delayToPlayHint = 2f;
    private bool stopMove = true;
    public static List<Vector3> ObjectsHintPosition;
    public static List<Vector3> OnClickHintPosition;
    public static List<Vector3> QuestsHintPosition;
    public static List<Vector3> HogsObjectsHintPositions;
    public static List<Vector3> WindowsHint;
    public static List<Vector3> NextSceneHintPositions;
    public static List<HintObject> PairsObjectsHintPositions; 
    /// <summary>
    /// Last particle made by InstantiateParticle. While it exists Hint does nothing; Unity's null
    /// check turns false once DeleteOnDontHaveChildrens destroys it.
    /// </summary>
    private GameObject partCopy;
    /// <summary>
    /// Entry picked by TryHintPairObjects. CreatePairPartiacles reads it, possibly half a second
    /// later through Invoke.
    /// </summary>
    private int pairIndex;
    public static bool resetHints;
    public float timeToClick = 10f;
    private float timeToClickBuf;
    public Transform line;
    private float distance;
    private float ttime;
    public static ShowTextPanel textPanel;

    public static Transform AutoHintTransfotm;
    /// <summary>
    /// Seconds of refill left. Zero means the gauge is full and a click is accepted, and a positive
    /// value means it is refilling. A value that drops below zero is caught in Update and closed by
    /// HintIsFull.
    /// </summary>
    public static float TimeToHint = 0f;
    /// <summary>
    /// HintIsFull copies scaleSpeedBuf back into scaleSpeed, so GetDificult's changes to either one
    /// take effect from there.
    /// </summary>
    public static float scaleSpeed = .0250f;
    public static float scaleSpeedBuf = .0250f;
    /// <summary>
    /// Refill durations in seconds: hintDelay for easy, hardHintDelay for hard.
    /// </summary>
    private float hintDelay = 40;
    private float hardHintDelay = 60;
    public GameObject hintScaleImg;
    public GameObject hintLine;
    private Vector3 lineOrPos;
    public static float YSize = 0f;
    public static float YLinePos = 0f;
    public static float StartTime;
    public static bool Ready = true;
    private float scaleSize = .1f;
    public static bool scaleNow = false;
    private float startTime;
    public Transform fullHintParticle;
    public Transform fullHintPosition;
    public GameObject FullImage;
    /// <summary>
    /// Set while the button sits at the HOG position, so the move into the HOG happens once per
    /// entry.
    /// </summary>
    private bool inHog = false;
    private Vector3 inGamePos;
    /// <summary>
    /// Static, so the lookup by name in Start happens only while the cached object is missing.
    /// </summary>
    private static Transform panel;
    public static Transform _HintPanelMoveObject;
    public static bool movePanel = false;
    public static GameObject pairPartGO;

    void Awake()
    {
        AutoHintTransfotm = transform;
        // Init runs on every Awake, so each new AutoHint starts with empty static lists and any
        // positions added before this point are discarded.
        Init();
        timeToClickBuf = timeToClick;
        distance = 90f;
        hintScaleImg.transform.localScale = new Vector3(hintScaleImg.transform.localScale.x, 2f, .1f);
        TimeToHint = 0f;
    }

    void Start()
    {
        // GameObject.Find returns null when no object has that name, and reading .transform then
        // throws, so these HUD objects must exist when Start runs.
        if (!panel)
        {
            panel = GameObject.Find("HUD.GAME.back").transform;
        }

        if (!_HintPanelMoveObject)
        {
            _HintPanelMoveObject = GameObject.Find("_HintPanelMoveObject").transform;
        }
        // Both positions are kept for restoring: lineOrPos is used when a refill starts, and
        // inGamePos is used when the HOG closes.
        lineOrPos = hintLine.transform.position;
        inGamePos = transform.position;
        GetDificult();
        textPanel = gameObject.AddComponent<ShowTextPanel>();
        textPanel.hintTextPanel = true;
        HintFromFile.hogParticle = hogParticle;
        hintScaleImg.transform.localScale = new Vector3(hintScaleImg.transform.localScale.x, 2f, .1f);
    }

    /// <summary>
    /// Hard raises scaleSpeed to 0.06. Any other value, including the default "easy", sets
    /// scaleSpeedBuf to 0.25, which reaches scaleSpeed only through HintIsFull.
    /// </summary>
    void GetDificult()
    {
        string diff = PlayerPrefs.GetString("player_difficult_" + GameData.PlayerSaveKey, "easy");
        if (diff == "hard")
        {
            scaleSpeed = .060f;
        }
        else
        {
            scaleSpeedBuf = .25f;
        }
    }

    public static void Init()
    {
        ObjectsHintPosition = new List<Vector3>();
        OnClickHintPosition = new List<Vector3>();
        QuestsHintPosition = new List<Vector3>();
        HogsObjectsHintPositions = new List<Vector3>();
        WindowsHint = new List<Vector3>();
        NextSceneHintPositions = new List<Vector3>();
        PairsObjectsHintPositions = new List<HintObject>();
    }

    private void SetInHOGPos()
    {
        Vector3 pos = GameObject.Find("HintPosGameObj").transform.position;
        transform.position = pos;
    }

    void Update()
    {
        MoveToCenter();
        
        // The button is moved to the HintPosGameObj marker with z lowered by 450. inHog stops this
        // from running again every frame.
        if (ActivateHog.HOGActive && !inHog)
        {
            inHog = true;
            Vector3 pos = GameObject.Find("HintPosGameObj").transform.position;
            pos.z -= 450f;
            transform.position = pos;
        }

        // Comparing with inGamePos keeps this write from repeating once the position is restored.
        if (!ActivateHog.HOGActive && transform.position != inGamePos)
        {
            transform.position = inGamePos;
            inHog = false;
        }

        // Refill example on easy: hintDelay is 40 and scale = elapsed/8 reaches 4 at 32 s. The
        // next frame then fails the < 4 test and HintIsFull runs before TimeToHint ends. On hard,
        // hardHintDelay is 60 but elapsed/16 is only 3.75 at 60 s. There, TimeToHint going below
        // zero ends the refill through the else-if branch.
        if (TimeToHint > 0)
        {
            TimeToHint -= Time.deltaTime;
            if (hintScaleImg.transform.localScale.y < 4f)
            {
                scaleNow = true;
                float diffTime = Time.time - startTime;
                float scaleAnimSpeed = diffTime * scaleSpeed;
                float scale;
                // With no saved value the difficulty is "easy", as everywhere else.
                if (PlayerPrefs.GetString("player_difficult_" + GameData.PlayerSaveKey, "easy") == "easy")
                    scale = diffTime / 8;
                else
                    scale = diffTime / 16;
                hintScaleImg.transform.localScale = new Vector3(hintScaleImg.transform.localScale.x,
                                                                scale,
                                                                hintScaleImg.transform.localScale.z);
                // Mathf.Lerp clamps scale/4 to 0..1, so the line runs from -37 to 59 as the bar
                // grows. At scale 2 it sits at -37 + 96 * 0.5 = 11.
                float yLinePos = Mathf.Lerp(-37, 59, scale / 4);
                hintLine.transform.localPosition = new Vector3(hintLine.transform.localPosition.x,
                                                                yLinePos,
                                                                hintLine.transform.localPosition.z);
                // Copied into statics on every refill frame so other code can read the gauge
                // state.
                YSize = hintScaleImg.transform.localScale.y;
                YLinePos = hintLine.transform.localPosition.y;
            }
            else
            {
                HintIsFull();
            }
        }
        else if (TimeToHint != 0)
        {
            // Reached only when TimeToHint went below zero on the last frame. The != 0 test keeps
            // HintIsFull from repeating while the gauge is idle at zero.
            HintIsFull();
        }
    }

    /// <summary>
    /// Setting TimeToHint back to exactly 0 stops both refill branches in Update and lets
    /// OnMouseDown accept the next click.
    /// </summary>
    void HintIsFull()
    {
        scaleNow = false;
        scaleSpeed = scaleSpeedBuf;
        TimeToHint = 0;
        InstantiateFullHintParticle(fullHintParticle, fullHintPosition.position);
        FullImage.SetActive(true);
        Ready = true;
    }

    /// <summary>
    /// Used when the click redirected the player instead of hinting. The gauge stays full and no
    /// refill starts.
    /// </summary>
    void SkipHint()
    {
        FullImage.SetActive(true);
        Ready = true;
    }

    void OnMouseDown()
    {
        // While an object named "HO.hint Particle(Clone)" exists, or GameData.BlockOnGUIWindow is
        // set, clicks are ignored.
        if (GameObject.Find("HO.hint Particle(Clone)") || GameData.BlockOnGUIWindow) return;
        // Only a full gauge accepts a click. Inside a HOG CheckStatus is skipped, so
        // CheckHintIsFull acts on the emptyHint left by the previous request.
        if (TimeToHint == 0f)
        {
            if (!ActivateHog.HOGActive && !inHog)
            {
                HintFromFile.CheckStatus();
                Ready = false;
            }
            Invoke("CheckHintIsFull", .1f);
        }
    }

    /// <summary>
    /// If emptyHint is true, the gauge is emptied and the refill starts; if false, only the full
    /// image is shown again. A saved difficulty other than "hard" or "easy" leaves TimeToHint at 0,
    /// so no refill runs and the next click is accepted at once.
    /// </summary>
    void CheckHintIsFull()
    {
        if (HintFromFile.emptyHint)
        {
            GetDificult();
            startTime = Time.time;
            string diff = PlayerPrefs.GetString("player_difficult_" + GameData.PlayerSaveKey, "easy");
            if (diff == "hard")
            {
                TimeToHint = hardHintDelay;
            }
            if (diff == "easy")
            {
                TimeToHint = hintDelay;
            }
            // Resets the bar to 0.1 high at local y -41 and puts the line back where Start found
            // it. startTime, set above, is the zero point for the refill in Update.
            hintScaleImg.transform.localScale = new Vector3(hintScaleImg.transform.localScale.x, .1f, hintScaleImg.transform.localScale.z);
            hintScaleImg.transform.localPosition = new Vector3(hintScaleImg.transform.localPosition.x, -41f, hintScaleImg.transform.localPosition.z);
            hintLine.transform.position = lineOrPos;
            if (FullImage.activeInHierarchy) FullImage.SetActive(false);
        }
        else
        {
            SkipHint();
        }
    }

    void MoveToCenter()
    {
        if (!movePanel) return;

        bool deltaLeft = false;
        bool deltaRight = false;
        // Above x 2265 the panel slides toward x -475.39, and below 1920 toward x 10000. It moves
        // at 600 units per second with y driven to -60. Once the marker's x lies between those
        // bounds, or exactly on one, the movement stops and the particles are placed.
        if (_HintPanelMoveObject.position.x > 2265f)
        {
            deltaLeft = true;
            panel.position = Vector3.MoveTowards(panel.position, new Vector3(-475.3897f, -60f, panel.position.z), Time.deltaTime * 600f);
        }
        else if (_HintPanelMoveObject.position.x < 1920f)
        {
            deltaRight = true;
            panel.position = Vector3.MoveTowards(panel.position, new Vector3(10000f, -60, panel.position.z), Time.deltaTime * 600f);
        }

        else if (_HintPanelMoveObject.position.x < 2265f && deltaLeft)
        {
            movePanel = false;
            InstantiateActivatorParticle(_HintPanelMoveObject.gameObject);
            InstantiateParticlePairMain(pairPartGO);
        }
        else if(_HintPanelMoveObject.position.x > 1920f && deltaRight)
        {
            movePanel = false;
            InstantiateActivatorParticle(_HintPanelMoveObject.gameObject);
            InstantiateParticlePairMain(pairPartGO);
        }
        else
        {
            // Clearing movePanel first makes this run once per pair hint. The activator gets a
            // particle at its x, and pairPartGO gets a parented one.
            movePanel = false;
            InstantiateActivatorParticle(_HintPanelMoveObject.gameObject);
            InstantiateParticlePairMain(pairPartGO);
        }
    }

    /// <summary>
    /// Parents the particle to go so it follows the object, and offsets it by the BoxCollider's
    /// center in x and y; any other collider type fails the cast. z is the main camera's z plus 1.
    /// </summary>
    void InstantiateParticlePairMain(GameObject go)
    {
        Transform clone = (Transform)Instantiate(hogParticle, Vector3.zero, Quaternion.identity);
        clone.parent = go.transform;

        if (go.collider)
        {
            Vector3 center = ((BoxCollider)(go.transform.collider)).center;
            Vector3 pos = new Vector3(go.transform.position.x + center.x,
                                         go.transform.position.y + center.y,
                                         Camera.main.transform.position.z + 1f);
            clone.position = pos;
        }
        else
        {
            Vector3 pos = new Vector3(go.transform.position.x, go.transform.position.y, Camera.main.transform.position.z + 1f);
            clone.position = pos;
        }
        // The clone removes itself once it has no children left or a level starts loading.
        clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
        clone.gameObject.SetActive(true);
    }

    /// <summary>
    /// Not parented. It takes only the activator's x, a fixed y of -369.8472, and the camera z plus
    /// 1.
    /// </summary>
    void InstantiateActivatorParticle(GameObject activator)
    {
        GameObject go = activator;
        Transform clone = (Transform)Instantiate(hogParticle, Vector3.zero, Quaternion.identity);

        Vector3 golabPos = activator.transform.position;
        Vector3 pos = new Vector3(go.transform.position.x, -369.8472f, Camera.main.transform.position.z + 1f);
        clone.position = pos;
        clone.gameObject.SetActive(true);
        clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
    }



    /// <summary>
    /// Checks windows, then HOG positions, then scene objects, with createPart false so no particle
    /// is spawned. TryHintObjOnScene can still empty its list when its only entry is the zero
    /// vector.
    /// </summary>
    public bool SceneHaveHintObject()
    {
        if (TryHintWindow(false))
        {
            return true;
        }
        else if (TryHintHog(false))
        {
            return true;
        }
        else if (TryHintObjOnScene(false))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With a window open the order is scene objects, then pairs. Otherwise it is quests, scene
    /// objects, click objects, HOG objects, pairs, windows, and finally SceneHint's position. The
    /// first method that returns true ends the search, and the NoMoreHints text is set when all of
    /// them fail.
    /// </summary>
    void Hint()
    {
        if (partCopy != null) return;
        if (GameData.windowIsOpen)
        {
            if (TryHintObjOnScene())
            {
                Debug.LogError("TryHintObjOnScene");
                return;
            }
            else if (TryHintPairObjects())
            {
                Debug.LogError("TryHintPairObjects");
                return;
            }
            else
            {
                ShowTextMessege();
            }
        }
        else
        {
            if (TryHintQuest())
            {
                Debug.LogError("TryHintQuest");
                return;
            }

            else if (TryHintObjOnScene())
            {
                Debug.LogError("TryHintObjOnScene");
                return;
            }

            else if (TryHintOnClickObject())
            {
                Debug.LogError("TryHintOnClickObject");
                return;
            }

            else if (TryHintHog())
            {
                Debug.LogError("TryHintHog");
                return;
            }

            else if (TryHintPairObjects())
            {
                Debug.LogError("TryHintPairObjects");
                return;
            }

            else if (TryHintWindow())
            {
                Debug.LogError("TryHintWindow");
                return;
            }
            else
            {
                Vector3 scenePos = SceneHint.GetHintPosition();
                // A zero vector from SceneHint counts as no position and falls through to the
                // message.
                if (scenePos != Vector3.zero)
                {
                    Debug.LogError("goToScenePosition");
                    InstantiateParticle(scenePos, false);
                    return;
                }
                else
                {
                    ShowTextMessege();
                }
            }
        }
    }

    /// <summary>
    /// Static so HintFromFile can call it. It needs Start to have created textPanel.
    /// </summary>
    public static void ShowTextMessege()
    {
        textPanel.id_text_1 = "NoMoreHints";
        textPanel.hintText = true;
    }

    /// <summary>
    /// The clone is placed 15 units lower in z than the given position, and no self-removal
    /// component is added to it.
    /// </summary>
    void InstantiateFullHintParticle(Transform partiacle, Vector3 position)
    {
        Transform clone = (Transform)Instantiate(partiacle);

        Vector3 camPos = Camera.main.transform.position;
        clone.position = new Vector3(position.x, position.y, position.z - 15f);
        clone.gameObject.SetActive(true);
    }
    /// <summary>
    /// World positions get z = camera z + 1 and layer 10. GUI positions keep x and y, with z fixed
    /// at 100. The clone is stored in partCopy, which blocks Hint until it is destroyed.
    /// </summary>
    void InstantiateParticle(Vector3 position, bool isGui)
    {
        Vector3 pos;
        if (!isGui)
        {
            pos = new Vector3(position.x, position.y, hintPartPosZ);
        }
        else
        {
            pos = position;
        }
        pos.z = Camera.main.transform.position.z + 1f;
        if (isGui) pos.z = 100f;
        Transform clone = (Transform)Instantiate(hogParticle, pos, Quaternion.identity);
        if (!isGui) clone.gameObject.layer = 10;
        clone.gameObject.AddComponent<DeleteOnDontHaveChildrens>();
        clone.gameObject.SetActive(true);
        partCopy = clone.gameObject;
    }
    /// <summary>
    /// The random index chooses the entry that is tested for visibility and that
    /// CreatePairPartiacles marks.
    /// </summary>
    bool TryHintPairObjects(bool createPart = true)
    {
        // Only one random entry is tested. If its activator is missing or inactive the method
        // returns false, even when another entry would qualify. A closed inventory panel is
        // flagged open, and the particles wait 0.5 s.
        if (PairsObjectsHintPositions.Count > 0)
        {
            int index = Random.Range(0, PairsObjectsHintPositions.Count);
            pairIndex = index;
            GameObject cat = PairsObjectsHintPositions[index].GetActivator();
            if (!cat) return false;
            if (cat.activeInHierarchy)
            {
                if (OpenCloseInventory.panelIsClosed)
                {
                    OpenCloseInventory.panelIsClosed = false;
                    Invoke("CreatePairPartiacles", .5f);
                }
                else
                {
                    CreatePairPartiacles();
                }
                
                return true;
            }
            else return false;
        }
        else return false;
    }

    void CreatePairPartiacles()
    {
        // The activator gets a GUI particle and is moved to layer 10, and the paired position gets
        // a world particle. The second call overwrites partCopy.
        InstantiateParticle(PairsObjectsHintPositions[pairIndex].GetActivator().transform.position, true);
        PairsObjectsHintPositions[pairIndex].GetActivator().layer = 10;
        InstantiateParticle(PairsObjectsHintPositions[pairIndex].GetObjectPosition(), false);
    }

    bool TryHintWindow(bool createPart = true)
    {
        if (WindowsHint.Count > 0)
        {
            int index = Random.Range(0, WindowsHint.Count);
            Debug.LogError(WindowsHint[index].ToString() + " hint win pos");
            if (createPart)
            {
                InstantiateParticle(WindowsHint[index], false);
            }
            return true;
        }
        else return false;
    }

    bool TryHintHog(bool createPart = true)
    {
        if (HogsObjectsHintPositions.Count > 0)
        {
            int index = Random.Range(0, HogsObjectsHintPositions.Count);
            if (createPart)
            {
                InstantiateParticle(HogsObjectsHintPositions[index], false);
            }
            return true;
        }
        else return false;
    }

    bool TryHintQuest(bool createPart = true)
    {
        if (QuestsHintPosition.Count > 0)
        {
            int index = Random.Range(0, QuestsHintPosition.Count);
            if (createPart)
            {
                InstantiateParticle(QuestsHintPosition[index], false);
            }
            return true;
        }
        else return false;
    }

    bool TryHintObjOnScene(bool createPart = true)
    {
        if (ObjectsHintPosition.Count > 0)
        {
            int index = Random.Range(0, ObjectsHintPosition.Count);
            // A zero vector counts as no hint. If it is the only entry, the list is replaced by an
            // empty one so later checks skip it. Example: {zero} returns false and empties the
            // list; {zero, p} returns false or marks p, by chance.
            if (ObjectsHintPosition[index] == Vector3.zero)
            {
                if (ObjectsHintPosition.Count == 1)
                {
                    ObjectsHintPosition = new List<Vector3>();
                }
                return false;
            }
            if (createPart)
            {
                InstantiateParticle(ObjectsHintPosition[index], false);
            }
            return true;
        }
        else return false;
    }

    bool TryHintOnClickObject(bool createPart = true)
    {
        if (OnClickHintPosition.Count > 0)
        {
            int index = Random.Range(0, OnClickHintPosition.Count);
            if (createPart)
            {
                InstantiateParticle(OnClickHintPosition[index], false);
            }
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Unlike the others, it has no createPart flag and always spawns a particle when the list has
    /// entries.
    /// </summary>
    bool TryHintScene()
    {
        if (NextSceneHintPositions.Count > 0)
        {
            int index = Random.Range(0, NextSceneHintPositions.Count);
            
            InstantiateParticle(NextSceneHintPositions[index], false);
            return true;
        }
        else return false;
    }
}

/// <summary>
/// Checked every frame: an empty transform or a level load destroys the object.
/// </summary>
public class DeleteOnDontHaveChildrens : MonoBehaviour
{
    void Update()
    {
        if (transform.GetChildCount() == 0)
        {
            Destroy(gameObject);
        }

        if (GameData.LoadingNewLevel)
        {
            Destroy(gameObject);
        }
    }
}
