/*
 * Runs another stage built the same way: tap and item-drop handlers change sprites and visibility,
 * and pickups go through a popup whose OK button adds the item to the inventory. The rod comes
 * from the second locker. Dropped on obj_zura it yields item/zura, whose confirmation ends the
 * game; dropped on obj_yanky1 or obj_yanky2 it plays a 10.68-second animation that enables the
 * door. After that, onTapDoor opens the door on one tap and clears the stage on the next.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Stage22Action : MonoBehaviour {

    [SerializeField]
    private GameObject object_door;

    [SerializeField]
    private GameObject obj_boss;
    [SerializeField]
    private GameObject obj_boss2;
    [SerializeField]
    private GameObject obj_zura;
    [SerializeField]
    private GameObject obj_rod2;
    [SerializeField]
    private GameObject obj_yanky1;
    [SerializeField]
    private GameObject obj_yanky2;
    [SerializeField]
    private GameObject obj_anim13;
    [SerializeField]
    private GameObject ani_yank1;
    [SerializeField]
    private GameObject ani_yank2;
    [SerializeField]
    private GameObject ani_boss;

    [SerializeField]
    private GameObject obj_after_anim;

    [SerializeField]
    private GameObject obj_locker1;
    [SerializeField]
    private GameObject obj_locker2;
    [SerializeField]
    private GameObject obj_locker3;
    [SerializeField]
    private GameObject obj_rod;
    [SerializeField]
    private Sprite image_door_open;
    [SerializeField]
    private Sprite image_locker_open;
    [SerializeField]
    private Sprite image_locker_close;

    [SerializeField]
    private Sprite itemImgRod;
    [SerializeField]
    private Sprite itemImgZura;

    private bool isKeyDropToDoor = false;
    private bool hasKey = false;
    /// <summary>
    /// Set when the rod is taken, so reopening locker 2 doesn't show it again.
    /// </summary>
    private bool hasRod = false;
    private bool isLocker1Opened = false;
    private bool isLocker2Opened = false;
    private bool isLocker3Opened = false;

    /// <summary>
    /// True only while doAnim13 runs; Update resizes the animation images during that time.
    /// </summary>
    private bool isAnimStarted = false;

    /// <summary>
    /// canTapDoor is set at the end of doAnim13; isDoorOpened splits onTapDoor into an opening tap
    /// and a clearing tap.
    /// </summary>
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
	/// Makes sure a StageManager exists, since onTapDoor reads StageManager.Instance.StageNumber
	/// when clearing.
	/// </summary>
	public void Awake () {
        if (StageManager.Instance == null) {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
	}

    /// <summary>
    /// Removes the handler added in OnEnable; the new delegate over the same instance and method
    /// compares equal to it.
    /// </summary>
    void OnDisable() {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null) {
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    /// <summary>
    /// ItemUseAction only receives drops once registered here, which needs an object tagged
    /// "Manager".
    /// </summary>
    void OnEnable() {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null) {
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));        
        }
    }

    /// <summary>
    /// Tapping a yanky starts game over immediately, with gameOverlap shown.
    /// </summary>
    public void onTapYanky() {
        gameOverlap.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(12, 0.2f));        
    }

    /// <summary>
    /// Tapping the boss swaps obj_boss for obj_boss2 and starts game over.
    /// </summary>
    public void OnTapBoss() {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.SetActive(false);
        obj_boss2.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    /// <summary>
    /// Toggles lockers 0 to 2; only locker 1 holds something, the rod, shown on opening unless
    /// already taken.
    /// </summary>
    public void OnTapLocker(int id) {
        SoundControl.Instance.playSE("s_locker", false);
        if (id == 0) {
            if (!isLocker1Opened) {
                obj_locker1.GetComponent<Image>().sprite = image_locker_open;
                isLocker1Opened = true;
            } else {
                obj_locker1.GetComponent<Image>().sprite = image_locker_close;
                isLocker1Opened = false;
            }
        } else if (id == 1) {
            if (!isLocker2Opened) {
                obj_locker2.GetComponent<Image>().sprite = image_locker_open;
                isLocker2Opened = true;
                obj_rod.SetActive(!hasRod);
            } else {
                obj_locker2.GetComponent<Image>().sprite = image_locker_close;
                isLocker2Opened = false;
                obj_rod.SetActive(false);
            }
        }  else if(id == 2) {
            if (!isLocker3Opened) {
                obj_locker3.GetComponent<Image>().sprite = image_locker_open;
                isLocker3Opened = true;
            } else {
                obj_locker3.GetComponent<Image>().sprite = image_locker_close;
                isLocker3Opened = false;
            }
        }
    }

    /// <summary>
    /// Takes the rod and opens its popup; gameOverlap stays active until the popup is confirmed.
    /// </summary>
    public void onTapRod() {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        obj_rod.SetActive(false);
        hasRod = true;
        itemManager.OnTappedItem("item/rod");
        itemManager.getItemPopup("m88_rod1_pop");
    }

    public void onKeyUse() {
        SoundControl.Instance.playSE("s_door_open", false);
        object_door.GetComponent<Image>().sprite = image_door_open;
        obj_boss.SetActive(true);
        StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));
        deleteItem("item/key");
        isKeyDropToDoor = true;        
    }

    /// <summary>
    /// Ignored until doAnim13 has finished. The first tap opens the door; any later tap starts the
    /// clear.
    /// </summary>
    public void onTapDoor() {
        if (canTapDoor) {
            if (!isDoorOpened) {
                SoundControl.Instance.playSE("s_door_open", false);
                object_door.GetComponent<Image>().sprite = image_door_open;
                isDoorOpened = true;
            } else {
                StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(12, StageManager.Instance.StageNumber));
            }
        }
        
    }

    public void OnRodToZura() {
        gameOverlap.SetActive(true);
        StartCoroutine(doRodZura());
    }

    /// <summary>
    /// Shows the rod for 1.5 seconds, then removes obj_zura and opens the popup for item/zura;
    /// gameOverlap stays on until that popup is confirmed.
    /// </summary>
    private IEnumerator doRodZura() {
        obj_rod2.SetActive(true);
        SoundControl.Instance.playSE("s_rod", false);
        yield return new WaitForSeconds(1.5f);
        obj_rod2.SetActive(false);
        obj_zura.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        itemManager.OnTappedItem("item/zura");
        itemManager.getItemPopup("m28_hairpiece_pop");
    }

    public void OnRodToYanky() {
        gameOverlap.SetActive(true);
        StartCoroutine(doAnim13());
    }

    /// <summary>
    /// Hides both yankies and plays the animation: 1.5 s, rod sound, 6.68 s, run sound, 2.5 s,
    /// 10.68 s in all. It then enables the door, shows the after-animation objects, hides the boss
    /// and obj_zura and releases gameOverlap.
    /// </summary>
    private IEnumerator doAnim13() {
        obj_yanky1.SetActive(false);
        obj_yanky2.SetActive(false);
        obj_anim13.SetActive(true);
        isAnimStarted = true;
        yield return new WaitForSeconds(1.5f);
        SoundControl.Instance.playSE("s_rod", false);
        yield return new WaitForSeconds(6.68f);
        SoundControl.Instance.playSE("s_run", false);
        yield return new WaitForSeconds(2.5f);
        obj_anim13.SetActive(false);
        canTapDoor = true;
        obj_after_anim.SetActive(true);
        obj_boss.SetActive(false);        
        obj_zura.SetActive(false);
        isAnimStarted = false;
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// During the animation, resizes its three images to their current sprites each frame.
    /// </summary>
    private void Update() {
        if (isAnimStarted) {
            ani_boss.GetComponent<Image>().SetNativeSize();
            ani_yank1.GetComponent<Image>().SetNativeSize();
            ani_yank2.GetComponent<Image>().SetNativeSize();
        }
    }

    /// <summary>
    /// Only the rod is handled: on obj_zura it takes the item, on obj_yanky1 or obj_yanky2 it
    /// starts the animation; other drops are ignored.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag) {
        if (tag == "item/rod" && target == "obj_zura") {
            OnRodToZura();
        } else if(tag == "item/rod") {
            if(target == "obj_yanky1" || target == "obj_yanky2") {
                OnRodToYanky();
            }
        }
    }

    /// <summary>
    /// Adds the confirmed item first; if it was item/zura it swaps to obj_boss2 and starts game
    /// over with gameOverlap still up, otherwise it releases the overlay.
    /// </summary>
    public void onTapItemGetOk() {
        SoundControl.Instance.playSE("s_OK", false);
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        if (itemManager.tappedItem == "item/zura") {
            obj_boss.SetActive(false);
            obj_boss2.SetActive(true);
            SoundControl.Instance.playSE("s_ex", false);
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
        } else {
            gameOverlap.SetActive(false);
        }
    }

    /// <summary>
    /// Same redraw as the other stage, but only the rod and zura have sprites here.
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
            } else if (itemManager.itemList[i] == "item/rod") {
                buttonObj.GetComponent<Image>().sprite = itemImgRod;
                buttonObj.tag = "item/rod";
                buttonObj.SetActive(true);
            } else if (itemManager.itemList[i] == "item/zura") {
                buttonObj.GetComponent<Image>().sprite = itemImgZura;
                buttonObj.tag = "item/zura";
                buttonObj.SetActive(true);
            } 
        }
    }


    /// <summary>
    /// Fills the first ITEM_NONE slot, or appends when none is free, then redraws the buttons.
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
    /// Blanks matching entries to ITEM_NONE so slots keep their positions, then redraws.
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
