/*
 * `StartLoad` waits one second, then `LoadRes_2` instantiates the "MainData/MainData" prefab as
 * "data" at a fixed position and refreshes hint data. After another 0.3 s, `LoadRes_1` adds the
 * "@Scene" root at the origin. The delayed calls go through `Invoke` with method-name strings, so
 * renaming these methods breaks the chain.
 */
using UnityEngine;
using System.Collections;

public class LoadLocRes : MonoBehaviour {

    public void StartLoad()
    {
        Invoke("LoadRes_2", 1);
    }
    IEnumerator  LoadLevel()
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync("MyAddLevel"); 
        yield return async; 
                    Debug.Log("Loading complete"); 
    }
    void LoadRes_1()
    {
        GameObject resorce = Resources.Load("MainData/@Scene") as GameObject;
        GameObject sceneRoot = (GameObject) Instantiate(resorce, Vector3.zero, Quaternion.identity);
        sceneRoot.name = "@Scene";
    }
    void LoadRes_2()
    {
        GameObject resorce = Resources.Load("MainData/MainData") as GameObject;
        GameObject data = (GameObject)Instantiate(resorce, new Vector3(828f,-162, -2070f), Quaternion.identity);
        data.name = "data";
        // `HintFromFile.UpdateData` runs before the "@Scene" root is created.
        Invoke("LoadRes_1", 0.3f);
        print("HintFromFile.UpdateData();");
        HintFromFile.UpdateData();
    }
}
