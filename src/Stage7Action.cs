/*
 * Runs a scene in which a coin taken from a locker is dropped on obj_box, unlocking one-shot tap
 * sequences on obj_hira, obj_pig and obj_bear. obj_hira drops a key that opens the door, while
 * obj_pig and obj_bear end in a game over. Pickups go through itemManager's popup, and
 * onTapItemGetOk stores them in itemManager.itemList and redraws the slots through addItem and
 * ResetItemList. ItemUseAction receives drops from the ActionManager and handles only
 * coin-on-obj_box and key-on-Image_door. isCoinUsed and isHiraTapped gate which taps react.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Stage7Action : MonoBehaviour
{
    [SerializeField]
    GameObject object_door;
    [SerializeField]
    GameObject obj_boss;
    [SerializeField]
    GameObject obj_locker1;
    [SerializeField]
    GameObject obj_coin;
    [SerializeField]
    GameObject obj_player;
    [SerializeField]
    GameObject obj_bullet;
    [SerializeField]
    GameObject obj_pig;
    [SerializeField]
    GameObject obj_bear;
    [SerializeField]
    GameObject obj_bear2;
    [SerializeField]
    GameObject obj_hira;
    [SerializeField]
    GameObject obj_hira_a2;
    [SerializeField]
    GameObject obj_hira_a3;
    [SerializeField]
    GameObject obj_boss10;
    [SerializeField]
    GameObject obj_tubone3;
    [SerializeField]
    GameObject target_boss10;
    [SerializeField]
    GameObject target_tubone3;
    [SerializeField]
    GameObject obj_key;
    [SerializeField]
    Sprite img_locker_open;
    [SerializeField]
    Sprite img_locker_close;
    [SerializeField]
    Sprite image_door_open;
    [SerializeField]
    Sprite img_pig_broken;
    [SerializeField]
    Sprite img_boss2;
    [SerializeField]
    Sprite imgCoin;
    [SerializeField]
    Sprite itemImgKey;
    // 扉を押した時にKeyを持っている
    bool isKeyDropToDoor = false;
    /// <summary>
    /// isLockerOpened tracks the locker sprite toggle. hasCoin stops the coin from reappearing once
    /// it has been picked up.
    /// </summary>
    bool isLockerOpened = false;
    bool hasCoin = false;
    /// <summary>
    /// Set by OnUseCoin; OnTapHira, OnTapPig and OnTapBear do nothing until it is true.
    /// </summary>
    bool isCoinUsed = false;
    // Next stage
    bool canTapDoor = false;
    // Door
    bool isDoorOpened = false;
    bool hasKey = false;
    /// <summary>
    /// Set when doHira starts, which disables later taps on obj_pig and obj_bear.
    /// </summary>
    bool isHiraTapped = false;
    [SerializeField]
    GameObject gameOverlap;

    [SerializeField]
    ItemManager itemManager;
    [SerializeField]
    GameObject clearManager;
    [SerializeField]
    GameObject gameOverManager;
    [SerializeField]
    SnapScrollRect snapScroll;

    /// <summary>
    /// Creates a StageManager when none exists, because onTapDoor reads StageNumber through the
    /// singleton.
    /// </summary>
    public void Awake()
    {
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // Mirrors OnEnable, so drops stop reaching ItemUseAction while this component is
            // disabled.
            manager.GetComponent<ActionManager>().RemoveAction(
            new ActionManager.ItemDropAction(ItemUseAction));
        }
    }
    // Actionを追加
    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");

        if (manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(
            new ActionManager.ItemDropAction(ItemUseAction));
        }
    }
    /// <summary>
    /// Toggles the locker on every tap and plays the locker sound both ways.
    /// </summary>
    public void OnTapLocker()
    {
        SoundControl.Instance.playSE("s_locker", false);
        if (!isLockerOpened)
        {
            obj_locker1.GetComponent<Image>().sprite = img_locker_open;
            isLockerOpened = true;
            // The coin shows only on opening and only while hasCoin is false. Example: open, take
            // the coin, close and reopen, and the coin stays hidden.
            obj_coin.SetActive(!hasCoin);
        }
        else
        {
            obj_locker1.GetComponent<Image>().sprite = img_locker_close;
            isLockerOpened = false;
            obj_coin.SetActive(false);
        }
    }
    /// <summary>
    /// Only opens the popup; the coin joins itemList when onTapItemGetOk runs.
    /// </summary>
    public void OnTapCoin()
    {
        gameOverlap.SetActive(true);
        obj_coin.SetActive(false);
        hasCoin = true;
        SoundControl.Instance.playSE("s_get", false);
        itemManager.OnTappedItem("item/coin");
        itemManager.getItemPopup("m36_100yen_pop");
    }
    /// <summary>
    /// Runs when the coin is dropped on obj_box. It removes the coin, unlocks the three tap
    /// sequences and shows obj_player.
    /// </summary>
    public void OnUseCoin()
    {
        SoundControl.Instance.playSE("s_money", false);
        deleteItem("item/coin");
        isCoinUsed = true;
        obj_player.SetActive(true);
    }
    /// <summary>
    /// Taps before the coin is used are ignored.
    /// </summary>
    public void OnTapHira()
    {
        if (isCoinUsed)
        {
            StartCoroutine(doHira());
        }
    }
    /// <summary>
    /// Shows obj_bullet for 0.5 s, swaps obj_hira for obj_hira_a2, then after 1 s for obj_hira_a3.
    /// It then hides obj_player and reveals obj_key before releasing gameOverlap.
    /// </summary>
    IEnumerator doHira()
    {
        gameOverlap.SetActive(true);
        isHiraTapped = true;
        SoundControl.Instance.playSE("s_gun", false);
        obj_bullet.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj_bullet.SetActive(false);
        obj_hira.SetActive(false);
        obj_hira_a2.SetActive(true);
        SoundControl.Instance.playSE("s_dead", false);
        yield return new WaitForSeconds(1f);
        obj_hira_a2.SetActive(false);
        obj_hira_a3.SetActive(true);
        obj_player.SetActive(false);
        obj_key.SetActive(true);
        gameOverlap.SetActive(false);
    }
    public void OnTapPig()
    {
        // Reacts only after the coin is used and before obj_hira is tapped.
        if (isCoinUsed && !isHiraTapped)
        {
            StartCoroutine(doPig());
        }
    }
    /// <summary>
    /// After the shot and 1 s on the broken sprite, obj_tubone3 slides to target_tubone3's local x
    /// over 0.5 s. The game over starts when the tween completes, and gameOverlap stays on.
    /// </summary>
    IEnumerator doPig()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_gun", false);
        obj_bullet.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj_bullet.SetActive(false);
        obj_pig.GetComponent<Image>().sprite = img_pig_broken;
        SoundControl.Instance.playSE("s_break", false);
        yield return new WaitForSeconds(1f);
        obj_tubone3.SetActive(true);
        LeanTween.moveLocalX(obj_tubone3, target_tubone3.transform.localPosition.x, 0.5f).setOnComplete(
            () =>
            {
                StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 0.1f));
                return;
            }
        );
    }
    public void OnTapBear()
    {
        // Uses the same gate as OnTapPig.
        if (isCoinUsed && !isHiraTapped)
        {
            StartCoroutine(doBear());
        }
    }
    /// <summary>
    /// Follows the doPig pattern, but swaps obj_bear for obj_bear2 and slides obj_boss10 to
    /// target_boss10 before its game over.
    /// </summary>
    IEnumerator doBear()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_gun", false);
        obj_bullet.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj_bullet.SetActive(false);
        obj_bear.SetActive(false);
        obj_bear2.SetActive(true);
        SoundControl.Instance.playSE("s_set", false);
        yield return new WaitForSeconds(1f);
        obj_boss10.SetActive(true);
        LeanTween.moveLocalX(obj_boss10, target_boss10.transform.localPosition.x, 0.5f).setOnComplete(
            () =>
            {
                StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 0.1f));
                return;
            }
        );
    }
    IEnumerator doGameOver5()
    {
        yield return new WaitForSeconds(1f);

    }
    /// <summary>
    /// Runs on a key-to-Image_door drop. It opens the door sprite and removes the key, and the
    /// clear waits for a door tap.
    /// </summary>
    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open", false);
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    // 扉を押した時の処理
    public void onTapDoor()
    {
        // Until the key is dropped, a tap only plays the locked sound.
        if (isKeyDropToDoor == false)
        {
            SoundControl.Instance.playSE("s_dont_open", false);
        }
        else
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(
                1,
                SingletonMonoBehaviour<StageManager>.Instance.StageNumber)
                );
        }
    }
    /// <summary>
    /// Only shows the popup; onTapItemGetOk adds "item/key" to the list.
    /// </summary>
    public void onTapKey()
    {
        gameOverlap.SetActive(true);
        // Add item
        hasKey = true;
        SoundControl.Instance.playSE("s_get", false);
        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }
    public void OnTapBoss()
    {
        // gameOverlap is set before the game-over coroutine starts and is never cleared here.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.GetComponent<Image>().sprite = img_boss2;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }
    // 鍵をドロップしたときの処理
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // Any other pairing of item and target is ignored.
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        else if (tag == "item/coin" && target == "obj_box")
        {
            OnUseCoin();
        }
    }

    // アイテム表示ポップアップでOKを押した時
    public void onTapItemGetOk()
    {
        // Adds tappedItem, filled by the pickup handlers through OnTappedItem, then redraws and
        // repositions the slots and releases gameOverlap.
        SoundControl.Instance.playSE("s_OK", false);
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }


    /// <summary>
    /// Maps indexes 0 to 4 onto item1 to item5. Only coin and key entries set a sprite and tag, and
    /// an active slot holding "ITEM_NONE" is hidden.
    /// </summary>
    void ResetItemList()
    {
        GameObject targetItem = itemManager.item1;
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0) targetItem = itemManager.item1;
            if (i == 1) targetItem = itemManager.item2;
            if (i == 2) targetItem = itemManager.item3;
            if (i == 3) targetItem = itemManager.item4;
            if (i == 4) targetItem = itemManager.item5;
            if (targetItem.activeSelf == true && itemManager.itemList[i] == "ITEM_NONE")
            {
                targetItem.SetActive(false);
            }
            else if (itemManager.itemList[i] == "item/coin")
            {
                targetItem.GetComponent<Image>().sprite = imgCoin;
                targetItem.tag = "item/coin";
                targetItem.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/key")
            {
                targetItem.GetComponent<Image>().sprite = itemImgKey;
                targetItem.tag = "item/key";
                targetItem.SetActive(true);
            }
        }
    }
    // アイテムを追加
    void addItem(string item)
    {
        // Fills the first "ITEM_NONE" entry, or appends when none exists. Example: ["ITEM_NONE",
        // "item/key"] plus "item/coin" puts the coin at index 0.
        bool added = false;
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")
            {
                // Add to empty slot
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
    void deleteItem(string item)
    {
        // Replaces every match with "ITEM_NONE" so the list length and the other slot indexes stay
        // unchanged.
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            // 持ってたら
            if (item == itemManager.itemList[i])
            {
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }
        ResetItemList();
    }
}
