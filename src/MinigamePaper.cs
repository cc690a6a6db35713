/*
 * Runs a puzzle in which each click on the paper leaves a mark and is recorded; it is won once
 * every one of 15 target points has a recorded click near it. OnMouseDown spawns a frontPrefab
 * overlay whose material offsets follow the click and a chernilaPrefab copy at the click. It then
 * shows the flask beside the click for 0.7 s and calls CheckForWin. The flask's visibility doubles
 * as a cooldown, because clicks are ignored while it is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MinigamePaper : MonoBehaviour
{
    public string actionID = string.Empty;

    public GameObject[] deleteObjects;

    public GameObject[] enableGameObjects;

    [SerializeField]
    private Transform frontPrefab;

    [SerializeField]
    private Transform chernilaPrefab;

    [SerializeField]
    private Transform flask;

    /// <summary>
    /// Number of target points; winTouches is sized from it and CheckForWin loops over it.
    /// </summary>
    private int arrLength = 15;

    private Vector3[] winTouches;

    private List<Vector3> touches;

    private MinigameSoundManager soundManager;

    /// <summary>
    /// Each target needs at least one click closer than 95 units. One click may serve several
    /// targets, and extra clicks never hurt. The first target with no such click ends the check.
    /// </summary>
    private void CheckForWin()
    {
        bool flag;
        for (int i = 0; i < this.arrLength; i++)
        {
            flag = false;
            foreach (Vector3 touch in this.touches)
            {
                if (Vector3.Magnitude(touch - this.winTouches[i]) >= 95f)
                {
                    continue;
                }
                flag = true;
                break;
            }
            if (!flag)
            {
                return;
            }
        }
        this.Win();
    }

    private void HideFlask()
    {
        // Skips the hide if the flask was destroyed before the delayed call fired.
        if (this.flask)
        {
            this.flask.gameObject.SetActive(false);
        }
    }

    private void OnMouseDown()
    {
        if (!this.flask.gameObject.activeSelf)
        {
            Transform spawned = (Transform)Instantiate(this.frontPrefab, Vector3.zero, Quaternion.identity);
            spawned.position = new Vector3(0f, 0f, -10f);
            spawned.parent = transform;
            Material material = spawned.renderer.material;
            Vector3 clickPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            float x = clickPoint.x;
            float y = clickPoint.y;
            // For a click at (0, 0), _XOffset is -0.7 - (0 - 0.34) = -0.36 and _YOffset is 0.6 -
            // (25 / 783 + 0.25), about 0.318.
            float xOffset = (-0.7f) - (x / 1000f - 0.34f);
            material.SetFloat("_XOffset", xOffset);
            float yOffset = 0.6f - ((y + 25f) / 783f + 0.25f);
            material.SetFloat("_YOffset", yOffset);
            // The mouse position has zero depth, so the stored point has the camera's z;
            // winTouches use the same z, which makes the distance test two-dimensional in effect.
            this.touches.Add(clickPoint);
            spawned = (Transform)Instantiate(this.chernilaPrefab, Vector3.zero, Quaternion.identity);
            spawned.position = new Vector3(x, y, -20f);
            this.flask.position = new Vector3(x + 90f, y + 30f, -20f);
            this.flask.gameObject.SetActive(true);
            // Hiding the flask after 0.7 s ends the click cooldown.
            Invoke("HideFlask", 0.7f);
            this.soundManager.Play();
            this.CheckForWin();
        }
    }

    private void Start()
    {
        this.soundManager = transform.GetComponent<MinigameSoundManager>();
        this.winTouches = new Vector3[this.arrLength];
        this.winTouches[0] = new Vector3(-190f, -50f, Camera.mainCamera.transform.position.z);
        this.winTouches[1] = new Vector3(-170f, 55f, Camera.mainCamera.transform.position.z);
        this.winTouches[2] = new Vector3(-90f, 150f, Camera.mainCamera.transform.position.z);
        this.winTouches[3] = new Vector3(0f, 180f, Camera.mainCamera.transform.position.z);
        this.winTouches[4] = new Vector3(130f, 150f, Camera.mainCamera.transform.position.z);
        this.winTouches[5] = new Vector3(205f, 50f, Camera.mainCamera.transform.position.z);
        this.winTouches[6] = new Vector3(205f, -50f, Camera.mainCamera.transform.position.z);
        this.winTouches[7] = new Vector3(140f, -140f, Camera.mainCamera.transform.position.z);
        this.winTouches[8] = new Vector3(30f, -180f, Camera.mainCamera.transform.position.z);
        this.winTouches[9] = new Vector3(-95f, -170f, Camera.mainCamera.transform.position.z);
        this.winTouches[10] = new Vector3(-55f, 30f, Camera.mainCamera.transform.position.z);
        this.winTouches[11] = new Vector3(90f, 40f, Camera.mainCamera.transform.position.z);
        this.winTouches[12] = new Vector3(80f, -55f, Camera.mainCamera.transform.position.z);
        this.winTouches[13] = new Vector3(-45f, -65f, Camera.mainCamera.transform.position.z);
        this.winTouches[14] = new Vector3(30f, -30f, Camera.mainCamera.transform.position.z);
        this.touches = new List<Vector3>();
    }

    private void Win()
    {
        for (int i = 0; i < this.enableGameObjects.Length; i++)
        {
            this.enableGameObjects[i].SetActive(true);
        }
        for (int j = 0; j < this.deleteObjects.Length; j++)
        {
            Destroy(this.deleteObjects[j]);
        }
        // Marks the action as done under actionID and the save key, where OnStrAction reads it.
        PlayerPrefs.SetInt(this.actionID + "_" + GameData.PlayerSaveKey, 1);
    }
}
