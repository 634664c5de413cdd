/*
 * Runs an escape stage on the same pattern of tap handlers, coroutines and an ActionManager
 * callback, with itemManager.itemList holding the inventory. Items unlock in a chain: the banana
 * on obj_hira reveals obj_hira_zabu, the book on obj_yanky enables OnTapZabuA, and each zabuton
 * tag used on obj_boss shows the next obj_zabu_add entry and raises the boss until the third use
 * starts doAnim16. The key used on Image_door sets isKeyDropToDoor, after which onTapLockedDoor
 * clears the stage; tapping the boss ends in game over. Picking up the drink hands control to
 * drinkManager instead of releasing the overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Stage27Action : MonoBehaviour {
    // カギ
    [SerializeField] private GameObject obj_key;
    // アニメ16
    [SerializeField] private GameObject obj_anim16;

    //本棚(上)
    [SerializeField] private GameObject obj_open_shelf_up;
    //本棚(真ん中)
    [SerializeField] private GameObject obj_open_shelf_mid;
    //本棚(下)
    [SerializeField] private GameObject obj_open_shelf_down;
    //本棚のルート
    [SerializeField] private GameObject obj_shelf_root;

 // 鉄扉の開きドア
    [SerializeField] private Sprite image_door_open;

    //アイテム移動先のスプライト
    [SerializeField] private Sprite itemImgDrink;
    /// <summary>
    /// Sprites ResetItemList puts on a slot; all three zabuton tags share itemImgZabuton.
    /// </summary>
    [SerializeField] private Sprite itemImgBook;
    [SerializeField] private Sprite itemImgBanana;
    [SerializeField] private Sprite itemImgZabuton;
    [SerializeField] private Sprite itemImgKey;

    /// <summary>
    /// Indexes obj_zabu_add and starts doAnim16 on reaching 3, so obj_zabu_add needs at least three
    /// entries.
    /// </summary>
    private int ZabuUseCount = 0;

    /// <summary>
    /// Set by OnKeyUse; onTapLockedDoor starts the clear only when it is true.
    /// </summary>
    private bool isKeyDropToDoor = false;
    private bool isShelfOpened = false;
    private bool hasBook = false;
    private bool hasDrink = false;
    /// <summary>
    /// Set by OnUseBook; OnTapZabuA ignores taps until then.
    /// </summary>
    private bool canTapZabu = false;

    private bool isSceneChanged = false;
    private bool canTapDoor = false;
    private bool isDoorOpened = false;

    [SerializeField] private GameObject gameOverlap;
    [SerializeField] ItemManager itemManager;
    [SerializeField] private GameObject clearManager;
    [SerializeField] private GameObject gameOverManager;
    [SerializeField] SnapScrollRect snapScroll;
    /// <summary>
    /// Its panel is hidden in Awake, and it is handed control in onTapItemGetOk after the drink is
    /// picked up.
    /// </summary>
    [SerializeField] private DrinkManager drinkManager;

    // おじさん
    [SerializeField] private GameObject obj_boss;
    /// <summary>
    /// Hidden together with obj_boss when doAnim16 starts.
    /// </summary>
    [SerializeField] GameObject obj_boss_zabu1, obj_boss_zabu2;
    /// <summary>
    /// Shown one per zabuton use, in order; element 0's RectTransform height also sets how far the
    /// boss rises each time.
    /// </summary>
    [SerializeField] GameObject[] obj_zabu_add;

    [SerializeField] private GameObject obj_drink;
    [SerializeField] private GameObject obj_book;

    [SerializeField] private GameObject obj_banana;
    /// <summary>
    /// doBanana swaps obj_hira for obj_hira2 and then obj_hira3.
    /// </summary>
    [SerializeField] private GameObject obj_hira, obj_hira2, obj_hira3;

    [SerializeField] private GameObject obj_zabuA1, obj_zabuA2;

    /// <summary>
    /// Revealed by doBanana and picked up by OnTapZabuB as zabuton3.
    /// </summary>
    [SerializeField] private GameObject obj_hira_zabu;

    /// <summary>
    /// obj_yanky is replaced by obj_yanky2 when the book is used.
    /// </summary>
    [SerializeField] private GameObject obj_yanky, obj_yanky2;
    [SerializeField] private GameObject object_door;
    // Use this for initialization
    public void Awake()
    {
        // Besides making sure a StageManager exists, hides the drink panel at startup.
        if(SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
        drinkManager.HidePanel();
    }

    /// <summary>
    /// Paired with OnEnable, so ItemUseAction stays registered only while this component is
    /// enabled.
    /// </summary>
    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
        }
    }
    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }
    }
   /// <summary>
   /// Besides deactivating the key, makes its Image fully transparent and stops it from catching
   /// raycasts, so it stays invisible and untappable even if it is reactivated.
   /// </summary>
   public void OnTapKey()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        obj_key.SetActive(false);
        obj_key.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        obj_key.GetComponent<Image>().raycastTarget = false;
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }
    // おじさん
    public void OnTapBoss()
    {
        // Game over with id 1; unlike the other stage, no boss objects are swapped.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }
    // ドリンク
    public void OnTapDrink()
    {
        // Setting hasDrink stops OnTapShelfs from showing obj_drink again; the overlap stays on
        // through onTapItemGetOk and drinkManager.
        gameOverlap.SetActive(true);
        obj_drink.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        hasDrink = true;
        itemManager.OnTappedItem("item/drink");
        itemManager.getItemPopup("m15_drink_pop");
    }
    // 本
    public void OnTapBook()
    {
        // Setting hasBook stops OnTapShelfs from showing obj_book again on the bottom shelf.
        gameOverlap.SetActive(true);
        obj_book.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        hasBook = true;
        itemManager.OnTappedItem("item/book");
        itemManager.getItemPopup("m177_book_pop");
    }

    public void OnTapBanana()
    {
        gameOverlap.SetActive(true);
        obj_banana.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        itemManager.OnTappedItem("item/banana");
        itemManager.getItemPopup("m178_banana_pop");
    }

    /// <summary>
    /// The overlap set here is released by doBanana 0.5 seconds later.
    /// </summary>
    public void OnUseBanana()
    {
        gameOverlap.SetActive(true);
        deleteItem("item/banana");
        StartCoroutine(doBanana());
    }
    /// <summary>
    /// obj_hira_zabu appears with obj_hira2 and stays until OnTapZabuB picks it up; obj_hira3
    /// replaces obj_hira2 after 0.5 seconds.
    /// </summary>
    IEnumerator doBanana()
    {
        obj_hira.SetActive(false);
        obj_hira2.SetActive(true);
        obj_hira_zabu.SetActive(true);

        SoundControl.Instance.playSE("s_set",false);

        yield return new WaitForSeconds(0.5f);
        obj_hira2.SetActive(false);
        obj_hira3.SetActive(true);
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Runs without a coroutine, so the overlap goes on and off in the same call; its lasting
    /// effect is canTapZabu, which unlocks OnTapZabuA.
    /// </summary>
    public void OnUseBook()
    {
        gameOverlap.SetActive(true);
      SoundControl.Instance.playSE("s_set",false);
        deleteItem("item/book");
        obj_yanky.SetActive(false);
        obj_yanky2.SetActive(true);
        canTapZabu = true;
        gameOverlap.SetActive(false);
    }
    // 座布団。
    public void OnTapZabuA(int id)
    {
        // id 0 takes obj_zabuA1 as zabuton1 and id 1 takes obj_zabuA2 as zabuton2; the distinct
        // tags let deleteItem remove each one on its own.
        if (!canTapZabu)
            return;
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        if (id == 0) {
            obj_zabuA1.SetActive(false);
            itemManager.OnTappedItem("item/zabuton1");
        } else if (id == 1) {
            obj_zabuA2.SetActive(false);
            itemManager.OnTappedItem("item/zabuton2");
        }

        itemManager.getItemPopup("m176_cushion_pop");
    }

    /// <summary>
    /// Not gated by a flag; obj_hira_zabu is only shown by doBanana.
    /// </summary>
    public void OnTapZabuB()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get", false);
        obj_hira_zabu.SetActive(false);
        itemManager.OnTappedItem("item/zabuton3");
        itemManager.getItemPopup("m176_cushion_pop");
    }

    /// <summary>
    /// tag is one of the zabuton tags routed by ItemUseAction; deleting by that exact tag removes
    /// only that cushion.
    /// </summary>
    public void OnUseZabuton(string tag)
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set",false);
        deleteItem(tag);
        obj_zabu_add[ZabuUseCount].SetActive(true);
        // Raises the boss by half of obj_zabu_add[0]'s height each time: with a height of 80, the
        // boss's y grows by 40 per use and by 120 after three.
        obj_boss.transform.localPosition = new Vector3(obj_boss.transform.localPosition.x, obj_boss.transform.localPosition.y + obj_zabu_add[0].GetComponent<RectTransform>().sizeDelta.y * 0.5f, obj_boss.transform.localPosition.z);
        ZabuUseCount++;
        // The third use keeps the overlap on and leaves its release to doAnim16; earlier uses
        // release it at once.
        if(ZabuUseCount == 3)
        {
            StartCoroutine(doAnim16());
        }
        else
        {
            gameOverlap.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 0.3 seconds, replaces the boss and the three added cushions with obj_anim16, then
    /// plays s_drop at 2.7 seconds and s_KeyDrop at 3.0 seconds before releasing the overlap.
    /// </summary>
    IEnumerator doAnim16()
    {
        yield return new WaitForSeconds(0.3f);
        obj_zabu_add[0].SetActive(false);
        obj_zabu_add[1].SetActive(false);
        obj_zabu_add[2].SetActive(false);
        obj_boss.SetActive(false);
        obj_boss_zabu1.SetActive(false);
        obj_boss_zabu2.SetActive(false);
        obj_anim16.SetActive(true);
        yield return new WaitForSeconds(2.4f);
        SoundControl.Instance.playSE("s_drop", false);

        yield return new WaitForSeconds(0.3f);
        SoundControl.Instance.playSE("s_KeyDrop", false);
        gameOverlap.SetActive(false);
    }

    /// <summary>
    /// Toggle: a tap while closed opens obj_shelf_root with the view for id 0, 1 or 2; a tap while
    /// open closes everything whatever the id. The middle and bottom views show obj_drink and
    /// obj_book only until hasDrink or hasBook is set.
    /// </summary>
    public void OnTapShelfs(int id)
    {
        SoundControl.Instance.playSE("s_open",false);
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
                obj_drink.SetActive(!hasDrink);
            }
            else if (id == 2)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(true);
                obj_book.SetActive(!hasBook);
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
    /// Closes the shelf the same way as the else branch of OnTapShelfs.
    /// </summary>
    public void OnTapOpenedShelf()
    {
        SoundControl.Instance.playSE("s_open",false);
        isShelfOpened = false;
        obj_open_shelf_up.SetActive(false);
        obj_open_shelf_mid.SetActive(false);
        obj_open_shelf_down.SetActive(false);
        obj_shelf_root.SetActive(false);
    }
    /// <summary>
    /// Swaps the door sprite, consumes the key and sets isKeyDropToDoor; unlike the other use
    /// handlers it does not touch the overlap.
    /// </summary>
    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open",false);
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    /// <summary>
    /// Until the key has been used, this only plays s_dont_open; after that, each tap starts the
    /// clear with id 1.
    /// </summary>
    public void onTapLockedDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open",false);
        }
        else
        {
           StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        }
    }

    /// <summary>
    /// Compares the item tag with the target's name; the zabuton branch uses Contains, so zabuton1,
    /// zabuton2 and zabuton3 all route to OnUseZabuton with their own tag.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        if(tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        else if (tag == "item/banana" && target == "obj_hira")
        {
            OnUseBanana();
        }
        else if(tag == "item/book" && target == "obj_yanky")
        {
            OnUseBook();
        }
        else if(tag.Contains("item/zabuton") && target == "obj_boss")
        {
            OnUseZabuton(tag);
        }
    }

    //アイテム移動アニメーション終了後に呼ぶやつ
    public void onTapItemGetOk()
    {
        // After the item is added, a drink pickup keeps the overlap on and passes control to
        // drinkManager.OnGetDrink; every other pickup releases the overlap here.
        SoundControl.Instance.playSE("s_OK", false);
        //取得したアイテムを非表示
        itemManager.hideItemPop();
        //アイテムを取得していたら
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        if (itemManager.tappedItem == "item/drink")
        {
            drinkManager.OnGetDrink();
        }
        else
        {
            gameOverlap.SetActive(false);
        }
    }
   
    /// <summary>
    /// アイテムリストを更新
    /// 引数とかないから、このクラスでしか使えない。
    /// </summary>
    void ResetItemList()
    {
        // Maps index 0–4 to item1–item5: ITEM_NONE hides an active slot, and a known tag sets the
        // sprite and GameObject tag and shows the slot. The three zabuton tags share one sprite
        // but keep their own tags, and any other value leaves the slot unchanged.
        GameObject item = itemManager.item1;
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0)
                item = itemManager.item1;
            if (i == 1)
                item = itemManager.item2;
            if (i == 2)
                item = itemManager.item3;
            if (i == 3)
                item = itemManager.item4;
            if (i == 4)
                item = itemManager.item5;

            if (item.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                item.SetActive(false);
            }
            else if (itemManager.itemList[i] == "item/drink")
            {
                item.GetComponent<Image>().sprite = itemImgDrink;
                item.tag = "item/drink";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/book")
            {
                item.GetComponent<Image>().sprite = itemImgBook;
                item.tag = "item/book";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/key")
            {
                item.GetComponent<Image>().sprite = itemImgKey;
                item.tag = "item/key";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/banana")
            {
                item.GetComponent<Image>().sprite = itemImgBanana;
                item.tag = "item/banana";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/zabuton1")
            {
                item.GetComponent<Image>().sprite = itemImgZabuton;
                item.tag = "item/zabuton1";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/zabuton2")
            {
                item.GetComponent<Image>().sprite = itemImgZabuton;
                item.tag = "item/zabuton2";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/zabuton3")
            {
                item.GetComponent<Image>().sprite = itemImgZabuton;
                item.tag = "item/zabuton3";
                item.SetActive(true);
            }
        }
    }

    /// <summary>
    /// アイテムリストに追加
    /// </summary>
    /// <param name="item"></param>
    void addItem(string item)
    {
        // Fills the first ITEM_NONE entry, or appends when there is none, then redraws; e.g. [key,
        // ITEM_NONE, book] plus banana yields [key, banana, book].
        bool added = false;
        for(int i = 0; i < itemManager.itemList.Count; i++)
        {
            //空きが見つかったら上書き
            if (itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")
            {
                itemManager.itemList[i] = item;
                added = true;
                break;
            }
        }
        if(!added)
        {
            itemManager.itemList.Add(item);
        }
        ResetItemList();
    }

    /// <summary>
    /// Clears only the first entry equal to item, while deleteItem clears all of them; both keep
    /// the list length.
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
    /// アイテムリストから削除
    /// </summary>
    /// <param name="item"></param>
    void deleteItem(string item)
    {
        // Sets every matching entry to ITEM_NONE, leaving gaps that addItem refills first.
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
