/*
 * Runs a puzzle with three lamps, a wide locker opened by a button, and a locked door. Each lamp
 * tap advances that lamp's own counter, and the counter picks which of three sprites the lamp
 * shows. The single button press reads all three counters and either reveals the key or releases
 * the boss, which starts a game over. The key is picked up through ItemManager's popup and stored
 * in the shared itemList when the popup is confirmed. Dropping it on the door arrives through the
 * ActionManager callback, and a later tap on the locked door starts the clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage28Action : MonoBehaviour
{
    [SerializeField] GameObject object_door = null;
    [SerializeField] GameObject obj_boss = null;
    [SerializeField] GameObject obj_key = null;
    [SerializeField] GameObject obj_locker2 = null;

    [SerializeField] GameObject[] obj_lamps = null;

    [SerializeField] Sprite image_door_open = null;
    [SerializeField] Sprite image_wide_locker_open = null;
    [SerializeField] Sprite image_wide_locker_close = null;

    [SerializeField] Sprite[] image_lamps = null;
    /// <summary>
    /// Tap counters for the three lamps. They only grow, and each value modulo 3 is both the sprite
    /// index shown and the value OnTapButton checks.
    /// </summary>
    int lamp1Count = 0;
    int lamp2Count = 0;
    int lamp3Count = 0;

    [SerializeField] Sprite itemImgKey = null;

    /// <summary>
    /// Set when the key is dropped on the door. onTapLockedDoor refuses to clear until it is true.
    /// </summary>
    bool isKeyDropToDoor = false;
    bool isLocker2Opened = false;
    bool hasKey = false;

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
        // Creates a StageManager object when none exists, because the clear calls read
        // StageManager.Instance.StageNumber.
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable()
    {
        // Unregisters the drop callback. A new delegate over the same method and instance compares
        // equal to the one added in OnEnable.
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
    }

    private void OnEnable()
    {
        // Registers ItemUseAction so items dropped while this stage is enabled reach it. Nothing
        // is registered if no object tagged Manager exists.
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
    }

    /// <summary>
    /// id picks lamp 0, 1 or 2; any other id only plays the sound. Example: the fourth tap on lamp
    /// 0 makes lamp1Count 4 and shows image_lamps[4 % 3] = image_lamps[1], so image_lamps needs at
    /// least three sprites.
    /// </summary>
    public void OnTapLamp(int id)
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_patlamp");
        if (id == 0)
        {
            lamp1Count++;
            obj_lamps[id].GetComponent<Image>().sprite = image_lamps[lamp1Count % 3];
        }
        else if (id == 1)
        {
            lamp2Count++;
            obj_lamps[id].GetComponent<Image>().sprite = image_lamps[lamp2Count % 3];
        }
        else if (id == 2)
        {
            lamp3Count++;
            obj_lamps[id].GetComponent<Image>().sprite = image_lamps[lamp3Count % 3];
        }
        gameOverlap.SetActive(false);
    }

    public void OnTapButton()
    {
        //ロッカー開けてたらもう押せない.
        if (isLocker2Opened) return;

        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_BigButton");
        obj_locker2.GetComponent<Image>().sprite = image_wide_locker_open;
        // The key appears only when the lamps sit at 0, 1 and 2 modulo 3. Example: lamp 0 tapped
        // three times (or not at all), lamp 1 once and lamp 2 twice. Any other state releases the
        // boss.
        if (lamp1Count % 3 == 0 && lamp2Count % 3 == 1 && lamp3Count % 3 == 2)
        {
            //鍵をだす.
            obj_key.SetActive(true);
        }
        else
        {
            //ボス.
            obj_boss.SetActive(true);
            StartCoroutine(SoundControl.Instance.playDelayedSE("s_booo",0.2f));
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
        }
        // Set after both outcomes, so the button works once per run whether it gave the key or the
        // boss.
        isLocker2Opened = true;
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Hides the key and opens the pickup popup. gameOverlap stays on until onTapItemGetOk confirms
    /// the popup and adds the item.
    /// </summary>
    public void OnTapKey()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }

    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open");
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;

    }

    /// <summary>
    /// Without the key dropped on the door, a tap only plays the refusal sound. With it, every tap
    /// starts the clear coroutine.
    /// </summary>
    public void onTapLockedDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
        }
        else
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, StageManager.Instance.StageNumber));
        }

    }

    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // Dispatches on the dragged item's tag and the drop target's name. Every other pair is
        // ignored.
        if (tag == "item/key" && target == "Image_door")
            OnKeyUse();
    }

    public void onTapDoor()
    {
        if (canTapDoor)
        {
            if (!isDoorOpened)
            {
                SoundControl.Instance.playSE("s_door_open");
                object_door.GetComponent<Image>().sprite = image_door_open;
                isDoorOpened = true;
            }
            else
            {
                StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(9, StageManager.Instance.StageNumber));
            }
        }

    }

    /// <summary>
    /// Completes a pickup: hides the popup, stores itemManager.tappedItem in the inventory, resets
    /// item positions and releases gameOverlap.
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
    /// Redraws the slot objects from itemList, mapping indices 0 to 4 to item1 to item5. An
    /// "ITEM_NONE" entry hides an active slot. A key entry sets the key sprite and the "item/key"
    /// tag and shows the slot. Any other entry leaves its slot as it is.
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


        }


    }

    /// <summary>
    /// Refills the first "ITEM_NONE" entry in place and appends only when no entry is free.
    /// Example: adding to ["item/key", "ITEM_NONE"] writes index 1 and the length stays 2.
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
    /// Marks every matching entry "ITEM_NONE" instead of removing it, so later entries keep their
    /// indices and slots, then redraws.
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
