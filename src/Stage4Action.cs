/*
 * Runs the puzzle logic of one stage. Taps on scene objects and drops of inventory items onto
 * targets change flags and sprites, and those flags decide whether a tap ends the game, awards an
 * item or clears the stage. Item drops arrive through ItemUseAction, which is registered with the
 * ActionManager on the object tagged "Manager" while this component is enabled. A pickup blocks
 * input with gameOverlap and shows a popup. onTapItemGetOk then stores the item in
 * itemManager.itemList, and ResetItemList mirrors that list onto the icons. The key can be taken
 * only after both the remocon and the hera have been used and startAnim1 has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage4Action : MonoBehaviour
{
    [SerializeField]
    private GameObject object_door;
    [SerializeField]
    private GameObject obj_boss;
    [SerializeField]
    private GameObject obj_boss7;
    [SerializeField]
    private GameObject obj_key;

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
    private GameObject obj_hera;
    [SerializeField]
    private GameObject obj_food;
    [SerializeField]
    private GameObject obj_tennin;
    [SerializeField]
    private GameObject obj_fan;
    [SerializeField]
    private GameObject obj_afterAnim1;
    [SerializeField]
    private GameObject obj_afterAnim2;
    [SerializeField]
    private GameObject obj_hira;
    [SerializeField]
    private GameObject obj_boss8;
    [SerializeField]
    private GameObject obj_tsubone;

    [SerializeField]
    private Sprite img_boss2;
    [SerializeField]
    private Sprite image_door_open;
    [SerializeField]
    private Sprite image_Tennin2;
    [SerializeField]
    private Sprite img_fan1;
    [SerializeField]
    private Sprite img_fan2;

    [SerializeField]
    private Sprite itemImgKey;
    [SerializeField]
    private Sprite itemImgRemocon;
    [SerializeField]
    private Sprite itemImgHera;
    [SerializeField]
    private Sprite img_tsubone2;
    [SerializeField]
    private Sprite img_boss4;

    [SerializeField]
    private GameObject obj_smoke;
    [SerializeField]
    private GameObject a_smoke1;
    [SerializeField]
    private GameObject a_smoke2;
    [SerializeField]
    private GameObject a_smoke3;

    /// <summary>
    /// Set by OnKeyUse. onTapDoor clears the stage only once this is true.
    /// </summary>
    private bool isKeyDropToDoor = false;
    /// <summary>
    /// Set at the very end of startAnim1. Until then, tapping the key starts a game over instead of
    /// giving the key.
    /// </summary>
    private bool isAnim1Played = false;
    /// <summary>
    /// Lets OnTapShelfs alternate between opening a shelf and closing all of them.
    /// </summary>
    private bool isShelfOpened = false;
    private bool hasKey = false;
    private bool hashRemocon = false;
    private bool hasHera = false;
    /// <summary>
    /// Flipped on every remocon drop, so the fan toggles on and off. CheckAnim needs it true
    /// together with isHeraUsed.
    /// </summary>
    private bool isRemoconUsed = false;
    private bool isHeraUsed = false;

    private bool canTapDoor = false;
    private bool isDoorOpened = false;

    /// <summary>
    /// Activated to block further taps during pickups, animations and game over. onTapItemGetOk and
    /// the end of startAnim1 deactivate it again.
    /// </summary>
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
        // The lookup repeats on each disable. If no object has the "Manager" tag, nothing is
        // removed.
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
    }

    public void OnTapTsubone()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.StopSE();
        SoundControl.Instance.playSE("s_ex");
        // Swaps the sprite and resizes the Image to the new sprite's native size.
        obj_tsubone.GetComponent<Image>().sprite = img_tsubone2;
        obj_tsubone.GetComponent<Image>().SetNativeSize();
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1));
    }

    public void OnTapBoss8()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.StopSE();
        SoundControl.Instance.playSE("s_ex");
        obj_boss8.GetComponent<Image>().sprite = img_boss4;
        obj_boss8.GetComponent<Image>().SetNativeSize();
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1));
    }

    /// <summary>
    /// Unlike OnTapBoss8 and OnTapTsubone, SetNativeSize is not called here, so the Image keeps its
    /// current size with the new sprite.
    /// </summary>
    public void OnTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.StopSE();
        SoundControl.Instance.playSE("s_ex");
        obj_boss.GetComponent<Image>().sprite = img_boss2;

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1));

    }

    public void OnTapHera()
    {
        gameOverlap.SetActive(true);
        obj_hera.SetActive(false);
        SoundControl.Instance.playSE("s_get");
        hasHera = true;
        // Only records the tapped item and opens the popup. The item enters the inventory list
        // when onTapItemGetOk runs and reads itemManager.tappedItem.
        itemManager.OnTappedItem("item/hera");
        itemManager.getItemPopup("m19_hera_pop");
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

    public void onTapKey()
    {
        gameOverlap.SetActive(true);
        // Before startAnim1 has finished, tapping the key hides obj_boss, shows obj_boss7 and
        // starts a game over.
        if (isAnim1Played)
        {
            SoundControl.Instance.playSE("s_get");
            obj_key.SetActive(false);
            hasKey = true;

            itemManager.OnTappedItem("item/key");
            itemManager.getItemPopup("m05_key_pop");
        }
        else
        {
            SoundControl.Instance.playSE("s_ex");
            obj_boss.SetActive(false);
            obj_boss7.SetActive(true);
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1));
        }
    }

    /// <summary>
    /// id 0, 1 and 2 open the upper, middle and lower shelf. Any other id still shows the root and
    /// sets isShelfOpened. While a shelf is open, any tap closes all of them, whatever its id.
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
    /// Same close path as the second branch of OnTapShelfs, reached by tapping the open shelf
    /// itself.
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
    /// Reached from ItemUseAction when the key is dropped on Image_door. It shows the open door,
    /// empties the key's inventory slot and arms onTapDoor.
    /// </summary>
    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open");
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    /// <summary>
    /// The first drop starts a looping fan sound and shows img_fan2. The next drop stops all sound
    /// effects and restores img_fan1.
    /// </summary>
    public void OnRemoconUse()
    {
        if (!isRemoconUsed)
        {
            SoundControl.Instance.playSE("s_fan", true);
            obj_fan.GetComponent<Image>().sprite = img_fan2;
        }
        else
        {
            SoundControl.Instance.StopSE();
            obj_fan.GetComponent<Image>().sprite = img_fan1;
        }
        isRemoconUsed = !isRemoconUsed;
        // Runs after the flag is flipped, so it sees the fan's new state.
        CheckAnim();

    }

    public void OnHeraUse()
    {
        SoundControl.Instance.playSE("s_set");
        obj_tennin.GetComponent<Image>().sprite = image_Tennin2;
        obj_food.SetActive(true);
        deleteItem("item/hera");
        isHeraUsed = true;
        CheckAnim();
    }

    /// <summary>
    /// Starts the smoke sequence only when the fan is on and the hera has been used. Both use paths
    /// call this, so the order of the two drops does not matter.
    /// </summary>
    void CheckAnim()
    {
        if (isRemoconUsed && isHeraUsed)
        {
            StartCoroutine(startAnim1());
        }
    }
    /// <summary>
    /// Shows a_smoke1, a_smoke2 and a_smoke3 one second apart, then a_smoke1 again for 0.2 s, for
    /// 3.2 s in total (1.0 + 1.0 + 1.0 + 0.2). gameOverlap stays active throughout. Only after that
    /// are the after-animation objects revealed and isAnim1Played set, which is what lets onTapKey
    /// award the key.
    /// </summary>
    IEnumerator startAnim1()
    {
        gameOverlap.SetActive(true);
        obj_smoke.SetActive(false);
        a_smoke1.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        a_smoke1.SetActive(false);
        a_smoke2.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        a_smoke2.SetActive(false);
        a_smoke3.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        a_smoke3.SetActive(false);
        a_smoke1.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        obj_afterAnim1.SetActive(true);
        obj_afterAnim2.SetActive(true);
        obj_hira.SetActive(false);
        obj_boss.SetActive(false);
        isAnim1Played = true;
        gameOverlap.SetActive(false);
    }
    /// <summary>
    /// Before the key has been dropped on the door, a tap only plays a sound. Afterwards it starts
    /// the clear coroutine with the current stage number.
    /// </summary>
    public void onTapDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
        }
        else
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(2, StageManager.Instance.StageNumber));
        }
    }

    /// <summary>
    /// Called by ActionManager for each drop. tag is compared against item tags and target against
    /// scene object names. Only three pairs react, and any other combination returns without
    /// effect; self and targetTag are not read.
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
            OnHeraUse();
            return;
        }

        if (tag == "item/remocon" && target == "obj_fan")
        {
            OnRemoconUse();
            return;
        }
    }

    /// <summary>
    /// Closes the popup, then adds itemManager.tappedItem to the list before resetting item
    /// positions and releasing the gameOverlap that the pickup handler activated.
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
    /// Maps slot i of itemList to item1 to item5 for i from 0 to 4. A slot with a known item tag
    /// gets that item's sprite and tag and is shown. A slot holding any other value leaves its icon
    /// unchanged.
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

            // An empty slot is hidden only when its icon is currently active. An icon that is
            // already hidden is skipped without further checks.
            if (item.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                item.SetActive(false);
                continue;
            }

            if (itemManager.itemList[i] == "item/key")
            {
                item.GetComponent<Image>().sprite = itemImgKey;
                item.tag = "item/key";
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

            if (itemManager.itemList[i] == "item/hera")
            {
                item.GetComponent<Image>().sprite = itemImgHera;
                item.tag = "item/hera";
                item.SetActive(true);
                continue;
            }
        }
    }

    /// <summary>
    /// Reuses the first "ITEM_NONE" slot, so earlier items keep their positions. For example, [key,
    /// ITEM_NONE] plus remocon gives [key, remocon]. The item is appended only when no free slot
    /// exists, and then the icons are rebuilt.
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
    /// Overwrites every matching slot with "ITEM_NONE" instead of removing it. This keeps the list
    /// length and the slot index of every other item unchanged before the icons are refreshed.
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
