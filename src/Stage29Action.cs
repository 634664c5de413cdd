/*
 * Runs a stage whose goal is to trap a live bee before going through the door. The net comes from
 * a locker that toggles open and shut, and the flower and vase come from an overlay of three
 * shelves. Each pickup sets a has-flag so its object is not shown again, and the item joins the
 * shared itemList when the popup is confirmed. Drops arrive through ItemUseAction. Dropping the
 * vase on the stand and then the flower on the vase plays a timed sequence that puts a bee on the
 * flower and enables door taps. Dropping the net on that bee captures it, after which the door
 * opens and clears. Tapping the door without a captured bee, netting the hive or tapping the boss
 * each lead to game over. A dropped key instead allows a clear through onTapLockedDoor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage29Action : MonoBehaviour
{
    [SerializeField] GameObject object_door = null;

    [SerializeField] GameObject obj_boss = null; //蜂
    [SerializeField] GameObject obj_boss4 = null;

    [SerializeField] GameObject obj_locker1 = null;
    [SerializeField] GameObject obj_net = null;

    [SerializeField] GameObject obj_net2 = null; //蜂を捕まえてる.

    [SerializeField] GameObject obj_flower = null;
    [SerializeField] GameObject obj_flowerVase = null;

    [SerializeField] GameObject obj_key = null;

    [SerializeField] GameObject obj_anim17 = null;  //網で取ろうとして蜂がささる.

    [SerializeField] GameObject obj_stand_vase = null;  //細長い机に花瓶.
    [SerializeField] GameObject obj_stand_vase2 = null;  //花瓶に花.
    [SerializeField] GameObject obj_stand_bee = null;   //花に蜂

    [SerializeField] GameObject obj_boss25 = null;  //巨大蜂　こっちにくる.
    [SerializeField] GameObject obj_boss26 = null;  //巨大蜂がこっちにくる.

    [SerializeField] GameObject obj_player_bee1 = null;  //プレイヤーが蜂になる.
    [SerializeField] GameObject obj_player_bee2 = null;  //プレイヤー蜂がさされる.


    [SerializeField] GameObject obj_open_shelf_up = null; //棚が開く.
    [SerializeField] GameObject obj_open_shelf_mid = null; //棚が開く.
    [SerializeField] GameObject obj_open_shelf_down = null; //棚が開く.

    [SerializeField] GameObject obj_shelf_root = null;  //画面にかぶせて.


    [SerializeField] Sprite image_door_open = null;
    [SerializeField] Sprite image_door_close = null;

    [SerializeField] Sprite image_locker_open = null;
    [SerializeField] Sprite image_locker_close = null;

    [SerializeField] Sprite image_boss2 = null;

    [SerializeField] Sprite itemImgKey = null;
    [SerializeField] Sprite itemImgNet = null;
    [SerializeField] Sprite itemImgFlower = null;
    [SerializeField] Sprite itemImgFlowerVase = null;

    int CoinUseCount = 0;
    bool isLocker1Opened = false;
    bool isKeyDropToDoor = false;
    bool isShelfOpened = false;


    /// <summary>
    /// Set only by OnUseNetToBee. onTapDoor uses it to choose between opening the door and the
    /// doPlayerBee game over.
    /// </summary>
    bool hasCapturedBee = false;
    /// <summary>
    /// Pickup flags keep collected objects hidden when the locker or the shelves are opened again.
    /// </summary>
    bool hasNet = false;
    bool hasFlower = false;
    bool hasFlowerVase = false;

    bool isSceneChanged = false;

    /// <summary>
    /// canTapDoor starts false and is set only at the end of doFlower, so the door ignores taps
    /// until that sequence has played. isDoorOpened makes the first allowed tap open the door and
    /// the next one clear.
    /// </summary>
    bool canTapDoor = false;
    bool isDoorOpened = false;

    [SerializeField] GameObject gameOverlap = null;
    [SerializeField] ItemManager itemManager = null;
    [SerializeField] GameObject clearManager = null;
    [SerializeField] GameObject gameOverManager = null;
    [SerializeField] SnapScrollRect snapScroll = null;


    // Use this for initialization
    public void Awake()
    {
        // Creates a StageManager object when none exists, because both clear paths read
        // StageManager.Instance.StageNumber.
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        // A new delegate over the same method and instance compares equal to the one added in
        // OnEnable, so this unregisters the drop callback.
        if (manager != null)
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
    }

    private void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        // Routes item drops to ItemUseAction while this stage is enabled. Nothing is registered
        // without an object tagged Manager.
        if (manager != null)
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
    }


    //鍵タップ
    public void OnTapKey()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");


    }
    //本物ボス蜂
    public void OnTapBoss()
    {
        // Swaps the boss for its second object and starts game over. gameOverlap is turned on and
        // left on.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        obj_boss.SetActive(false);
        obj_boss4.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));

    }

    //網タップ
    public void OnTapNet()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_net.SetActive(false);
        // Set at pickup rather than at confirmation, so OnTapLocker stops showing the net from
        // this tap on.
        hasNet = true;
        itemManager.OnTappedItem("item/fishingnet");
        itemManager.getItemPopup("m111_fishing_pop");


    }
    //花タップ
    public void OnTapFlower()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_flower.SetActive(false);
        hasFlower = true;
        itemManager.OnTappedItem("item/flower");
        itemManager.getItemPopup("m189_flower3_pop");
    }

    //花瓶タップ
    public void OnTapFlowerVase()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_flowerVase.SetActive(false);
        hasFlowerVase = true;
        itemManager.OnTappedItem("item/vase");
        itemManager.getItemPopup("m186_vase1_pop");

    }


    public void OnTapLocker()
    {
        SoundControl.Instance.playSE("s_locker");

        // Each tap toggles the locker. Opening shows the net only while hasNet is false, and
        // closing hides it either way.
        if (!isLocker1Opened)
        {
            obj_locker1.GetComponent<Image>().sprite = image_locker_open;
            isLocker1Opened = true;
            obj_net.SetActive(!hasNet);
        }
        else
        {
            obj_locker1.GetComponent<Image>().sprite = image_locker_close;
            isLocker1Opened = false;
            obj_net.SetActive(false);

        }
    }

    public void OnTapShelfs(int id)
    {
        SoundControl.Instance.playSE("s_open");

        // With no shelf open, id 0, 1 or 2 opens the upper, middle or lower shelf in the overlay.
        // The middle shelf shows the flower and the lower one the vase, unless already taken. An
        // id outside 0 to 2 still marks the overlay open and shows obj_shelf_root with no shelf.
        if (!isShelfOpened)
        {
            isShelfOpened = true;
            obj_shelf_root.SetActive(true);
            if (id == 0)
            {
                obj_open_shelf_up.SetActive(true);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(false);
            }
            else if (id == 1)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(true);
                obj_open_shelf_down.SetActive(false);
                obj_flower.SetActive(!hasFlower);
            }
            else if (id == 2)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(true);
                obj_flowerVase.SetActive(!hasFlowerVase);
            }
        }
        else
        {
            // While a shelf is open, any tap closes all three shelves and the overlay, whatever id
            // is passed.
            isShelfOpened = false;
            obj_open_shelf_up.SetActive(false);
            obj_open_shelf_mid.SetActive(false);
            obj_open_shelf_down.SetActive(false);
            obj_shelf_root.SetActive(false);
        }

    }

    /// <summary>
    /// Closes the overlay from the open shelf itself, leaving the same state as the closing branch
    /// of OnTapShelfs.
    /// </summary>
    public void OnTapOpenedShelf()
    {
        SoundControl.Instance.playSE("s_open");
        isShelfOpened = false;
        obj_open_shelf_up.SetActive(false);
        obj_open_shelf_mid.SetActive(false);
        obj_open_shelf_down.SetActive(false);
        obj_shelf_root.SetActive(false);
    }

    //ドアに鍵使う.
    public void OnKeyUse()
    {
        // Shows the door open and consumes the key. onTapLockedDoor then clears on the next tap.
        SoundControl.Instance.playSE("s_door_open");
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    //進むドアタップ
    public void onTapDoor()
    {
        if (canTapDoor)
        {
            // Example: after doFlower, if the bee was not netted, the first tap runs doPlayerBee.
            // After OnUseNetToBee, the first tap opens the door and the second starts the clear.
            if (hasCapturedBee)
            {
                if (!isDoorOpened)
                {
                    SoundControl.Instance.playSE("s_door_open");
                    object_door.GetComponent<Image>().sprite = image_door_open;
                    isDoorOpened = true;
                }
                else
                {
                    StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, StageManager.Instance.StageNumber));
                }
            }
            else
            {
                //蜂が捕獲されてないと
                StartCoroutine(doPlayerBee());
            }
        }

    }

    /// <summary>
    /// Shows obj_player_bee1 and waits one second. It then swaps to obj_player_bee2, hides the bee
    /// on the stand and starts game over with first argument 4, as doNet does.
    /// </summary>
    IEnumerator doPlayerBee()
    {
        gameOverlap.SetActive(true);
        obj_player_bee1.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        yield return new WaitForSeconds(1f);

        obj_player_bee1.SetActive(false);
        obj_player_bee2.SetActive(true);
        obj_stand_bee.SetActive(false);
        SoundControl.Instance.playSE("s_dead");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(4, 1f));
    }


    //鍵掛かった扉タップ
    public void onTapLockedDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
        }
        else
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(13, StageManager.Instance.StageNumber));
        }

    }

    //網、飛行中の蜂に使う.
    public void OnUseNet()
    {
        gameOverlap.SetActive(true);
        // The net leaves the inventory before the animation starts, and doNet ends in game over.
        deleteItem("item/fishingnet");
        StartCoroutine(doNet());
    }

    /// <summary>
    /// Plays the sting animation, with sounds 2.5 s and 3.6 s after it begins, then starts game
    /// over.
    /// </summary>
    IEnumerator doNet()
    {
        obj_anim17.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        SoundControl.Instance.playSE("s_ex");
        yield return new WaitForSeconds(1.1f);
        SoundControl.Instance.playSE("s_dead");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(4, 1f));

    }

    //花瓶に使う
    public void OnUseVase()
    {
        // Puts the vase on the stand. ItemUseAction accepts the flower only on a target named
        // obj_stand_vase.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        deleteItem("item/vase");
        obj_stand_vase.SetActive(true);
        gameOverlap.SetActive(false);
    }

    //花瓶の花に使う.
    public void OnUseFlower()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        deleteItem("item/flower");
        StartCoroutine(doFlower());


    }

    /// <summary>
    /// Runs in one-second steps. The vase becomes a vase with a flower, the bee lands on it, and
    /// the boss is swapped for obj_boss25. Next, obj_boss26 shows while the door sprite is open.
    /// Finally both are hidden, the door closes and door taps are enabled. The gameOverlap turned
    /// on in OnUseFlower stays on for the full four seconds.
    /// </summary>
    IEnumerator doFlower()
    {
        obj_stand_vase.SetActive(false);
        obj_stand_vase2.SetActive(true);
        yield return new WaitForSeconds(1f);
        obj_stand_bee.SetActive(true);
        yield return new WaitForSeconds(1f);
        obj_boss.SetActive(false);
        obj_boss25.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        yield return new WaitForSeconds(1f);
        obj_boss25.SetActive(false);
        obj_boss26.SetActive(true);
        object_door.GetComponent<Image>().sprite = image_door_open;
        SoundControl.Instance.playSE("s_door_open");
        yield return new WaitForSeconds(1f);
        obj_boss26.SetActive(false);
        object_door.GetComponent<Image>().sprite = image_door_close;
        canTapDoor = true;
        gameOverlap.SetActive(false);
    }

    //網を花瓶の花の蜂にかぶせる.

    public void OnUseNetToBee()
    {
        // Replaces the bee on the stand with the netted bee, consumes the net and sets
        // hasCapturedBee, which the clear path of onTapDoor needs.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        obj_stand_bee.SetActive(false);
        obj_net2.SetActive(true);
        deleteItem("item/fishingnet");
        hasCapturedBee = true;
        gameOverlap.SetActive(false);

    }

    //アイテムが直接使われた時のアクション
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // Dispatches on item tag and drop target name. The same net leads to game over on
        // obj_bee_hive but to capture on obj_stand_bee, and unmatched pairs do nothing.
        if (tag == "item/key" && target == "Image_door")
            OnKeyUse();
        else if (tag == "item/fishingnet" && target == "obj_bee_hive")
            OnUseNet();
        else if (tag == "item/vase" && target == "obj_stand")
            OnUseVase();
        else if (tag == "item/flower" && target == "obj_stand_vase")
            OnUseFlower();
        else if (tag == "item/fishingnet" && target == "obj_stand_bee")
            OnUseNetToBee();
    }

    /// <summary>
    /// Completes a pickup: hides the popup, stores itemManager.tappedItem, resets item positions
    /// and releases gameOverlap.
    /// </summary>
    public void onTapItemGetOk()
    {
        SoundControl.Instance.playSE("s_OK");
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);

    }

    /// <summary>
    /// Maps indices 0 to 4 to item1 to item5 and redraws each slot from its entry. "ITEM_NONE"
    /// hides an active slot, and each listed item sets its sprite and tag and shows the slot.
    /// Unlisted entries leave their slot as it is.
    /// </summary>
    private void ResetItemList()
    {
        GameObject slot = itemManager.item1;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0)
            {
                slot = itemManager.item1;
            }
            if (i == 1)
            {
                slot = itemManager.item2;
            }
            if (i == 2)
            {
                slot = itemManager.item3;
            }
            if (i == 3)
            {
                slot = itemManager.item4;
            }

            if (i == 4)
            {
                slot = itemManager.item5;
            }

            if (slot.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                slot.SetActive(false);
            }
            else if (itemManager.itemList[i] == "item/key")
            {

                slot.GetComponent<Image>().sprite = itemImgKey;
                slot.tag = "item/key";
                slot.SetActive(true);

            }
            else if (itemManager.itemList[i] == "item/fishingnet")
            {

                slot.GetComponent<Image>().sprite = itemImgNet;
                slot.tag = "item/fishingnet";
                slot.SetActive(true);

            }

            else if (itemManager.itemList[i] == "item/flower")
            {

                slot.GetComponent<Image>().sprite = itemImgFlower;
                slot.tag = "item/flower";
                slot.SetActive(true);

            }
            else if (itemManager.itemList[i] == "item/vase")
            {

                slot.GetComponent<Image>().sprite = itemImgFlowerVase;
                slot.tag = "item/vase";
                slot.SetActive(true);

            }

            else if (itemManager.itemList[i] == "item/coin50")
            {
                // A coin entry gets its tag and is shown but keeps whatever sprite the slot
                // already had.
                slot.tag = "item/coin50";
                slot.SetActive(true);
            }

        }


    }

    /// <summary>
    /// Refills the first "ITEM_NONE" entry and appends only when none is free. Example: adding to
    /// ["item/key", "ITEM_NONE", "item/flower"] writes index 1 and keeps the length at 3.
    /// </summary>
    private void addItem(string item)
    {
        bool added = false;
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")
            {
                itemManager.itemList[i] = item;
                added = true;
                break;

            }
        }

        if (!added)
        {
            itemManager.itemList.Add(item);
        }

        ResetItemList();

    }



    /// <summary>
    /// Clears only the first matching entry and then redraws. Example: with two "item/fishingnet"
    /// entries, one remains.
    /// </summary>
    void deleteItemOnce(string item)
    {
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (item == itemManager.itemList[i])
            {
                itemManager.itemList[i] = "ITEM_NONE";
                break;
            }
        }
        ResetItemList();

    }

    /// <summary>
    /// Marks every matching entry "ITEM_NONE" rather than removing it, so the other items keep
    /// their indices and slots.
    /// </summary>
    void deleteItem(string item)
    {
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (item == itemManager.itemList[i])
            {
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }
        ResetItemList();

    }

}
