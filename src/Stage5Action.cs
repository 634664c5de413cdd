/*
 * Runs the puzzle logic of a stage where dropping the remocon on the fan swaps obj_boss3 for
 * obj_boss9. The door can be opened, and then used to clear the stage, only while that fan is on.
 * Scene taps pick up the drink and the remocon, open and close shelves, or start a game over
 * through obj_boss3. Item drops reach ItemUseAction through the ActionManager registration made in
 * OnEnable. Picked-up items enter itemManager.itemList through onTapItemGetOk, which also notifies
 * drinkManager when the drink is taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage5Action : MonoBehaviour
{
    [SerializeField]
    private GameObject object_door;
    [SerializeField]
    private GameObject obj_boss3;
    [SerializeField]
    private GameObject obj_boss4;
    [SerializeField]
    private GameObject obj_boss9;
    [SerializeField]
    private GameObject obj_boss_zura;
	[SerializeField]
    private GameObject obj_open_shelf_up;
    [SerializeField]
    private GameObject obj_open_shelf_mid;
    [SerializeField]
    private GameObject obj_open_shelf_down;
    [SerializeField]
    private GameObject obj_shelf_root;

    [SerializeField]
    private GameObject obj_remocon;
    [SerializeField]
    private GameObject obj_drink;
    [SerializeField]
    private GameObject obj_fan;

    [SerializeField]
    private Sprite image_door_open;
    [SerializeField]
    private Sprite img_fan1;
    [SerializeField]
    private Sprite img_fan2;

    [SerializeField]
    private Sprite itemImgDrink;
    [SerializeField]
    private Sprite itemImgRemocon;

    private bool isKeyDropToDoor = false;
    private bool isShelfOpened = false;
    private bool hashRemocon = false;
    private bool hasDrink = false;
    /// <summary>
    /// Flipped by every remocon drop. While it is false, onTapDoor ignores taps.
    /// </summary>
    private bool isRemoconUsed = false;
    private bool isFanUsed = false;

    private bool canTapDoor = false;
    /// <summary>
    /// Set by the first accepted door tap. The next accepted tap clears the stage.
    /// </summary>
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
    /// Its panel is hidden on every enable, and it is notified by onTapItemGetOk once the drink is
    /// picked up.
    /// </summary>
    [SerializeField]
    private DrinkManager drinkManager;

    // Use this for initialization
    public void Awake()
    {
        // Creates a GameObject carrying a StageManager when Instance is null. onTapDoor later
        // reads StageManager.Instance.StageNumber.
        if (StageManager.Instance == null)
        {
            var obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // A new delegate for the same method on the same instance compares equal to the one
            // added in OnEnable, so this removal matches it.
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // ItemUseAction is registered on every enable, and OnDisable removes the registration.
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
        }

        // Runs even when no "Manager" object is found, so the drink panel is hidden on each
        // enable.
        drinkManager.HidePanel();
    }

    /// <summary>
    /// Hides obj_boss3, shows obj_boss4 in its place and starts a game over. gameOverlap is
    /// activated first so no other tap lands meanwhile.
    /// </summary>
    public void OnTapBoss3()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.StopSE();
        SoundControl.Instance.playSE("s_ex");
        obj_boss3.SetActive(false);
        obj_boss4.SetActive(true);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1));
        
    }

    /// <summary>
    /// Takes the drink off the scene and opens its popup. The inventory and drinkManager are
    /// updated only when onTapItemGetOk runs.
    /// </summary>
    public void OnTapDrink()
    {
        gameOverlap.SetActive(true);
        obj_drink.SetActive(false);
        SoundControl.Instance.playSE("s_get");
        hasDrink = true;
        itemManager.OnTappedItem("item/drink");
        itemManager.getItemPopup("m15_drink_pop");
    }
    public void OnTapRemoCon()
    {
        gameOverlap.SetActive(true);
        obj_remocon.SetActive(false);
        SoundControl.Instance.playSE("s_get");
        hashRemocon = true;
        itemManager.OnTappedItem("item/remocon");
        itemManager.getItemPopup("m20_remocon_pop");
    }

    /// <summary>
    /// id 0, 1 and 2 open the upper, middle and lower shelf. While a shelf is open, any tap closes
    /// all shelves.
    /// </summary>
    public void OnTapShelfs(int id)
    {
        SoundControl.Instance.playSE("s_open");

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
            }
            else if (id == 2)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(true);
            }
        }
        else
        {
            isShelfOpened = false;
            obj_open_shelf_up.SetActive(false);
            obj_open_shelf_mid.SetActive(false);
            obj_open_shelf_down.SetActive(false);
            obj_shelf_root.SetActive(false);
        }
    }

    /// <summary>
    /// Same close path as the second branch of OnTapShelfs.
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

    /// <summary>
    /// Has no body, so a key dropped on Image_door has no effect in this stage.
    /// </summary>
    public void OnKeyUse()
    {
    }

    /// <summary>
    /// Turning the fan on loops a fan sound, shows img_fan2 and replaces obj_boss3 with obj_boss9.
    /// Turning it off stops all sound effects and restores both.
    /// </summary>
    public void OnRemoconUse()
    {
        if (!isRemoconUsed)
        {
            SoundControl.Instance.playSE("s_bigfan", true);
            obj_fan.GetComponent<Image>().sprite = img_fan2;

            obj_boss3.SetActive(false);
            obj_boss9.SetActive(true);


        }
        else
        {
            SoundControl.Instance.StopSE();
            obj_fan.GetComponent<Image>().sprite = img_fan1;

            obj_boss9.SetActive(false);
            obj_boss3.SetActive(true);
        }
        isRemoconUsed = !isRemoconUsed;
        
    }

    /// <summary>
    /// While the fan is off, taps do nothing. With the fan on, the first tap opens the door and a
    /// later tap clears. isDoorOpened survives turning the fan off, so the next tap with the fan on
    /// goes straight to the clear.
    /// </summary>
    public void onTapDoor()
    {
        if(!isRemoconUsed){ 
            return; 
        }

        if (!isDoorOpened)
        {
            SoundControl.Instance.playSE("s_door_open");
            object_door.GetComponent<Image>().sprite = image_door_open;
            isDoorOpened = true;
        }
        else
        {
            SoundControl.Instance.StopSE();
            // Stops the looping fan sound before the clear sequence starts.
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, StageManager.Instance.StageNumber));
        }
    }

    /// <summary>
    /// The key pair calls the empty OnKeyUse, and the hera pair returns without effect. Only the
    /// remocon dropped on obj_fan changes state here.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
            return;
        }

        if (tag == "item/hera" && target == "obj_tennin")
        {
            return;
        }

        if (tag == "item/remocon" && target == "obj_fan")
        {
            OnRemoconUse();
            return;
        }
    }

    public void onTapItemGetOk()
    {
        SoundControl.Instance.playSE("s_OK");

        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);

        // Runs after addItem, so the drink is already in the inventory list when drinkManager is
        // told about it.
        if(itemManager.tappedItem == "item/drink")
        {
            drinkManager.OnGetDrink();
        }
    }

    /// <summary>
    /// Maps slot i to item1 to item5 for i from 0 to 4. Only the drink and remocon tags get
    /// sprites, and empty slots hide their icons if they are showing.
    /// </summary>
    void ResetItemList()
    {
        GameObject item = itemManager.item1;
        for (var i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0) item = itemManager.item1;
            if (i == 1) item = itemManager.item2;
            if (i == 2) item = itemManager.item3;
            if (i == 3) item = itemManager.item4;
            if (i == 4) item = itemManager.item5;

            if (item.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                item.SetActive(false);
                continue;
            }

            if (itemManager.itemList[i] == "item/drink")
            {
                item.GetComponent<Image>().sprite = itemImgDrink;
                item.tag = "item/drink";
                item.SetActive(true);
                continue;
            }

            if (itemManager.itemList[i] == "item/remocon")
            {
                item.GetComponent<Image>().sprite = itemImgRemocon;
                item.tag = "item/remocon";
                item.SetActive(true);
                continue;
            }
        }
    }

    /// <summary>
    /// Reuses the first "ITEM_NONE" slot and appends only when none is free, then rebuilds the
    /// icons.
    /// </summary>
    void addItem(string item)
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
    /// Marks every matching slot "ITEM_NONE" instead of removing it, so other items keep their slot
    /// indices.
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
