/*
 * Runs one stage's puzzle scene in Unity: tap handlers on scene objects, item-on-object actions,
 * and the stage's end states. Tapping a pickup hides it, sets ItemManager's tapped item and shows
 * a popup; the item enters itemManager.itemList only when onTapItemGetOk runs. ItemUseAction is
 * registered with the ActionManager on the "Manager"-tagged object and routes item drops to
 * handlers that spend inventory entries and start coroutines or LeanTween animations. Those
 * sequences end in GameOverManager.doGameOver or ClearManager.doClear. The gameOverlap object is
 * switched on to block input while a popup or sequence is running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Scene objects, sprites and manager references are assigned in the inspector; the bool fields
/// record puzzle progress for this scene instance only.
/// </summary>
public class Stage23Action : MonoBehaviour
{
    [SerializeField]
    private GameObject object_door;

    [SerializeField]
    private GameObject obj_boss;

    [SerializeField]
    private GameObject obj_locker1;
    [SerializeField]
    private GameObject obj_otu1;
    [SerializeField]
    private GameObject obj_otu2;
    [SerializeField]
    private GameObject obj_boss10;
    [SerializeField]
    private GameObject obj_boss10_target;
    [SerializeField]
    private GameObject obj_otu7;
    [SerializeField]
    private GameObject obj_otu2_target;

    [SerializeField]
    private GameObject obj_hugou;
    [SerializeField]
    private GameObject obj_hugou2;


    [SerializeField]
    private GameObject obj_key;
    [SerializeField]
    private GameObject obj_50Yen;
    [SerializeField]
    private GameObject obj_10Yen1;
    [SerializeField]
    private GameObject obj_10Yen2;
    [SerializeField]
    private GameObject obj_10Yen3;
    [SerializeField]
    private GameObject obj_100Yen;
    [SerializeField]
    private GameObject obj_book;
    [SerializeField]
    private GameObject obj_jihanki;
    [SerializeField]
    private GameObject obj_player;
    [SerializeField]
    private GameObject obj_open_shelf_up;
    [SerializeField]
    private GameObject obj_open_shelf_mid;
    [SerializeField]
    private GameObject obj_open_shelf_down;
    [SerializeField]
    private GameObject obj_shelf_root;


    [SerializeField]
    private Sprite image_door_open;
    [SerializeField]
    private Sprite image_locker_open;
    [SerializeField]
    private Sprite image_locker_close;
    [SerializeField]
    private Sprite image_boss2;
    [SerializeField]
    private Sprite image_jihan2;
    [SerializeField]
    private Sprite image_hugou3;
    [SerializeField]
    private Sprite image_hugou4;

    [SerializeField]
    private Sprite itemImgCoin10;
    [SerializeField]
    private Sprite itemImgCoin50;
    [SerializeField]
    private Sprite itemImgCoin100;

    [SerializeField]
    private Sprite itemImgBook;
    [SerializeField]
    private Sprite itemImgJuice1;
    [SerializeField]
    private Sprite itemImgJuice2;
    [SerializeField]
    private Sprite itemImgKey;






    /// <summary>
    /// Running total of coin values inserted through OnCoinUse1: 10 per coin10 tag and 50 per
    /// coin50. The shown code never lowers it, so once it reaches 80 every later coin inserted
    /// there also hands out juice1.
    /// </summary>
    int CoinUseCount = 0;


    //One time action.
    bool isLocker1Opened = false;
    /// <summary>
    /// Set only by OnKeyUse. onTapLockedDoor starts the stage clear only once this is true.
    /// </summary>
    bool isKeyDropToDoor = false;
    /// <summary>
    /// One flag shared by all three shelves: while any shelf is open, the next OnTapShelfs call
    /// closes everything whatever id it is given.
    /// </summary>
    bool isShelfOpened = false;

    /// <summary>
    /// Set when the coin is picked up, so reopening the locker never shows an already-taken coin
    /// again.
    /// </summary>
    bool has50Yen = false;
    /// <summary>
    /// Same role for the 10-yen coins: the shelf handlers show each coin only while its flag is
    /// false.
    /// </summary>
    bool has10Yen1 = false;
    bool has10Yen2 = false;
    bool has10Yen3 = false;
    /// <summary>
    /// Set by OnTapBook and never cleared. onTapItemGetOk checks it to start doBook after the popup
    /// is closed.
    /// </summary>
    bool hasBook = false;

    private bool isSceneChanged = false;
    private bool canTapDoor = false;
    private bool isDoorOpened = false;


    //Reference to other object's component.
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
    /// Creates a StageManager when none exists, so onTapLockedDoor can read StageNumber even when
    /// this scene is started directly.
    /// </summary>
    public void Awake()
    {
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    /// <summary>
    /// Mirrors OnEnable by removing ItemUseAction, so the ActionManager never calls back into a
    /// disabled object. It is skipped when no "Manager"-tagged object is found.
    /// </summary>
    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
        }
    }

    /// <summary>
    /// Dropped items reach this class only through this registration. If no "Manager" object exists
    /// when this runs, item use does nothing.
    /// </summary>
    void OnEnable()
    {
        //Register this object's action on manager.
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");

        if (manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }

    }

    /// <summary>
    /// Pickup pattern used by every OnTap item method: the item is only marked as tapped here and
    /// is added to the list when the popup's OK runs. gameOverlap stays on until then.
    /// </summary>
    public void OnTapKey()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_get", false);
        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");

    }
    /// <summary>
    /// Tapping this object always ends the run: it swaps the sprite and starts game over with
    /// arguments 1 and 1.0f.
    /// </summary>
    public void OnTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.GetComponent<Image>().sprite = image_boss2;

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }


    /// <summary>
    /// Does nothing once obj_otu7 is active, which doOtuSit sets up. Before that, the tap leads to
    /// game over 2.
    /// </summary>
    public void OnTapChabu()
    {
        if(obj_otu7.activeSelf)
        {
            return;
        }
        gameOverlap.SetActive(true);
        StartCoroutine(doChabu());
    }

    /// <summary>
    /// Shows the player, waits 0.5s, swaps obj_otu1 for obj_otu2, then moves obj_otu2 to
    /// obj_otu2_target's local y over 0.2s before starting game over.
    /// </summary>
    IEnumerator doChabu()
    {
        obj_player.SetActive(true);
        SoundControl.Instance.playSE("s_set", false);

        yield return new WaitForSeconds(0.5f);

        obj_otu1.SetActive(false);
        obj_otu2.SetActive(true);

        SoundControl.Instance.playSE("s_ex", false);
        LeanTween.moveLocalY(obj_otu2, obj_otu2_target.transform.localPosition.y, 0.2f).setOnComplete(() =>
        {
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1.0f));
        });

    }

    /// <summary>
    /// Same outcome as doChabu but with no tween: it swaps the sprites and starts game over 2 at
    /// once.
    /// </summary>
    public void OnTapOtubone()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_ex", false);

        obj_otu1.SetActive(false);
        obj_otu2.SetActive(true);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1.0f));
    }
    /// <summary>
    /// There is no has-flag for this coin. obj_100Yen only becomes visible through doOtuSit.
    /// </summary>
    public void OnTap100Yen()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_get", false);
        obj_100Yen.SetActive(false);
        itemManager.OnTappedItem("item/coin");
        itemManager.getItemPopup("m36_100yen_pop");

    }
    public void OnTap50Yen()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_get", false);
        obj_50Yen.SetActive(false);
        has50Yen = true;
        itemManager.OnTappedItem("item/coin50");
        itemManager.getItemPopup("m143_50yen_pop");

    }
    /// <summary>
    /// id 0, 1 and 2 map to separate tags coin10_1, coin10_2 and coin10_3, so the three coins are
    /// distinct inventory entries that can be spent one at a time.
    /// </summary>
    public void OnTap10Yen(int id)
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_get", false);
        if (id == 0)
        {
            obj_10Yen1.SetActive(false);
            has10Yen1 = true;
            itemManager.OnTappedItem("item/coin10_1");
            itemManager.getItemPopup("m144_10yen_pop");
        }
        else if (id == 1)
        {
            obj_10Yen2.SetActive(false);
            has10Yen2 = true;
            itemManager.OnTappedItem("item/coin10_2");
            itemManager.getItemPopup("m144_10yen_pop");
        }
        else if (id == 2)
        {
            obj_10Yen3.SetActive(false);
            has10Yen3 = true;
            itemManager.OnTappedItem("item/coin10_3");
            itemManager.getItemPopup("m144_10yen_pop");
        }

    }


    public void OnTapBook()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_get", false);
        obj_book.SetActive(false);
        hasBook = true;
        itemManager.OnTappedItem("item/book");
        itemManager.getItemPopup("m177_book_pop");
    }

    /// <summary>
    /// Toggles between open and closed sprites. The 50-yen coin is shown only on opening and only
    /// if has50Yen is still false; closing always hides it.
    /// </summary>
    public void OnTapLocker()
    {
        SoundControl.Instance.playSE("s_locker", false);

        if (!isLocker1Opened)
        {
            obj_locker1.GetComponent<Image>().sprite = image_locker_open;
            isLocker1Opened = true;
            obj_50Yen.SetActive(!has50Yen);
        }
        else
        {
            obj_locker1.GetComponent<Image>().sprite = image_locker_close;
            isLocker1Opened = false;
            obj_50Yen.SetActive(false);
        }

    }

    /// <summary>
    /// When closed, id picks which panel opens: 0 opens the upper panel, which holds no coin. 1
    /// opens the middle one and reveals obj_10Yen1, and 2 opens the lower one and reveals
    /// obj_10Yen2, each unless already taken.
    /// </summary>
    public void OnTapShelfs(int id)
    {
        SoundControl.Instance.playSE("s_open", false);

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

                obj_10Yen1.SetActive(!has10Yen1);
            }
            else if (id == 2)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(true);

                obj_10Yen2.SetActive(!has10Yen2);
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
    /// Closes the open shelf the same way as the else branch of OnTapShelfs.
    /// </summary>
    public void OnTapOpenedShelf()
    {
        SoundControl.Instance.playSE("s_open", false);
        isShelfOpened = false;
        obj_open_shelf_up.SetActive(false);
        obj_open_shelf_mid.SetActive(false);
        obj_open_shelf_down.SetActive(false);
        obj_shelf_root.SetActive(false);
    }






    /// <summary>
    /// deleteItem clears every "item/key" entry, not just the first. The door sprite changes now,
    /// but the clear only starts on the next onTapLockedDoor.
    /// </summary>
    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open", false);
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    /// <summary>
    /// Without the key it only plays a refusal sound. With it, doClear gets 13 and the current
    /// StageManager stage number.
    /// </summary>
    public void onTapLockedDoor()
    {
        if(!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open", false);
            return;
        }

        StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(13,SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
    }

    /// <summary>
    /// The 100-yen coin buys juice2 directly and is not added to CoinUseCount. gameOverlap stays on
    /// until the popup's OK.
    /// </summary>
    public void OnCoinUse2()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_money", false);
        deleteItemOnce("item/coin");
        StartCoroutine(SoundControl.Instance.playDelayedSE("s_jihanki",0.1f));
        itemManager.OnTappedItem("item/juice2");
        itemManager.getItemPopup("m148_juice2_pop");
    }

    /// <summary>
    /// Example: coin50 then coin10_1, coin10_2 and coin10_3 bring the total to 50, 60, 70 and 80,
    /// and juice1 is handed out on the last coin. Below 80 the overlap is released at once, since
    /// no popup follows.
    /// </summary>
    public void OnCoinUse1(string itemTag)
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_money", false);
        deleteItemOnce(itemTag);

        // Contains matches all three coin10 tags with one test.
        if (itemTag.Contains("item/coin10"))
        {
            CoinUseCount += 10;
        }
        else if (itemTag == "item/coin50")
        {
            CoinUseCount += 50;
        }


        if (CoinUseCount >= 80)
        {
            SoundControl.Instance.playSE("s_jihanki", false);
            obj_jihanki.GetComponent<Image>().sprite = image_jihan2;
            itemManager.OnTappedItem("item/juice1");
            itemManager.getItemPopup("m147_juice1_pop");
        }
        else
        {
            gameOverlap.SetActive(false);
        }
    }

    /// <summary>
    /// Only one juice1 entry is removed. The tween and the doOtuSit coroutine it starts keep
    /// running after this method returns.
    /// </summary>
    public void OnUseJuice1()
    {
        gameOverlap.SetActive(true);

        deleteItemOnce("item/juice1");

        // obj_otu1 moves to obj_otu2_target's local y over 0.3s before doOtuSit runs.
        LeanTween.moveLocalY(obj_otu1, obj_otu2_target.transform.localPosition.y, 0.3f).setOnComplete(() =>
        {
            StartCoroutine(doOtuSit());
        });

        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Replacing obj_otu1 with obj_otu7 makes OnTapChabu ignore taps from now on. After 0.8s in
    /// total, the 100-yen coin appears, which is the only shown place it is revealed.
    /// </summary>
    IEnumerator doOtuSit()
    {
        yield return new WaitForSeconds(0.5f);

        obj_otu1.SetActive(false);
        obj_otu7.SetActive(true);

        SoundControl.Instance.playSE("s_drink", false);
        yield return new WaitForSeconds(0.3f);

        obj_100Yen.SetActive(true);

        SoundControl.Instance.playSE("s_money", false);

    }

    IEnumerator do100Yen()
    {
        yield return new WaitForSeconds(0.3f);

        obj_100Yen.SetActive(true);

        SoundControl.Instance.playSE("s_money", false);

    }

    /// <summary>
    /// Giving juice1 here removes every juice1 entry and starts game over 13 after 0.5s.
    /// </summary>
    public void OnUseJuice1ToHugou()
    {
        gameOverlap.SetActive(true);

        deleteItem("item/juice1");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(13, 0.5f));
    }

    public void OnUseJuice2ToHugou()
    {
        gameOverlap.SetActive(true);

        deleteItem("item/juice2");
        StartCoroutine(doJuice2());
    }
    /// <summary>
    /// Takes 2.5s: swaps in obj_hugou2, changes its sprite twice, then shows obj_key. This is the
    /// only shown path that makes the key available for pickup, and it ends by releasing
    /// gameOverlap.
    /// </summary>
    IEnumerator doJuice2()
    {
        obj_hugou.SetActive(false);
        obj_hugou2.SetActive(true);
        SoundControl.Instance.playSE("s_drink", false);
        yield return new WaitForSeconds(1.0f);
        obj_hugou2.GetComponent<Image>().sprite = image_hugou3;
        yield return new WaitForSeconds(1.5f);
        obj_hugou2.GetComponent<Image>().sprite = image_hugou4;
        obj_key.SetActive(true);

        gameOverlap.SetActive(false);
    }

    //Use item on target and initiate action by it.
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        else if (target == "obj_jihan")
        {
            if (tag.Contains("item/coin10") || tag == "item/coin50")
            {
                OnCoinUse1(tag);
            }
            else if (tag == "item/coin")
            {
                OnCoinUse2();
            }
        }
        else if (tag == "item/juice1" && target == "obj_otu")
        {
            OnUseJuice1();
        }
        else if (tag == "item/juice1" && target == "obj_hugou")
        {
            OnUseJuice1ToHugou();
        }
        else if (tag == "item/juice2" && target == "obj_hugou")
        {
            OnUseJuice2ToHugou();
        }
    }

    //Item pop up click.
    public void onTapItemGetOk()
    {
        SoundControl.Instance.playSE("s_OK", false);

        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();

        if (hasBook)
        {
            StartCoroutine(doBook());
        }
        else
        {
            gameOverlap.SetActive(false);
        }
    }
    /// <summary>
    /// Re-enables the overlap and waits one frame with yield null before obj_boss10 appears and
    /// slides to its target x over 0.2s, then starts game over 18.
    /// </summary>
    IEnumerator doBook()
    {
        gameOverlap.SetActive(true);

        SoundControl.Instance.playSE("s_ex", false);
        yield return null;
        obj_boss10.SetActive(true);
        LeanTween.moveLocalX(obj_boss10, obj_boss10_target.transform.localPosition.x, 0.2f).setOnComplete(() =>
        {
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(18, 0.5f));
        });


    }
    /// <summary>
    /// Index 0 to 4 of itemList maps to the slot objects item1 to item5. Each entry sets the slot's
    /// sprite and Unity tag and shows it. The tag is what ItemUseAction later receives.
    /// </summary>
    private void ResetItemList()
    {
        GameObject targetObj = itemManager.item1;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0)
            {
                targetObj = itemManager.item1;
            }
            if (i == 1)
            {
                targetObj = itemManager.item2;
            }
            if (i == 2)
            {
                targetObj = itemManager.item3;
            }
            if (i == 3)
            {
                targetObj = itemManager.item4;
            }
            if (i == 4)
            {
                targetObj = itemManager.item5;
            }

            // An active slot whose entry is "ITEM_NONE" is hidden. An entry matching none of the
            // tags below leaves the slot as it was.
            if (targetObj.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                targetObj.SetActive(false);
                continue;
            }

            if (itemManager.itemList[i] == "item/coin10_1")
            {
                targetObj.GetComponent<Image>().sprite = itemImgCoin10;
                targetObj.tag = "item/coin10_1";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/coin10_2")
            {
                targetObj.GetComponent<Image>().sprite = itemImgCoin10;
                targetObj.tag = "item/coin10_2";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/coin10_3")
            {
                targetObj.GetComponent<Image>().sprite = itemImgCoin10;
                targetObj.tag = "item/coin10_3";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/coin50")
            {
                targetObj.GetComponent<Image>().sprite = itemImgCoin50;
                targetObj.tag = "item/coin50";
                targetObj.SetActive(true);
                continue;
            }

            if (itemManager.itemList[i] == "item/coin")
            {
                targetObj.GetComponent<Image>().sprite = itemImgCoin100;
                targetObj.tag = "item/coin";
                targetObj.SetActive(true);
                continue;
            }

            if (itemManager.itemList[i] == "item/book")
            {
                targetObj.GetComponent<Image>().sprite = itemImgBook;
                targetObj.tag = "item/book";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/juice1")
            {
                targetObj.GetComponent<Image>().sprite = itemImgJuice1;
                targetObj.tag = "item/juice1";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/juice2")
            {
                targetObj.GetComponent<Image>().sprite = itemImgJuice2;
                targetObj.tag = "item/juice2";
                targetObj.SetActive(true);
                continue;
            }
            if (itemManager.itemList[i] == "item/key")
            {
                targetObj.GetComponent<Image>().sprite = itemImgKey;
                targetObj.tag = "item/key";
                targetObj.SetActive(true);
                continue;
            }


        }

    }


    /// <summary>
    /// Fills the first "ITEM_NONE" slot before growing the list, so freed positions are reused.
    /// Example: [coin50, ITEM_NONE] plus key gives [coin50, key] instead of three entries. Then it
    /// redraws the slots.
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
    /// Clears only the first matching entry and keeps the list length, so other items keep their
    /// slot positions. Example: [juice1, juice1] becomes [ITEM_NONE, juice1].
    /// </summary>
    private void deleteItemOnce(string item)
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
    /// Unlike deleteItemOnce, this clears every entry equal to item before redrawing the slots.
    /// </summary>
    private void deleteItem(string item)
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
