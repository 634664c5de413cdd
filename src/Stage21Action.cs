/*
 * Runs one escape-room stage through UI tap handlers and item-drop handlers that swap sprites,
 * show or hide scene objects and track progress in private flags. Three records come from two
 * lockers and a cushion, and a fourth from a clock that breaks over three taps. Each pickup opens
 * a popup, and the item only enters the inventory when onTapItemGetOk runs. Records dropped on the
 * two tables fill tableL_id and tableR_id, which Update polls until both are set; the pairing then
 * starts either a success animation that hides the boss or one that ends in game over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Stage21Action : MonoBehaviour {

    [SerializeField]
    private GameObject object_door;

    [SerializeField]
    private GameObject obj_boss;
    [SerializeField]
    private GameObject obj_locker1;
    [SerializeField]
    private GameObject obj_locker2;
    [SerializeField]
    private GameObject obj_record1;
    [SerializeField]
    private GameObject obj_record2;
    [SerializeField]
    private GameObject obj_record3;
    [SerializeField]
    private GameObject obj_clock;
    [SerializeField]
    private GameObject obj_clock_dest1;
    [SerializeField]
    private GameObject obj_clock_dest2;
    [SerializeField]
    private GameObject obj_cusion1;
    [SerializeField]
    private GameObject obj_tableL;
    [SerializeField]
    private GameObject obj_tableR;
    [SerializeField]
    private GameObject obj_key;
    [SerializeField]
    private GameObject obj_dj;
    [SerializeField]
    private GameObject obj_anim11;
    [SerializeField]
    private GameObject obj_anim12;
    [SerializeField]
    private GameObject obj_anim11_boss;
    [SerializeField]
    private GameObject obj_anim11_dj;
    [SerializeField]
    private GameObject obj_anim11_blue;
    [SerializeField]
    private GameObject obj_anim11_purple;
    [SerializeField]
    private GameObject obj_anim11_green;
    [SerializeField]
    private GameObject obj_anim11_yellow;
    [SerializeField]
    private GameObject obj_anim12_boss;
    [SerializeField]
    private Sprite image_door_open;
    [SerializeField]
    private Sprite image_locker_open;
    [SerializeField]
    private Sprite image_locker_close;
    [SerializeField]
    private Sprite image_cusion1;
    [SerializeField]
    private Sprite image_cusion2;
    [SerializeField]
    private Sprite image_clock_dest1;
    [SerializeField]
    private Sprite image_clock_dest2;
    [SerializeField]
    private Sprite image_table1;
    [SerializeField]
    private Sprite image_table2;
    [SerializeField]
    private Sprite image_table3;
    [SerializeField]
    private Sprite image_table4;
    [SerializeField]
    private Sprite image_boss2;

    [SerializeField]
    private Sprite itemImgKey;
    [SerializeField]
    private Sprite itemImgRecord1;
    [SerializeField]
    private Sprite itemImgRecord2;
    [SerializeField]
    private Sprite itemImgRecord3;
    [SerializeField]
    private Sprite itemImgRecord4;

    /// <summary>
    /// Set only by OnKeyUse; onTapLockedDoor checks it to choose between the locked sound and the
    /// stage clear.
    /// </summary>
    private bool isKeyDropToDoor = false;
    /// <summary>
    /// Open/closed state of the two lockers and the cushion; each tap toggles it and swaps the
    /// sprite to match.
    /// </summary>
    private bool isLocker1Opened = false;
    private bool isLocker2Opened = false;
    private bool isCusionOpened = false;

    /// <summary>
    /// Mark records already picked up, so reopening a locker or the cushion doesn't show a taken
    /// record again.
    /// </summary>
    private bool hasRecord1 = false;
    private bool hasRecord2 = false;
    private bool hasRecord3 = false;
    private bool hasRecord4 = false;

    /// <summary>
    /// Once either is true, Update stops calling CheckTable, so only one table outcome can start.
    /// </summary>
    private bool isAnim11Started = false;
    private bool isAnim12Started = false;
    /// <summary>
    /// Which record sits on each table, 1 to 4, with 0 meaning empty; ItemUseAction only accepts a
    /// record on a table whose id is still 0.
    /// </summary>
    private int tableL_id = 0;
    private int tableR_id = 0;

    private bool canTapDoor = false;
    private bool isDoorOpened = false;

    [SerializeField]
    private GameObject gameOverlap;
    [SerializeField]
    private ItemManager itemManager;
    [SerializeField]
    private GameObject clearManager;
    [SerializeField]
    private GameObject gameOverManager;
    [SerializeField]
    private SnapScrollRect snapScroll;

	/// <summary>
	/// Makes sure a StageManager exists, because onTapLockedDoor reads
	/// StageManager.Instance.StageNumber when clearing.
	/// </summary>
	public void Awake () {
        if (StageManager.Instance == null) {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
		
	}

    /// <summary>
    /// Unregisters the drop handler added in OnEnable; a new delegate over the same instance and
    /// method compares equal under C# delegate equality.
    /// </summary>
    void OnDisable() {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null) {
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    /// <summary>
    /// Registers ItemUseAction with the ActionManager on the object tagged "Manager", which is how
    /// item drops reach this stage; if no such object is found, no handler is added.
    /// </summary>
    void OnEnable() {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null) {
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));        
        }
    }

    /// <summary>
    /// Tapping the boss fails the stage: it shows gameOverlap, swaps to the second boss sprite and
    /// starts the game-over coroutine.
    /// </summary>
    public void onTapBoss() {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.GetComponent<Image>().sprite = image_boss2;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    /// <summary>
    /// Picks up record 1, 2 or 3 and opens its popup; gameOverlap stays active until onTapItemGetOk
    /// adds the item and releases it.
    /// </summary>
    public void OnTapRecord(int id) {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        if (id == 1) {
            obj_record1.SetActive(false);
            hasRecord1 = true;
            itemManager.OnTappedItem("item/record1");
            itemManager.getItemPopup("m128_record1_pop");
        } else if (id == 2) {
            obj_record2.SetActive(false);
            hasRecord2 = true;
            itemManager.OnTappedItem("item/record2");
            itemManager.getItemPopup("m129_record2_pop");
        } else if (id == 3){
            obj_record3.SetActive(false);
            hasRecord3 = true;
            itemManager.OnTappedItem("item/record3");
            itemManager.getItemPopup("m130_record3_pop");
        }
    }

    /// <summary>
    /// The clock breaks in three taps: id 1 swaps the clock for dest1, id 2 swaps dest1 for dest2,
    /// and id 3 removes dest2 and hands out record 4. Only id 3 leaves gameOverlap active, since it
    /// waits for the popup's OK.
    /// </summary>
    public void OnTapClock(int id) {
        if (id == 1) {
            gameOverlap.SetActive(true);
            SoundControl.Instance.playSE("s_break", false);
            obj_clock.SetActive(false);
            obj_clock_dest1.SetActive(true);
            gameOverlap.SetActive(false);
        }else if (id == 2) {
            gameOverlap.SetActive(true);
            SoundControl.Instance.playSE("s_break", false);
            obj_clock_dest1.SetActive(false);
            obj_clock_dest2.SetActive(true);
            gameOverlap.SetActive(false);
        } else if (id == 3) {
            gameOverlap.SetActive(true);
            SoundControl.Instance.playSE("s_get", false);
            obj_clock_dest2.SetActive(false);
            hasRecord4 = true;
            itemManager.OnTappedItem("item/record4");
            itemManager.getItemPopup("m131_record4_pop");
        }
    }

    /// <summary>
    /// Toggles locker 0 or 1; opening shows the record inside only if it hasn't been picked up, and
    /// closing hides it either way.
    /// </summary>
    public void OnTapLocker(int id) {
        SoundControl.Instance.playSE("s_locker", false);
        if (id == 0 ) {
            if (!isLocker1Opened) {
                obj_locker1.GetComponent<Image>().sprite = image_locker_open;
                isLocker1Opened = true;
                obj_record1.SetActive(!hasRecord1);
            } else {
                obj_locker1.GetComponent<Image>().sprite = image_locker_close;
                isLocker1Opened = false;
                obj_record1.SetActive(false);
            }
        } else if (id == 1) {
            if (!isLocker2Opened) {
                obj_locker2.GetComponent<Image>().sprite = image_locker_open;
                isLocker2Opened = true;
                obj_record2.SetActive(!hasRecord2);
            } else {
                obj_locker2.GetComponent<Image>().sprite = image_locker_close;
                isLocker2Opened = false;
                obj_record2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same toggle as the lockers, applied to the cushion that holds record 3.
    /// </summary>
    public void OnTapCusion() {
        SoundControl.Instance.playSE("s_set", false);        
        if (!isCusionOpened) {
            obj_cusion1.GetComponent<Image>().sprite = image_cusion2;
            isCusionOpened = true;
            obj_record3.SetActive(!hasRecord3);

        } else {
            obj_cusion1.GetComponent<Image>().sprite = image_cusion1;
            isCusionOpened = false;
            obj_record3.SetActive(false);
        }

    }

    /// <summary>
    /// Clears only after the key has been dropped on the door; before that it just plays the locked
    /// sound.
    /// </summary>
    public void onTapLockedDoor() {
        if (!isKeyDropToDoor) {
            SoundControl.Instance.playSE("s_dont_open", false);      
        } else {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(11, StageManager.Instance.StageNumber));
        }
    }


    /// <summary>
    /// Besides deactivating the key, makes its image transparent and not a raycast target. No flag
    /// is set here; the key enters the inventory through onTapItemGetOk.
    /// </summary>
    public void OnTapKey() {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        obj_key.SetActive(false);
        obj_key.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        obj_key.GetComponent<Image>().raycastTarget = false;
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }

    /// <summary>
    /// Puts a record on the left table: removes it from the inventory, shows the matching table
    /// sprite and stores its number in tableL_id for CheckTable.
    /// </summary>
    public void OnUseRecordL(string tag) {
        SoundControl.Instance.playSE("s_set", false);
        deleteItem(tag);
        if (tag == "item/record1") {
            obj_tableL.GetComponent<Image>().sprite = image_table1;
            tableL_id = 1;
        } else if (tag == "item/record2") {
            obj_tableL.GetComponent<Image>().sprite = image_table2;
            tableL_id = 2;
        } else if (tag == "item/record3") {
            obj_tableL.GetComponent<Image>().sprite = image_table3;
            tableL_id = 3;
        } else if (tag == "item/record4") {
            obj_tableL.GetComponent<Image>().sprite = image_table4;
            tableL_id = 4;
        }
    }

    /// <summary>
    /// Mirror of OnUseRecordL for the right table and tableR_id.
    /// </summary>
    public void OnUseRecordR(string tag) {
        SoundControl.Instance.playSE("s_set", false);
        deleteItem(tag);
        if (tag == "item/record1") {
            obj_tableR.GetComponent<Image>().sprite = image_table1;
            tableR_id = 1;
        } else if (tag == "item/record2") {
            obj_tableR.GetComponent<Image>().sprite = image_table2;
            tableR_id = 2;
        } else if (tag == "item/record3") {
            obj_tableR.GetComponent<Image>().sprite = image_table3;
            tableR_id = 3;
        } else if (tag == "item/record4") {
            obj_tableR.GetComponent<Image>().sprite = image_table4;
            tableR_id = 4;
        }
    }

    /// <summary>
    /// Waits until both tables hold a record, then picks the outcome: only record 2 on the left
    /// with record 4 on the right starts doAnim11; every other pair, including 4 left and 2 right,
    /// starts doAnim12. Setting the started flag first stops Update from calling this again.
    /// </summary>
    private void CheckTable() {
        if (tableL_id == 0 || tableR_id == 0) {
            return;
        } else {
            if (tableL_id == 2 && tableR_id == 4) {
                isAnim11Started = true;
                StartCoroutine(doAnim11());
            } else {
                isAnim12Started = true;
                StartCoroutine(doAnim12());
            }
        }
    }

    /// <summary>
    /// Success path: replaces the DJ with the animation, plays s_dj for 13 seconds, then stops it,
    /// plays the key-drop sound, hides the boss and releases gameOverlap.
    /// </summary>
    private IEnumerator doAnim11() {
        gameOverlap.SetActive(true);
        obj_dj.SetActive(false);
        obj_anim11.SetActive(true);
        SoundControl.Instance.playSE("s_dj", true);
        yield return new WaitForSeconds(13.0f);
        SoundControl.Instance.StopSE();
        SoundControl.Instance.playSE("s_KeyDrop", false);
        obj_boss.SetActive(false);
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Failure path: plays the second animation with two sounds three seconds apart, then starts
    /// game over, leaving gameOverlap active.
    /// </summary>
    private IEnumerator doAnim12() {
        gameOverlap.SetActive(true);
        obj_dj.SetActive(false);
        obj_anim12.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        SoundControl.Instance.playSE("s_dj2", false);
        yield return new WaitForSeconds(3.0f);
        SoundControl.Instance.playSE("s_ex", false);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(11, 1.0f));
    }

    /// <summary>
    /// Polls the table state every frame until an outcome starts. While doAnim12 runs it calls
    /// SetNativeSize each frame so the boss image's rect follows whatever sprite it currently
    /// shows.
    /// </summary>
    private void Update() {
        if (!isAnim11Started && !isAnim12Started) {
            CheckTable();
        }
        if (isAnim12Started) {
            obj_anim12_boss.GetComponent<Image>().SetNativeSize();
        }
        
    }

    /// <summary>
    /// Drop callback from ActionManager: target is the name of the object dropped on and tag is the
    /// dragged item's tag. Key on Image_door opens it; a record on a table is accepted only while
    /// that table's id is 0, so a placed record stays put.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag) {
        if (tag == "item/key" && target == "Image_door") {
            OnKeyUse();
        } else if (target == "obj_tableL" && tableL_id == 0) {
            if (tag == "item/record1" || tag == "item/record2" || tag == "item/record3" || tag == "item/record4") {
                OnUseRecordL(tag);
            }
        } else if (target == "obj_tableR" && tableR_id == 0) {
            if (tag == "item/record1" || tag == "item/record2" || tag == "item/record3" || tag == "item/record4") {
                OnUseRecordR(tag);
            }
        }
    }

    /// <summary>
    /// Opens the door sprite, removes the key from the inventory and sets isKeyDropToDoor so the
    /// next door tap clears.
    /// </summary>
    public void OnKeyUse() {
        SoundControl.Instance.playSE("s_door_open", false);
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    /// <summary>
    /// Popup OK button: the item stored by itemManager.OnTappedItem is added to the inventory only
    /// here, then item positions are reset and gameOverlap released.
    /// </summary>
    public void onTapItemGetOk() {
        SoundControl.Instance.playSE("s_OK", false);
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Redraws inventory buttons from itemList, mapping indices 0 to 4 onto item1 to item5. An
    /// ITEM_NONE slot hides an active button; a known tag sets the button's sprite and its tag to
    /// match; any other value leaves the button unchanged.
    /// </summary>
    private void ResetItemList() {
        GameObject buttonObj = itemManager.item1;
        for (int i = 0; i < itemManager.itemList.Count; i++) {
            if (i == 0) {
                buttonObj = itemManager.item1;
            }
            if (i == 1) {
                buttonObj = itemManager.item2;
            }
            if (i == 2) {
                buttonObj = itemManager.item3;
            }
            if (i == 3) {
                buttonObj = itemManager.item4;
            }
            if (i == 4) {
                buttonObj = itemManager.item5;
            }
            if (buttonObj.activeSelf && itemManager.itemList[i] == "ITEM_NONE") {
                buttonObj.SetActive(false);
            } else if (itemManager.itemList[i] == "item/key") {
                buttonObj.GetComponent<Image>().sprite = itemImgKey;
                buttonObj.tag = "item/key";
                buttonObj.SetActive(true);
            } else if (itemManager.itemList[i] == "item/record1") {
                buttonObj.GetComponent<Image>().sprite = itemImgRecord1;
                buttonObj.tag = "item/record1";
                buttonObj.SetActive(true);
            } else if (itemManager.itemList[i] == "item/record2") {
                buttonObj.GetComponent<Image>().sprite = itemImgRecord2;
                buttonObj.tag = "item/record2";
                buttonObj.SetActive(true);
            } else if (itemManager.itemList[i] == "item/record3") {
                buttonObj.GetComponent<Image>().sprite = itemImgRecord3;
                buttonObj.tag = "item/record3";
                buttonObj.SetActive(true);
            } else if (itemManager.itemList[i] == "item/record4") {
                buttonObj.GetComponent<Image>().sprite = itemImgRecord4;
                buttonObj.tag = "item/record4";
                buttonObj.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Fills the first ITEM_NONE slot, or appends when none is free, then redraws. For example
    /// ["item/key", "ITEM_NONE"] plus item/record1 becomes ["item/key", "item/record1"].
    /// </summary>
    private void addItem(string item) {
        bool added = false;
        for (int i = 0; i < itemManager.itemList.Count; i++) {
            if (itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE") {
                itemManager.itemList[i] = item;
                added = true;
                break;
            }
        }
        if (!added) {
            itemManager.itemList.Add(item);
        }
        ResetItemList();
    }

    /// <summary>
    /// Replaces every matching entry with ITEM_NONE instead of removing it, so list length and the
    /// slot-to-button mapping stay fixed and addItem can reuse the gap.
    /// </summary>
    private void deleteItem(string item) {
        for (int i = 0; i < itemManager.itemList.Count; i++) {
            if (item == itemManager.itemList[i]) {
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }
        ResetItemList();
    }


}
