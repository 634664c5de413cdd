/*
 * Runs one puzzle room. UI tap handlers open the locker, pick up items and trigger endings, and
 * ItemUseAction handles drag-and-drop events that the ActionManager (found by the "Manager" tag)
 * delivers, choosing an action from the dropped item's tag and the target's name. Picking up an
 * item shows an ItemManager popup while gameOverlap blocks input, and the item reaches the
 * inventory only when onTapItemGetOk calls addItem. The inventory is ItemManager.itemList, a list
 * of tag strings where "ITEM_NONE" marks an empty slot, and ResetItemList copies it onto the slot
 * images after every add or delete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Stage14Action : MonoBehaviour

{

    [SerializeField]
    private GameObject object_door;

    [SerializeField]
    private GameObject obj_locker;

    [SerializeField]
    private GameObject obj_cloth;

    [SerializeField]
    private GameObject obj_lamp1;

    [SerializeField]
    private GameObject obj_lamp2;

    [SerializeField]
    private GameObject obj_lamp3;

    [SerializeField]
    private GameObject obj_player1;

    [SerializeField]
    private GameObject obj_player2;

    [SerializeField]
    private GameObject obj_player3;

    [SerializeField]
    private GameObject obj_boss_lamp;

    [SerializeField]
    private GameObject obj_devil_lamp;

    [SerializeField]
    private GameObject obj_yank_lamp;

    [SerializeField]
    private GameObject obj_key;

    [SerializeField]
    private GameObject obj_otubone;

    [SerializeField]
    private GameObject obj_carpet;

    [SerializeField]
    private GameObject obj_carpet2;

    [SerializeField]
    private GameObject target_carpet2;

    [SerializeField]
    private GameObject target_carpet3;

    [SerializeField]
    private GameObject obj_carpet_player;

    [SerializeField]
    private Sprite image_door_open;

    [SerializeField]
    private Sprite img_locker_open;

    [SerializeField]
    private Sprite img_locker_close;

    [SerializeField]
    private Sprite img_lamp1;

    /// <summary>
    /// Set only by OnKeyUse. onTapLockedDoor starts the clear only when this is true.
    /// </summary>
    bool isKeyDropToDoor = false;
    bool isLockerOpened = false;
    bool isUsedDango = false;
    bool isSceneChanged = false;
    bool isDrinking = false;
    bool canTapDoor = false;
    bool isDoorOpened = false;
    bool hasKey = false;
    /// <summary>
    /// Set when the cloth is picked up, so reopening the locker does not show the cloth again.
    /// </summary>
    bool hasCloth = false;
    int teaCount = 0;


    /// <summary>
    /// Activated to block further taps while a popup, animation or ending runs. It is deactivated
    /// again by the handlers that hand control back to the player.
    /// </summary>
    [SerializeField]
    private GameObject gameOverlap;

    [SerializeField]
    private ItemManager itemManager;

    [SerializeField]
    private Sprite itemImgCloth;

    [SerializeField]
    private Sprite itemImgDevil;

    [SerializeField]
    private Sprite itemImgKey;

    [SerializeField]
    private GameObject clearManager;

    [SerializeField]
    private GameObject gameOverManager;

    [SerializeField]
    private SnapScrollRect snapScroll;

    /// <summary>
    /// Any later doClear call reads StageNumber from the StageManager singleton, so one is created
    /// on a new GameObject if none exists yet.
    /// </summary>
    public void Awake()
    {
        // StageManager を作成
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    /// <summary>
    /// Pairs with OnEnable so drop events stop reaching this component while it is disabled. If no
    /// object tagged "Manager" is found, it does nothing.
    /// </summary>
    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    /// <summary>
    /// Registers ItemUseAction so that item drops are routed here. If no object tagged "Manager"
    /// exists, drops in this room are not handled.
    /// </summary>
    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }



    public void OnTapLocker()
    {

    
        SoundControl.Instance.playSE("s_locker");

        // Opening the locker shows the cloth only if it has not been taken. Closing it always
        // hides the cloth.
        if (!isLockerOpened)
        {
            obj_locker.GetComponent<Image>().sprite = img_locker_open;
            isLockerOpened = true;
            obj_cloth.SetActive(!hasCloth);
        }
        else
        {
            obj_locker.GetComponent<Image>().sprite = img_locker_close;
            isLockerOpened = false;
            obj_cloth.SetActive(false);
        }
    }

    public void OnTapCloth()
    {

        gameOverlap.SetActive(true);
        obj_cloth.SetActive(false);
        // The cloth is not in itemList yet. addItem runs only when the popup is confirmed in
        // onTapItemGetOk, which also clears gameOverlap.
        hasCloth = true;

        SoundControl.Instance.playSE("s_get");
        
        itemManager.OnTappedItem("item/cloth");
        itemManager.getItemPopup("m79_cloth_pop");
    }


    public void OnTapKey()
    {

        gameOverlap.SetActive(true);
        obj_key.SetActive(false);
        hasKey = true;

        SoundControl.Instance.playSE("s_get");
        
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }

    /// <summary>
    /// The devil object only becomes visible in OnFinishLamp2, so this pickup follows the second
    /// lamp.
    /// </summary>
    public void OnTapDevil()
    {

        gameOverlap.SetActive(true);
        obj_devil_lamp.SetActive(false);

        SoundControl.Instance.playSE("s_get");
        
        itemManager.OnTappedItem("item/devil");
        itemManager.getItemPopup("c44_majin1_pop");
    }

    /// <summary>
    /// Ends at once with game over 1, the same ending lamp 1 leads to.
    /// </summary>
    public void onTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
    }

    /// <summary>
    /// Keeps input blocked for one second before the sound and game over 3.
    /// </summary>
    IEnumerator doGameOver3()
    {
        gameOverlap.SetActive(true);
        yield return new WaitForSeconds(1f);
        SoundControl.Instance.playSE("s_ex");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(3, 1f));
    }


    /// <summary>
    /// Shows the open door sprite, takes the key out of the inventory and sets isKeyDropToDoor. It
    /// then starts doGo2.
    /// </summary>
    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open");

        object_door.GetComponent<Image>().sprite = image_door_open;

        deleteItem("item/key");
        isKeyDropToDoor = true;
        StartCoroutine(doGo2());
    }

    IEnumerator doGo2()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        obj_otubone.SetActive(true);

        // Waits one frame after obj_otubone is shown, then starts game over 2.
        yield return null;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1f));
    }

    /// <summary>
    /// Without the key on the door, this only plays a refusal sound. Otherwise it starts clear 1
    /// with the current stage number.
    /// </summary>
    public void onTapLockedDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
            return;
        }
        
        
        StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
    }

    /// <summary>
    /// Ignores the drop while any lamp's player animation object is active, so only one lamp
    /// sequence runs at a time.
    /// </summary>
    public void OnUseLamp(int id)
    {
        if (obj_player1.activeSelf || obj_player2.activeSelf || obj_player3.activeSelf)
            return;
        StartCoroutine(doLamp(id));
    }

    IEnumerator doLamp(int id)
    {
        // The cloth is removed for any id, including ids other than 0 to 2, which otherwise do
        // nothing.
        deleteItem("item/cloth");
        if (id == 0)
        {
            gameOverlap.SetActive(true);
            obj_lamp1.SetActive(false);
            obj_player1.SetActive(true);
            // The sequence continues in OnFinishLamp1 when the sprite animation reports that it
            // has finished.
            obj_player1.GetComponent<SpriteAnimation>().onFinished += OnFinishLamp1;
            StartCoroutine(obj_player1.GetComponent<SpriteAnimation>().StartAnimation());


            yield return null;
        }
        else if (id == 1)
        {
            gameOverlap.SetActive(true);
            obj_lamp2.SetActive(false);
            obj_player2.SetActive(true);
            obj_player2.GetComponent<SpriteAnimation>().onFinished += OnFinishLamp2;
            StartCoroutine(obj_player2.GetComponent<SpriteAnimation>().StartAnimation());

            yield return null;
        }
        else if (id == 2)
        {
            gameOverlap.SetActive(true);
            obj_lamp3.SetActive(false);
            obj_player3.SetActive(true);
            obj_player3.GetComponent<SpriteAnimation>().onFinished += OnFinishLamp3;
            StartCoroutine(obj_player3.GetComponent<SpriteAnimation>().StartAnimation());

            yield return null;
        }

    }

    /// <summary>
    /// Restores lamp 1, reveals the boss and ends with game over 1. gameOverlap stays on.
    /// </summary>
    public void OnFinishLamp1()
    {
        obj_player1.SetActive(false);
        obj_lamp1.SetActive(true);
       
        SoundControl.Instance.playSE("s_lamp");
        obj_boss_lamp.SetActive(true);
       StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
    }


    /// <summary>
    /// Replaces lamp 2's sprite with img_lamp1, reveals the devil pickup and frees input again.
    /// </summary>
    public void OnFinishLamp2()
    {
        obj_player2.SetActive(false);
        obj_lamp2.GetComponent<Image>().sprite = img_lamp1;
        obj_lamp2.SetActive(true);
 
        SoundControl.Instance.playSE("s_lamp");
        
        obj_devil_lamp.SetActive(true);
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Reveals obj_yank_lamp and frees input. Nothing further in this class follows from it.
    /// </summary>
    public void OnFinishLamp3()
    {
        obj_player3.SetActive(false);
        obj_lamp3.SetActive(true);

        SoundControl.Instance.playSE("s_lamp");
        
        obj_yank_lamp.SetActive(true);
        gameOverlap.SetActive(false);
    }



    public void OnDevilUse()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        deleteItem("item/devil");
        StartCoroutine(doCarpet());
    }


    /// <summary>
    /// Swaps the carpet objects and starts the rider animation. The carpet moves up to
    /// target_carpet2's y over 1.5 s. After that, a sound is scheduled, the carpet waits 2.0 s and
    /// then moves to target_carpet3's x over 0.7 s. Clear 7 therefore starts about 1.5 + 2.0 + 0.7
    /// = 4.2 s after the drop.
    /// </summary>
    IEnumerator doCarpet()
    {
        obj_carpet.SetActive(false);
        obj_carpet2.SetActive(true);
        

        StartCoroutine(obj_carpet_player.GetComponent<SpriteAnimation>().StartAnimation());
        LeanTween.moveLocalY(obj_carpet2, target_carpet2.transform.localPosition.y, 1.5f).setOnComplete(() =>
        {
            StartCoroutine(SoundControl.Instance.playDelayedSE("s_a06",2));
            LeanTween.moveLocalX(obj_carpet2, target_carpet3.transform.localPosition.x, 0.7f).setDelay(2.0f).setOnComplete(() =>
            {
                StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(7, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));                
            });
        });
        yield return null;
    }

    /// <summary>
    /// Only tag and target are compared. Any other pair of item and target is ignored.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {

        if (tag == "item/cloth" && target == "obj_lamp1")
        {
            OnUseLamp(0);
        }
        else if (tag == "item/cloth" && target == "obj_lamp2")
        {
            OnUseLamp(1);
        }
        else if (tag == "item/cloth" && target == "obj_lamp3")
        {
            OnUseLamp(2);
        }
        else if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        else if (tag == "item/devil" && target == "obj_carpet")
        {
            OnDevilUse();
        }
    }


    /// <summary>
    /// Hides the popup, adds the pending itemManager.tappedItem, resets the slot positions, then
    /// releases gameOverlap.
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
    /// Maps list indexes 0 to 4 onto slot objects item1 to item5, then updates each slot from its
    /// entry.
    /// </summary>
    void ResetItemList()
    {
        GameObject imgItem = itemManager.item1;
        for (int checkNum = 0; checkNum < itemManager.itemList.Count; checkNum++)
        {
            if (checkNum == 0)
            {
                imgItem = itemManager.item1;
            }
            if (checkNum == 1)
            {
                imgItem = itemManager.item2;
            }
            if (checkNum == 2)
            {
                imgItem = itemManager.item3;
            }
            if (checkNum == 3)
            {
                imgItem = itemManager.item4;
            }
            if (checkNum == 4)
            {
                imgItem = itemManager.item5;
            }

            // An empty entry hides its slot only if the slot is showing. An unrecognised tag
            // leaves the slot as it is.
            if (imgItem.activeSelf && itemManager.itemList[checkNum] == "ITEM_NONE")
            {
                imgItem.SetActive(false);
            }
            else if (itemManager.itemList[checkNum] == "item/cloth")
            {
                imgItem.GetComponent<Image>().sprite = itemImgCloth;
                // The slot's tag is set to the item string, the same strings that ItemUseAction
                // compares.
                imgItem.tag = "item/cloth";
                imgItem.SetActive(true);
            }
            else if (itemManager.itemList[checkNum] == "item/key")
            {
                imgItem.GetComponent<Image>().sprite = itemImgKey;
                imgItem.tag = "item/key";
                imgItem.SetActive(true);
            }
            else if (itemManager.itemList[checkNum] == "item/devil")
            {
                imgItem.GetComponent<Image>().sprite = itemImgDevil;
                imgItem.tag = "item/devil";
                imgItem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the first "ITEM_NONE" entry, or appends when there is none, skipping null entries. For
    /// example, ["item/key","ITEM_NONE"] plus "item/cloth" gives ["item/key","item/cloth"], while
    /// ["item/key"] grows to two entries.
    /// </summary>
    void addItem(string item)
    {

        bool added = false;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (itemManager.itemList[i] != null)
            {
                if (itemManager.itemList[i] == "ITEM_NONE")
                {
                    itemManager.itemList[i] = item;
                    added = true;
                    break;
                }
            }
        }

        if (!added)
        {
            itemManager.itemList.Add(item);
        }

        ResetItemList();
    }

    /// <summary>
    /// Every matching entry becomes "ITEM_NONE" instead of being removed. This keeps the indexes of
    /// the other items, and so their slots, where they are.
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
