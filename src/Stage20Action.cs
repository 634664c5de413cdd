/*
 * Runs one puzzle room in Unity. The player opens two lockers for a fish bone and fish food,
 * catches a fish with the rod, feeds items to a whale, gets the key the whale gives up after the
 * fish, and opens the door with it to clear the stage. UI taps call the public handlers, and item
 * drops arrive through ItemUseAction while the component is enabled. A pickup raises gameOverlap,
 * hands the item to itemManager and shows a popup; onTapItemGetOk then puts the item in
 * itemManager.itemList and redraws the inventory slots, with "ITEM_NONE" marking an empty slot
 * that can be reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Stage20Action : MonoBehaviour {
    [SerializeField] GameObject object_door;
    [SerializeField] GameObject obj_locker1;
    [SerializeField] GameObject obj_locker2;
    [SerializeField] GameObject obj_fishbone;
    [SerializeField] GameObject obj_fishfood;
    [SerializeField] GameObject obj_whale;
    [SerializeField] GameObject obj_whale2;
    [SerializeField] GameObject obj_key;
    [SerializeField] GameObject obj_rod;
    /// <summary>
    /// Shown only while the rod animation in doRod runs.
    /// </summary>
    [SerializeField] GameObject obj_rod_using;
    [SerializeField] GameObject obj_fish;

    [SerializeField] GameObject anim10_root;
    [SerializeField] GameObject obj_a10_1;
    [SerializeField] GameObject obj_a10_2;
    [SerializeField] GameObject obj_a10_3;
    [SerializeField] GameObject obj_a10_4;
    [SerializeField] GameObject obj_a10_5;
    /// <summary>
    /// Indexed by the target worked out in doAnim10: 0 is fish food, 1 is fish bone, 2 is fish.
    /// Both arrays need at least three entries, because doAnim10 clears indices 0 to 2.
    /// </summary>
    [SerializeField] GameObject[] obj_anim_item1;
    [SerializeField] GameObject[] obj_anim_item2;

    [SerializeField] Sprite image_door_open;
    [SerializeField] Sprite image_locker_open;
    [SerializeField] Sprite image_locker_close;
    [SerializeField] Sprite itemImgKey;
    [SerializeField] Sprite itemImgFishbone;
    [SerializeField] Sprite itemImgFishfood;
    [SerializeField] Sprite itemImgRod;
    [SerializeField] Sprite itemImgFish;

    /// <summary>
    /// Set only by OnKeyUse, and it is the only check onTapLockedDoor makes before clearing the
    /// stage.
    /// </summary>
    bool isKeyDropToDoor = false;
    bool isLocker1Opened = false;
    bool isLocker2Opened = false;
    /// <summary>
    /// Once the item is taken, these flags stop the locker from showing it again when the locker is
    /// reopened.
    /// </summary>
    bool hasFishbone = false;
    bool hasFishfood = false;
    bool canTapDoor = false;
    bool isDoorOpened = false;

    //タップして消す
    [SerializeField] GameObject gameOverlap;
    //アイテムマネージャ
    [SerializeField] ItemManager itemManager;
    //クリアマネージャ
    [SerializeField] GameObject clearManager;
    //ゲームオーバーマネージャ
    [SerializeField] GameObject gameOverManager;

    [SerializeField] SnapScrollRect snapScroll;

    public void Awake() {
        // Makes sure a StageManager component exists before onTapLockedDoor reads
        // StageManager.Instance.StageNumber.
        if (SingletonMonoBehaviour<StageManager>.Instance == null) {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable() {
        // Unregisters the same handler that OnEnable added. If no object tagged "Manager" is
        // found, nothing was registered and item drops never reach this class.
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if(manager != null) {
            manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
        }
    }

    void OnEnable() {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if(manager != null) {
            manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }
    }

    public void OnTapFishBone() {
        //アイテムGET
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);

        obj_fishbone.SetActive (false);
        hasFishbone = true;
        itemManager.OnTappedItem("item/fishbone");

        //getアイテムポップアップ
        itemManager.getItemPopup("m124_bone_pop");
    }

    public void OnTapFishFood() {
        //アイテムGET
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);

        obj_fishfood.SetActive (false);
        hasFishfood = true;
        itemManager.OnTappedItem("item/fishfood");

        //getアイテムポップアップ
        itemManager.getItemPopup("m123_bait_pop");
    }

    public void OnTapWhale() {

        gameOverlap.SetActive(true);
        // Resets the whale animation frames to their first state before the game-over sprite swap.
        anim10_root.SetActive(false);

        //ゲームオーバー
        obj_a10_1.SetActive (true);
        obj_a10_4.SetActive (false);
        SoundControl.Instance.playSE("s_whale", false);

        obj_whale.SetActive(false);
        obj_whale2.SetActive(true);

        // Tapping the whale directly always ends in game over 9, and the overlap stays up.
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(9, 1.0f));

    }

    public void OnTapLocker(int id) {
        SoundControl.Instance.playSE("s_locker", false);

        // Each tap toggles the locker between open and closed. Id 0 is locker 1 with the bone, id
        // 1 is locker 2 with the food, and any other id only plays the sound.
        if (id == 0) {
            if (!isLocker1Opened) {
                //開ける
                obj_locker1.GetComponent<Image> ().sprite = image_locker_open;
                isLocker1Opened = true;
                //まだ魚の骨を取っていないかどうか
                obj_fishbone.SetActive (!hasFishbone);
            } else {
                //閉じる
                obj_locker1.GetComponent<Image> ().sprite = image_locker_close;
                isLocker1Opened = false;
                //魚の骨を隠す
                obj_fishbone.SetActive (false);
            }
        } else if (id == 1) {
            if (!isLocker2Opened) {
                //開ける
                obj_locker2.GetComponent<Image> ().sprite = image_locker_open;
                isLocker2Opened = true;
                //まだエサを取っていないかどうか
                obj_fishfood.SetActive (!hasFishfood);
            } else {
                //閉じる
                obj_locker2.GetComponent<Image> ().sprite = image_locker_close;
                isLocker2Opened = false;
                //エサを隠す
                obj_fishfood.SetActive (false);
            }
        }
    }

    public void onTapLockedDoor() {
        if (!isKeyDropToDoor) {
            SoundControl.Instance.playSE("s_dont_open", false);
        } else {
            // The clear uses 10 and the current stage number.
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(10, StageManager.Instance.StageNumber));
        }
    }

    public void OnTapKey() {
        //アイテムGET
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);

        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");

        //getアイテムポップアップ
        itemManager.getItemPopup("m05_key_pop");
    }

    public void OnTapRod() {
        //アイテムGET
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);

        obj_rod.SetActive(false);
        itemManager.OnTappedItem("item/rod");

        //getアイテムポップアップ
        itemManager.getItemPopup("m88_rod1_pop");
    }

    public void OnUseToWhale(string tag) {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_whale", false);
        // The item leaves the inventory before the animation starts, whatever the outcome.
        deleteItem(tag);
        StartCoroutine(doAnim10(tag));
    }

    /// <summary>
    /// Plays the whale's reaction to a fed item. The whale swaps to its second sprite, squirts and
    /// flickers, then shows the item in two alternating frames. Fish food (target 0) ends in game
    /// over 10. Fish bone lifts the overlap and shows the key again if it was showing; the fish
    /// lifts it and shows the key.
    /// </summary>
    IEnumerator doAnim10(string tag) {
        anim10_root.SetActive(false);

        obj_a10_1.SetActive (true);
        obj_a10_4.SetActive (false);

        // A tag outside these three would stay at 0 and take the game-over path. ItemUseAction
        // only passes the three matched tags.
        int target = 0;
        if (tag == "item/fishfood") {
            target = 0;
        } else if (tag == "item/fishbone") {
            target = 1;
        } else if (tag == "item/fish") {
            target = 2;
        }

        // Hides the item frames left over from an earlier feeding.
        for (int i = 0; i < 3; i++) {
            obj_anim_item1[i].SetActive (false);
            obj_anim_item2[i].SetActive (false);
        }


        // The key is hidden while the whale animates. For example, if the fish was fed first and
        // the key appeared, feeding the bone afterwards hides the key and then restores it.
        bool wasKeyShown = obj_key.activeSelf;
        obj_key.SetActive (false);
        obj_whale.SetActive (false);
        obj_whale2.SetActive (true);

        // Timing: 0.5 s of the second sprite, 0.2 s of squirt frames, then 3 flicker cycles of 0.2
        // s each. The item appears at about 1.3 s, and the alternation adds 0.1 + 2 × 0.4 = 0.9 s,
        // so the whole animation takes about 2.2 s.
        yield return new WaitForSeconds (0.5f);

        obj_whale.SetActive(true);
        obj_whale2.SetActive(false);
        anim10_root.SetActive(true);

        SoundControl.Instance.playSE("s_squirting", false);

        obj_a10_1.SetActive (true);
        yield return new WaitForSeconds (0.1f);
        obj_a10_1.SetActive (false);
        obj_a10_2.SetActive (true);
        yield return new WaitForSeconds (0.1f);
        for (int i = 0; i < 3; i++) {
            obj_a10_2.SetActive (false);
            obj_a10_3.SetActive (true);
            yield return new WaitForSeconds (0.1f);
            obj_a10_2.SetActive (true);
            obj_a10_3.SetActive (false);
            yield return new WaitForSeconds (0.1f);
        }

        obj_a10_2.SetActive (false);
        obj_a10_3.SetActive (false);
        obj_a10_5.SetActive (true);

        obj_anim_item2[target].SetActive (true);
        yield return new WaitForSeconds (0.1f);
        for (int i = 0; i < 2; i++) {
            obj_a10_4.SetActive (true);
            obj_a10_5.SetActive (false);
            obj_anim_item1[target].SetActive (true);
            obj_anim_item2[target].SetActive (false);
            yield return new WaitForSeconds (0.2f);

            obj_a10_4.SetActive (false);
            obj_a10_5.SetActive (true);
            obj_anim_item1[target].SetActive (false);
            obj_anim_item2[target].SetActive (true);
            yield return new WaitForSeconds (0.2f);
        }

        obj_a10_4.SetActive (true);
        obj_a10_5.SetActive (false);
        obj_anim_item1[target].SetActive (true);
        obj_anim_item2[target].SetActive (false);

        // For fish food the overlap is left up, so nothing can be tapped before the game over.
        if (target == 0) {
            //ゲームオーバー
            SoundControl.Instance.playSE("s_ex", false);
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(10, 1.0f));
        } else if (target == 1) {

            obj_key.SetActive (wasKeyShown);
            gameOverlap.SetActive (false);
        } else if (target == 2) {

            // Unlike the bone case, the fish always reveals the key. The fish can be caught only
            // once, because OnUseRod checks that obj_fish is still active.
            obj_key.SetActive (true);
            gameOverlap.SetActive (false);
        }


    }

    public void OnUseRod() {
        // Once the fish is caught the rod does nothing, and the overlap is not raised.
        if (!obj_fish.activeSelf) {
            return;
        }
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_rod", false);
        // The overlap raised here stays up through doRod and its popup until onTapItemGetOk hides
        // it.
        StartCoroutine(doRod());
    }

    IEnumerator doRod() {
        obj_rod_using.SetActive (true);
        yield return new WaitForSeconds (1.5f);
        obj_rod_using.SetActive (false);
        SoundControl.Instance.playSE("s_get", false);
        // This goes through the same popup and OK path as a tapped pickup.
        obj_fish.SetActive(false);
        itemManager.OnTappedItem("item/fish");
        itemManager.getItemPopup("m125_fish_pop");
    }

    public void ItemUseAction(string self, string target, string tag, string targetTag) {

        // Only tag and target are compared. The key works only on "Image_door", the three feedable
        // items only on "obj_whale", and the rod only on "obj_suisou". Any other drop is ignored.
        if (tag == "item/key" && target == "Image_door") {
            OnKeyUse();
        } else if (target == "obj_whale") {
            if (tag == "item/fishbone" || tag == "item/fishfood" || tag == "item/fish") {
                OnUseToWhale(tag);
            }
        } else if (tag == "item/rod" && target == "obj_suisou") {
            OnUseRod();
        }

    }

    public void OnKeyUse() {
        SoundControl.Instance.playSE("s_door_open", false);
        // Using the key only changes the door sprite and sets the flag. The stage clears on the
        // next tap on the door.
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    //アイテム入手OK
    public void onTapItemGetOk() {
        SoundControl.Instance.playSE("s_OK", false);
        // The item is added before the item positions are reset and the overlap is lifted.
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }

    void ResetItemList() {
        // List index 0 to 4 maps to the slots item1 to item5. Entries past index 4 keep using
        // item5.
        GameObject item = itemManager.item1;
        for (int i = 0; i < itemManager.itemList.Count; i++) {

            if (i == 0) {
                item = itemManager.item1;
            }
            if (i == 1) {
                item = itemManager.item2;
            }
            if (i == 2) {
                item = itemManager.item3;
            }
            if (i == 3) {
                item = itemManager.item4;
            }
            if (i == 4) {
                item = itemManager.item5;
            }

            // An empty entry hides its slot. A known tag sets the slot's sprite and tag and shows
            // it. Any other string leaves the slot as it is.
            if (item.activeSelf && itemManager.itemList[i] == "ITEM_NONE") {
                item.SetActive(false);
            } else if ( itemManager.itemList[i] == "item/key") {
                item.GetComponent<Image>().sprite = itemImgKey;
                item.tag = "item/key";
                item.SetActive(true);
            } else if ( itemManager.itemList[i] == "item/fishbone") {
                item.GetComponent<Image>().sprite = itemImgFishbone;
                item.tag = "item/fishbone";
                item.SetActive(true);
            } else if ( itemManager.itemList[i] == "item/fishfood") {
                item.GetComponent<Image>().sprite = itemImgFishfood;
                item.tag = "item/fishfood";
                item.SetActive(true);
            } else if ( itemManager.itemList[i] == "item/rod") {
                item.GetComponent<Image>().sprite = itemImgRod;
                item.tag = "item/rod";
                item.SetActive(true);
            } else if ( itemManager.itemList[i] == "item/fish") {
                item.GetComponent<Image>().sprite = itemImgFish;
                item.tag = "item/fish";
                item.SetActive(true);
            }
        }
    }


    void addItem(string item) {
        bool added = false;
        for (int i = 0; i < itemManager.itemList.Count; i++) {
            // Fills the first "ITEM_NONE" entry, so a freed slot is reused. For example, adding
            // the fish to ["item/key","ITEM_NONE"] writes it at index 1. The list only grows when
            // there is no gap.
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

    void deleteItem(string item) {

        // Every entry that matches is blanked, not just the first, and the list never shrinks. If
        // nothing matches, only the redraw happens.
        for (int i = 0; i < itemManager.itemList.Count; i++) {
            if (item == itemManager.itemList[i]) {
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }
        ResetItemList();
    }
}
