/*
 * Runs a configurable set of scene effects when the player clicks this object, or when a scripted
 * trigger fires. OnMouseDown applies the gating checks (scene loading, global block flags, hint
 * window, a saved unlock key); VirtualOnMouseDown skips them and is called from Update or from the
 * AutoExecIn timer. If an Activator is set, the player's attached inventory item must match it by
 * name before the item is consumed. The shared finish, DoActions, toggles objects, sprites,
 * colliders, sound and animation, and records progress through SaveLoad and PlayerPrefs keys
 * prefixed with GameData.PlayerSaveKey. Update then fades this sprite and destroys the object once
 * the fade or the sound has ended.
 */
using System;
using UnityEngine;

public class FullActions : MonoBehaviour
{
	/// <summary>
	/// Sets the defaults: -1 in inventarItemId and AutoExecIn, and "none" in EnableThisOn_ID, turn
	/// those features off.
	/// </summary>
	public FullActions()
	{
		this.OnClick = true;
		this.inventarItemId = -1;
		this.inventarScaleSpeed = 0.0025f;
		this.TimeToFlyInInventar = 0.4f;
		this.hintActionIndex = string.Empty;
		this.hintActionIndexOnActivator = string.Empty;
		this.save = true;
		this.ActivatorName = string.Empty;
		this.EnableThisOn_ID = "none";
		this.actionIDFullActionsQuest = string.Empty;
		this.profileName = GameData.CurrentProfileName;
		this.AutoExecIn = -1f;
	}

	/// <summary>
	/// Scans every loaded object of the type, inactive ones included, which GameObject.Find cannot
	/// see. Returns the first object whose name matches, or null.
	/// </summary>
	private UnityEngine.Object FindDisabledObject(string name, System.Type type)
	{
		var objArray = Resources.FindObjectsOfTypeAll(type);
		for (int i = 0; i < objArray.Length; i++)
		{
			UnityEngine.Object obj = objArray[i];
			if (obj.name == name)
			{
				return obj;
			}
		}
		return null;
	}

	private void AddToHint()
	{
	}

	private void OnDisable()
	{
		// Unsubscribes UpdateEnableThisOnID from EventManager.updateId and sets the static
		// closeNow flag on ShowTextPanel.
		ShowTextPanel.closeNow = true;
		EventManager.updateId -= new EventManager.UpdateIdHandler(UpdateEnableThisOnID);
		Invoke("DeleteActiveZone", 0.4f);
	}

	private void OnDestroy()
	{
		Invoke("DeleteActiveZone", 0.4f);
	}

	/// <summary>
	/// Deactivates the object unless its unlock key is saved as 1; with PlayerSaveKey "P1" and
	/// EnableThisOn_ID "door" the key is "P1_door".
	/// </summary>
	public void CheckState()
	{
		if (PlayerPrefs.GetInt(GameData.PlayerSaveKey + "_" + this.EnableThisOn_ID, 0) != 1)
		{
			gameObject.SetActive(false);
		}
	}

	public void UpdateActiveZone()
	{
		Debug.LogError("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<@>>>>>>>>>>>>>>>>>>>>>>>>>>>");
	}

	private void DeleteActiveZone()
	{
	}

	private void AddActiveZone()
	{
	}

	private void OnEnable()
	{
		// AddActiveZone is scheduled only when an activator name is configured, 0.3 s after
		// enabling.
		if (this.ActivatorName != string.Empty)
		{
			Invoke("AddActiveZone", 0.3f);
		}
	}

	private void Start()
	{
		this.questObject = gameObject.GetComponent<QuestObject>();
		// AutoExecIn is divided by 1000, so 1500 fires VirtualOnMouseDown after 1.5 s. This
		// happens only when the object has a collider that is disabled, so it cannot be clicked.
		if (collider && !collider.enabled && this.AutoExecIn != -1f)
		{
			Invoke("VirtualOnMouseDown", this.AutoExecIn/ 1000f);
		}

		// An Activator assigned in the inspector wins; otherwise it is looked up by name, first
		// among active objects, then among inactive ones.
		if (!this.Activator && this.ActivatorName != string.Empty)
		{
			this.Activator = GameObject.Find(this.ActivatorName);
			if (!this.Activator)
			{
				this.Activator = (GameObject)this.FindDisabledObject(this.ActivatorName, typeof(GameObject));
			}
		}
		this.AddToHint();
		if (this.ShowObjectsOnStart.Length > 0)
		{
			this.ShowAllObjects(this.ShowObjectsOnStart);
		}
		if (this.HideObjectsOnStart.Length > 0)
		{
			this.HideAllObjects(this.HideObjectsOnStart);
		}
		if (this.id_text_1 != string.Empty)
		{
			// The text panel exists only when id_text_1 is set, so textPanel can stay null; the
			// click paths check for that.
			this.textPanel = gameObject.AddComponent<ShowTextPanel>();
			this.textPanel.id_text_1 = this.id_text_1;
		}
		if (this.FadeThisOnClick)
		{
			// The sprite is fetched only for fading; DoActions and Update both require it before a
			// fade starts.
			this.sprite = gameObject.GetComponent<exSprite>();
		}
		if (this.MoveToInventar != null && this.inventarItemId != -1)
		{
			this.flyToHUD = GameObject.Find("FlyToHUD").transform;
			// The inventory sprite stays transparent until the fade ends in Update. FlyToHUD is
			// added only if missing, so it is never stacked.
			this.MoveToInventar.color = new Color(1f, 1f, 1f, 0f);
			if (!this.MoveToInventar.GetComponent<FlyToHUD>())
			{
				var flyToHUD = this.MoveToInventar.gameObject.AddComponent<FlyToHUD>();
				flyToHUD.ObjectID = this.inventarItemId;
				flyToHUD.objToMove = this.flyToHUD;
				flyToHUD.scale = this.inventarItemScale;
				flyToHUD.scaleSpeed = this.inventarScaleSpeed;
				flyToHUD.TimeToStartFly = this.TimeToFlyInInventar;
            }
			// Clones the scene object "pick_item" and hides its renderer; DoActions moves it onto
			// the inventory sprite, and the end of the fade shows it.
			this.pickItemParticle = (GameObject)Instantiate(GameObject.Find("pick_item"));
			this.pickItemParticle.GetComponent<ParticleRenderer>().enabled = false;
		}
		if (this.RemoveActivatorAfterUse)
		{
			// The Inventory is resolved only when the activator is consumed, because deleteItem is
			// its only use here.
			this.inventar = GameObject.Find("_inventoreBehavior").GetComponent<Inventory>();
		}
	}

	private void ShowFinalText()
	{
		// Reuses or adds the panel, switches it to the final text id and clears notShow so the
		// panel can display.
		if (this.id_text_2_final != string.Empty)
		{
			this.textPanel = gameObject.GetComponent<ShowTextPanel>();
			if (!this.textPanel)
			{
				this.textPanel = gameObject.AddComponent<ShowTextPanel>();
			}
			this.textPanel.id_text_1 = this.id_text_2_final;
			ShowTextPanel.notShow = false;
		}
	}

	private void UpdateEnableThisOnID()
	{
	}

	private void Update()
	{
		// Nothing runs while a level is loading.
		if (GameData.LoadingNewLevel)
		{
			return;
        }
		// Detects an unlock once: the key "P1_door" has become 1 and "P1_door_USED_OBJ_" plus the
		// object name is still 0. The used flag stops it after a reload, and setting
		// EnableThisOn_ID to "none" stops it for this session.
		if (this.EnableThisOn_ID != "none" && PlayerPrefs.GetInt(GameData.PlayerSaveKey + "_" + this.EnableThisOn_ID, 0) == 1 && PlayerPrefs.GetInt(GameData.PlayerSaveKey + "_" + this.EnableThisOn_ID + "_USED_OBJ_" + name, 0) == 0)
		{
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + this.EnableThisOn_ID + "_USED_OBJ_" + name, 1);
			this.EnableThisOn_ID = "none";
			this.VirtualOnMouseDown();
		}
		// With OnClick off, fading and deferred deletion never run.
		if (!this.OnClick)
		{
			return;
		}
		if (this.startFade && this.sprite)
		{
			// The fade repeats each frame until FadeDownExSprite returns true, which clears
			// startFade and runs the end-of-fade steps once.
			this.startFade = !GlobalEffects.FadeDownExSprite(this.sprite, 0f, 50f);
			if (!this.startFade)
			{
				if (this.MoveToInventar != null && this.inventarItemId != -1)
				{
					this.MoveToInventar.color = new Color(1f, 1f, 1f, 1f);
					this.pickItemParticle.GetComponent<ParticleRenderer>().enabled = true;
				}
				// When a click sound exists, deletion waits: canDelete is set and the collider is
				// disabled against further clicks. The block below destroys the object after the
				// sound. Without a sound it is saved as deleted and destroyed at once.
				if (this.DeleteThisOnFaded)
				{
					this.canDelete = true;
					if (this.playSoundOnClick)
					{
						if (collider)
						{
							collider.enabled = false;
						}
					}
					else
					{
						if (this.save)
						{
							SaveLoad.SaveDeletedObjects(gameObject.name);
						}
						Destroy(gameObject);
					}
				}
			}
		}
		// this.audio is the one-shot source that plays the clip; it is gone once the clip ended.
		if (this.canDelete && this.playSoundOnClick && (!this.audio || !this.audio.isPlaying))
		{
			if (this.save)
			{
				SaveLoad.SaveDeletedObjects(gameObject.name);
			}
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Enables each sprite and sets alpha to 1; null entries are logged and skipped.
	/// </summary>
	private void ShowAllObjects(exSprite[] Objects)
	{
		for (int i = 0; i < Objects.Length; i++)
		{
			if (Objects[i])
			{
				if (!Objects[i].enabled)
				{
					Objects[i].enabled = true;
				}
				Objects[i].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				Debug.LogError("Object was destroed  |My error| ");
			}
		}
	}

	/// <summary>
	/// Hides by alpha 0 only; the sprites stay enabled.
	/// </summary>
	private void HideAllObjects(exSprite[] Objects)
	{
		for (int i = 0; i < Objects.Length; i++)
		{
			Objects[i].color = new Color(1f, 1f, 1f, 0f);
		}
	}

	private void EnableColiders()
	{
		// The entries are Transforms; each collider on them is switched on if present.
		for (int i = 0; i < this.enableColider.Length; i++)
		{
			if (this.enableColider[i].collider)
			{
				this.enableColider[i].collider.enabled = true;
			}
		}
	}

	private void DisableObjects()
	{
		// The windowIsOpen reset happens once per entry, and only when the array is non-empty.
		for (int i = 0; i < this.DisableObject.Length; i++)
		{
			if (this.disableHaveWindow)
			{
				GameData.windowIsOpen = false;
			}
			// When this object is listed, it is made inert instead of deactivated: the component,
			// collider, sprite and animation are disabled, DisableOnSoundEnd is attached, and the
			// object stays active.
			if (this.DisableObject[i] == gameObject)
			{
				enabled = false;
				if (gameObject.collider)
				{
					gameObject.collider.enabled = false;
				}
				var ownSprite = GetComponent<exSprite>();
				if (ownSprite)
				{
					ownSprite.enabled = false;
				}
				var ownAnimation = GetComponent<exSpriteAnimation>();
				if (ownAnimation)
				{
					ownAnimation.enabled = false;
                }
				gameObject.AddComponent<DisableOnSoundEnd>();
				if (this.save)
				{
					SaveLoad.SaveDisableObjects(this.DisableObject[i].name);
				}
			}
			else
			{
				if (this.save)
				{
					SaveLoad.SaveDisableObjects(this.DisableObject[i].name);
				}
				this.DisableObject[i].SetActive(false);
			}
		}
	}

	private void DisableColiders()
	{
		for (int i = 0; i < this.disableColider.Length; i++)
		{
			if (this.disableColider[i].collider)
			{
				this.disableColider[i].collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// Runs 0.1 s after a successful activator use when RemoveThisOnActive is set. It clears
	/// notShow, saves the deletion by name and destroys the object.
	/// </summary>
	private void DeleteThis()
	{
		if (ShowTextPanel.notShow)
		{
			ShowTextPanel.notShow = false;
		}
		if (this.save)
		{
			SaveLoad.SaveDeletedObjects(gameObject.name);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Runs 0.1 s after activator use to lift the notShow suppression set during that use.
	/// </summary>
	private void EnableShowTextPanel()
	{
		ShowTextPanel.notShow = false;
	}

	/// <summary>
	/// A programmatic click without OnMouseDown's block, hint-window and unlock checks. Each hint
	/// index is stored at slot FoundItemsCount: with count 3 the key is "hintActionIndex_3_P1", and
	/// the count becomes 4 and is saved.
	/// </summary>
	private void VirtualOnMouseDown()
	{
		if (this.hintActionIndex != string.Empty)
		{
			PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount + "_" + GameData.PlayerSaveKey, this.hintActionIndex);
			HintMap.FoundItemsCount++;
			PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);
		}
		if (this.Activator)
		{
			// Matching is by name only: the item attached to the cursor must have the Activator's
			// name.
			if (GameData.atachedObject == this.Activator.name)
			{
				if (this.questObject && this.questObject.FinishOnFullAction)
				{
					this.questObject.QuestCompleted();
				}
				// Suppresses the text panel, remembers the used item and detaches it from the
				// cursor before the effects run.
				ShowTextPanel.notShow = true;
				GameData.prewiorsAtachedObject = GameData.atachedObject;
				GameData.atachedObject = string.Empty;
				this.ShowFinalText();
				if (this.exAnimationOnActivator)
				{
					this.exAnimationOnActivator.PlayDefault();
					this.exAnimationOnActivator.playAutomatically = true;
				}
				if (this.XMLAnimation)
				{
					this.XMLAnimation.SetActive(true);
				}
				// Each use decrements the item's saved counter: an item at 2 survives one use, and
				// at 0 it is removed from the inventory and destroyed.
				if (this.RemoveActivatorAfterUse)
				{
					var item = this.Activator.GetComponent<InventaryItem>();
					if (item)
					{
						item.activateCounter--;
						item.saveCounter();
						if (item.activateCounter <= 0)
						{
							this.inventar.deleteItem(item.ID, this.Activator);
							Destroy(this.Activator.gameObject);
						}
					}
					else
					{
						Debug.LogError("Error!!!!!! Cant find InventaryItem");
					}
				}
				if (this.RemoveThisOnActive)
				{
					Invoke("DeleteThis", 0.1f);
				}
				else
				{
					Invoke("EnableShowTextPanel", 0.1f);
                }
				// A successful activator use runs DoActions even when OnClick is off, then
				// returns.
				this.DoActions();
				return;
			}
			if (!this.textPanel)
			{
				return;
			}
			// A wrong item picks WrongUse1, WrongUse2 or WrongUse3, since the integer Range
			// excludes 3. The method then falls through. The wrong-use text stays because
			// atachedObject is not empty, and DoActions still runs when OnClick is set.
			switch (UnityEngine.Random.Range(0, 3))
			{
				case 0:
				{
					this.textPanel.id_text_1 = "WrongUse1";
					break;
				}
				case 1:
				{
					this.textPanel.id_text_1 = "WrongUse2";
					break;
				}
				case 2:
				{
					this.textPanel.id_text_1 = "WrongUse3";
					break;
				}
			}
		}

		if (this.id_text_1 != string.Empty && GameData.atachedObject == string.Empty)
		{
			this.textPanel.id_text_1 = this.id_text_1;
		}
		if (!this.OnClick)
		{
			return;
		}
		this.DoActions();
	}

	private void OnMouseDown()
	{
		// While a scene prefab is loading, clicks are only logged.
		if (LoadScenePrefab.load)
		{
			print(LoadScenePrefab.load + " LoadScenePrefab.load Error");
        }
		else
		{
			// Tutorial objects ignore the block flags and the open hint window.
			if (!this.tutorial)
			{
				if (GameData.BlockOnObjectFly || GameData.BlockOnDialogWindow || GameData.BlockOnGUIWindow)
				{
					return;
				}
			}
			if (!this.tutorial && !this.clickableOnHintWinIsOpen && ShowHintWindow.hintWinOpen)
			{
				return;
			}
			// A locked object ignores clicks until its unlock key is saved as 1.
			if (this.EnableThisOn_ID != "none" && PlayerPrefs.GetInt(GameData.PlayerSaveKey + "_" + this.EnableThisOn_ID, 0) == 0)
			{
				return;
			}
			if (this.Activator)
			{
				if (GameData.atachedObject == this.Activator.name)
				{
					// On a correct activator, hintActionIndex and then hintActionIndexOnActivator
					// go into two consecutive slots. The early return below keeps the general
					// recording at the end from adding a third.
					if (this.hintActionIndexOnActivator != string.Empty)
					{
						if (this.hintActionIndex != string.Empty)
						{
							PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount + "_" + GameData.PlayerSaveKey, this.hintActionIndex);
							HintMap.FoundItemsCount++;
							PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);
						}
                        PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount + "_" + GameData.PlayerSaveKey, this.hintActionIndexOnActivator);
                        HintMap.FoundItemsCount++;
                        PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);
                    }

					if (this.questObject && this.questObject.FinishOnFullAction)
					{
						this.questObject.QuestCompleted();
					}
					ShowTextPanel.notShow = true;
					GameData.prewiorsAtachedObject = GameData.atachedObject;
					GameData.atachedObject = string.Empty;
					this.ShowFinalText();
					if (this.exAnimationOnActivator)
					{
						this.exAnimationOnActivator.PlayDefault();
						this.exAnimationOnActivator.playAutomatically = true;
					}
					if (this.XMLAnimation)
					{
						this.XMLAnimation.SetActive(true);
					}
					if (this.RemoveActivatorAfterUse)
					{
						var item = this.Activator.GetComponent<InventaryItem>();
						if (item)
						{
							item.activateCounter--;
							item.saveCounter();
							if (item.activateCounter <= 0)
							{
								this.inventar.deleteItem(item.ID, this.Activator);
								Destroy(this.Activator.gameObject);
							}
						}
						else
						{
							Debug.LogError("Error!!!!!! Cant find InventaryItem");
						}
					}
					if (this.RemoveThisOnActive)
					{
						Invoke("DeleteThis", 0.1f);
					}
					else
					{
						Invoke("EnableShowTextPanel", 0.1f);
					}
					this.DoActions();
					return;
				}
				if (!this.textPanel)
				{
					return;
				}
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
					{
						this.textPanel.id_text_1 = "WrongUse1";
						break;
					}
					case 1:
					{
						this.textPanel.id_text_1 = "WrongUse2";
						break;
					}
					case 2:
					{
						this.textPanel.id_text_1 = "WrongUse3";
						break;
					}
				}
			}

			if (this.id_text_1 != string.Empty && GameData.atachedObject == string.Empty && this.textPanel != null)
			{
				this.textPanel.id_text_1 = this.id_text_1;
			}
			// Clears the suppression so the panel can show this click's text.
			if (ShowTextPanel.notShow)
			{
				ShowTextPanel.notShow = false;
			}
			// Ordinary clicks, wrong-item clicks included, record hintActionIndex on each click.
			if (this.hintActionIndex != string.Empty)
			{
				PlayerPrefs.SetString("hintActionIndex_" + HintMap.FoundItemsCount + "_" + GameData.PlayerSaveKey, this.hintActionIndex);
				HintMap.FoundItemsCount++;
				PlayerPrefs.SetInt("hintActionIndexCounter_" + GameData.PlayerSaveKey, HintMap.FoundItemsCount);
			}
			if (!this.OnClick)
			{
				return;
			}
			this.DoActions();
		}
	}

	private void EnableObjectsArray()
	{
		if (this.EnableObjects.Length > 0)
		{
			for (int i = 0; i < this.EnableObjects.Length; i++)
			{
				if (this.EnableObjects[i])
				{
					// Objects already parented under "FindedObjects" are skipped entirely.
					if (!this.EnableObjects[i].transform.parent || this.EnableObjects[i].transform.parent.name != "FindedObjects")
					{
						// FlyToHUD items and names containing "GetCoinsWin" are activated but not
						// saved as enabled.
						if (!this.EnableObjects[i].GetComponent<FlyToHUD>() && !this.EnableObjects[i].name.Contains("GetCoinsWin"))
						{
							if (this.save)
							{
								SaveLoad.SaveEnabledObjects(this.EnableObjects[i].name);
							}
						}
						this.EnableObjects[i].SetActive(true);
					}
				}
				else
				{
					// A null entry resets windowIsOpen instead of activating anything.
					GameData.windowIsOpen = false;
				}
			}
		}
	}

	private void DoActions()
	{
		if (this.actionIDFullActionsQuest != string.Empty)
		{
			// The flag is written under two keys. With id "lever" and PlayerSaveKey "P1" they are
			// "leverP1" and "P1_lever". The second matches the EnableThisOn_ID format, so a
			// FullActions whose EnableThisOn_ID is "lever" then unlocks and fires from its Update.
			PlayerPrefs.SetInt(this.actionIDFullActionsQuest + GameData.PlayerSaveKey, 1);
			PlayerPrefs.SetInt(GameData.PlayerSaveKey + "_" + this.actionIDFullActionsQuest, 1);
		}
		if (this.CloseWindow)
		{
			GameData.windowIsOpen = false;
			// Closing is handed to a new GameObject carrying GlobalCloseWindow, and the window is
			// recorded as deleted.
			var globalCloseWindow = (new GameObject()).AddComponent<GlobalCloseWindow>();
			globalCloseWindow.window = this.CloseWindow;
			globalCloseWindow.start = true;
			if (this.save)
			{
				SaveLoad.SaveDeletedObjects(this.CloseWindow.name);
			}
		}
		if (this.DisableObject.Length > 0)
		{
			this.DisableObjects();
		}
		if (this.FadeThisOnClick && this.sprite)
		{
			this.startFade = true;
		}
		if (this.MoveToInventar != null && this.inventarItemId != -1)
		{
			// Parents the particle to the inventory sprite, one unit in front on z; it becomes
			// visible when the fade ends.
			this.pickItemParticle.transform.parent = this.MoveToInventar.transform;
			this.pickItemParticle.transform.localPosition = new Vector3(0f, 0f, -1f);
		}
		this.EnableObjectsArray();
		if (this.EnableCloseUp.Length > 0)
		{
			for (int i = 0; i < this.EnableCloseUp.Length; i++)
			{
				if (this.EnableCloseUp[i])
				{
					// Each close-up is activated and given AutoFadeUpInSceneWindow.
					this.EnableCloseUp[i].gameObject.SetActive(true);
					this.EnableCloseUp[i].gameObject.AddComponent<AutoFadeUpInSceneWindow>();
				}
			}
		}
		if (this.ShowObjects.Length > 0)
		{
			this.ShowAllObjects(this.ShowObjects);
		}
		if (this.enableColider.Length > 0)
		{
			this.EnableColiders();
		}
		if (this.disableColider.Length > 0)
		{
			this.DisableColiders();
        }
		if (this.HideObjects.Length > 0)
		{
			this.HideAllObjects(this.HideObjects);
		}
		if (this.playSoundOnClick != null)
		{
			// The clip plays on a separate object, so it can keep playing after this one is
			// destroyed. The source is kept in audio for Update's deletion check and uses
			// GameData.SfxVolume.
			var oneShotObj = new GameObject();
			oneShotObj.name = "FullAction_Audio";
			var oneShotSource = oneShotObj.AddComponent<AudioSource>();
			this.audio = oneShotSource;
			oneShotSource.playOnAwake = false;
			oneShotSource.clip = this.playSoundOnClick;
			oneShotSource.volume = GameData.SfxVolume;
			oneShotSource.loop = this.soundLoop;
			oneShotSource.Play();
			oneShotObj.AddComponent<DisableOnSoundEnd>();
        }
		if (this.exAnimationOnClick)
		{
			this.exAnimationOnClick.PlayDefault();
			this.exAnimationOnClick.playAutomatically = true;
		}
	}

	public bool tutorial;
    public string hintActionIndex;
    public string hintActionIndexOnActivator;
    public bool save;
    /// <summary>
    /// "none" means no unlock gate; otherwise the saved key PlayerSaveKey + "_" + this value must
    /// be 1.
    /// </summary>
    public string EnableThisOn_ID;
    public string actionIDFullActionsQuest;
    public bool FadeThisOnClick;
    public bool DeleteThisOnFaded;
    public bool OnActivator;
    public GameObject Activator;
    public bool RemoveActivatorAfterUse;
    public bool RemoveThisOnActive;
    public string ActivatorName;
    public GameObject XMLAnimation;
    public exSpriteAnimation exAnimationOnActivator;
    public exSprite[] ShowObjectsOnStart;
    public exSprite[] HideObjectsOnStart;
	public GameObject[] EnableCloseUp;
	public exSprite[] ShowObjects;
    public exSprite[] HideObjects;
    public GameObject[] EnableObjects;
    public GameObject[] DisableObject;
    public Transform[] enableColider;
    public Transform[] disableColider;
    public Transform CloseWindow;
    public exSpriteAnimation exAnimationOnClick;
    public exSprite MoveToInventar;
    public bool inventarItemScale;
    /// <summary>
    /// -1 disables the fly-to-inventory setup.
    /// </summary>
    public int inventarItemId;
    private Transform flyToHUD;
    private float inventarScaleSpeed;
    private float TimeToFlyInInventar;
    private GameObject pickItemParticle;
    public string id_text_1;
    public string id_text_2_final;
    private string profileName;
    /// <summary>
    /// When false, ordinary clicks and triggers skip DoActions; a correct activator still runs it.
    /// </summary>
    public bool OnClick;
    public AudioClip playSoundOnClick;
    public bool soundLoop;
    private AudioSource audio;
    private exSprite sprite;
    private bool startFade;
    private bool startMoveToInventar;
    private ShowTextPanel textPanel;
    private Inventory inventar;
    /// <summary>
    /// Set when the fade ended while a click sound exists; Update then destroys the object after
    /// the sound.
    /// </summary>
    private bool canDelete;
    public bool clickableOnHintWinIsOpen;
    private QuestObject questObject;
    public Transform ActiveZoneObjPos;
    public bool disableHaveWindow;
    private bool hintObjOnScene;
    private Vector3 hintObjOnScenePos;
    private bool hintOnClick;
    private Vector3 hintObjOnClickPos;
    private bool pairHint;
    private HintObject pairHintObject;
    private int ActiveZoneNum;
    private bool deletedActiveZone;
    private EventManager manager;
    /// <summary>
    /// Delay in milliseconds; -1 turns the automatic trigger off.
    /// </summary>
    public float AutoExecIn;
    private bool delAfterWinClose;
    private static Transform Hint_Text_obj;
}
