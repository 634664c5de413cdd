/*
 * Runs one stage in which tap handlers and item drops swap sprites, show or hide objects, and
 * finish in either a game over through GameOverManager or a clear through ClearManager. Ringing
 * the bell plays a timed sequence that sets isAnim15Finished. That flag decides what happens at
 * the locked door and what happens when the rope is used at the open window. Picked-up items are
 * staged in ItemManager's popup, stored into itemManager.itemList by onTapItemGetOk, and drops
 * onto scene objects reach ItemUseAction through the delegate registered in OnEnable. gameOverlap
 * is raised when an action starts and lowered when it completes or its popup is confirmed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage24Action : MonoBehaviour
{
    [SerializeField] private GameObject object_door;
    [SerializeField] private GameObject obj_boss;
    [SerializeField] private GameObject obj_boss7;
    [SerializeField] private GameObject obj_bg;
    [SerializeField] private GameObject obj_window;
    [SerializeField] private GameObject obj_drink;
    [SerializeField] private GameObject obj_scissor;
    [SerializeField] private GameObject obj_rope;
    [SerializeField] private GameObject obj_rope2;
    [SerializeField] private GameObject obj_dog;
    [SerializeField] private GameObject obj_anim14;
    [SerializeField] private GameObject obj_anim14_player;
    [SerializeField] private GameObject obj_anim15;
    [SerializeField] private GameObject obj_chars;
    [SerializeField] private GameObject obj_chars_target2;
    [SerializeField] private GameObject obj_chars_target3;
    [SerializeField] private GameObject obj_bell;
    [SerializeField] private GameObject obj_otu;
    [SerializeField] private GameObject obj_key;
    [SerializeField] private GameObject obj_open_shelf_up;
    [SerializeField] private GameObject obj_open_shelf_mid;
    [SerializeField] private GameObject obj_open_shelf_down;
    [SerializeField] private GameObject obj_shelf_root;
    [SerializeField] private Sprite image_door_open;
    [SerializeField] private Sprite image_boss2;
    [SerializeField] private Sprite image_window1;
    [SerializeField] private Sprite image_window2;
    [SerializeField] private Sprite image_bell2;
    [SerializeField] private Sprite image_bg2;
    [SerializeField] private Sprite itemImgDrink;
    [SerializeField] private Sprite itemImgScissor;
    [SerializeField] private Sprite itemImgKey;
    [SerializeField] private Sprite itemImgRope;
    /// <summary>
    /// The flags below are written by the handlers. isAnim15Finished, isWindowOpened, isShelfOpened
    /// and hasScissor are the ones read to choose between branches.
    /// </summary>
    int CoinUseCount = 0;
    bool isKeyDropToDoor = false;
    bool isShelfOpened = false;
    bool hasScissor = false;
    bool hasDrink = false;
    bool isSceneChanged;
    bool canTapDoor;
    bool isDoorOpened;
    bool isAnim15Finished;
    bool isWindowOpened;

    [SerializeField] GameObject gameOverlap;
    [SerializeField] ItemManager itemManager;
    [SerializeField] GameObject clearManager;
    [SerializeField] GameObject gameOverManager;
    [SerializeField] SnapScrollRect snapScroll;
    [SerializeField] DrinkManager drinkManager;

    // 一旦ここに書いているのは他からアクセスしやすくするため
    public void Awake()
    {
        // Creates a StageManager on a new GameObject when the singleton reports none, since
        // OnUseRope reads its StageNumber when the stage is cleared.
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
        // The drink panel starts hidden; onTapItemGetOk hands control to drinkManager only after
        // the drink has been picked up.
        drinkManager.HidePanel();
    }

    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // In C# a new delegate over the same instance and method is equal to the one added in
            // OnEnable, so this call can name that registration for removal.
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    void OnEnable()
    {
        // EventSystemからだとキャッシュ済みのACtionManager渡されて中身空で動いていたので改めて探す
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // Registers ItemUseAction with the ActionManager on the object tagged Manager so item
            // drops reach this stage; if no such object is found, nothing is registered.
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    public void OnTapBell()
    {
        // Only taps after the sequence has finished are ignored. Taps made while it runs pass this
        // check, because the flag is set only at its end.
        if (isAnim15Finished) return;
        gameOverlap.SetActive(true);
        obj_bell.GetComponent<Image>().sprite = image_bell2;
        SoundControl.Instance.playSE("s_buzzer");
        StartCoroutine(doAnim15());
    }

    /// <summary>
    /// Takes about 3.5 s: after 0.5 s the animator on obj_anim15 starts, 1 s later the boss is
    /// hidden and the background swaps, and 2 s after that the flag is set and gameOverlap is
    /// lowered.
    /// </summary>
    IEnumerator doAnim15()
    {
        yield return new WaitForSeconds(0.5f);
        obj_anim15.GetComponent<Animator>().enabled = true;
        SoundControl.Instance.playSE("s_run");
        yield return new WaitForSeconds(1f);
        SoundControl.Instance.playSE("s_door_open");
        obj_boss.SetActive(false);
        obj_bg.GetComponent<Image>().sprite = image_bg2;
        yield return new WaitForSeconds(2f);
        isAnim15Finished = true;
        gameOverlap.SetActive(false);
    }

    void Update()
    {
        // SetNativeSize resizes the Image to its current sprite. Doing it every frame while
        // obj_anim14 is shown keeps the size matched to whatever sprite is displayed.
        if (obj_anim14.activeSelf)
        {
            obj_anim14_player.GetComponent<Image>().SetNativeSize();
        }
    }

    // カギ
    public void OnTapKey()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_key.SetActive(false);
        // Here the key is only staged in ItemManager; it enters itemList when onTapItemGetOk runs
        // after the popup is confirmed.
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
    }

    public void OnTapDog()
    {
        gameOverlap.SetActive(true);
        StartCoroutine(doAnim14());
    }

    /// <summary>
    /// The dog path always ends in a game over: about 3 s to the bite sound, then 4.5 s more before
    /// doGameOver starts. gameOverlap stays up on this path.
    /// </summary>
    IEnumerator doAnim14()
    {
        obj_dog.SetActive(false);
        obj_anim14.SetActive(true);
        yield return new WaitForSeconds(3f);
        SoundControl.Instance.playSE("s_bite");
        yield return new WaitForSeconds(4.5f);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(4, 1f));
    }

    public void OnTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        obj_boss.GetComponent<Image>().sprite = image_boss2;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
    }

    // 窓
    public void OnTapWindow()
    {
        // Each tap toggles between image_window1 and image_window2. isWindowOpened is what
        // OnUseRope checks before the rope can be used.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_open");
        // 窓開ける
        if (!isWindowOpened)
        {
            obj_window.GetComponent<Image>().sprite = image_window2;
            isWindowOpened = true;
        }
        // 窓閉める
        else
        {
            obj_window.GetComponent<Image>().sprite = image_window1;
            isWindowOpened = false;
        }
        gameOverlap.SetActive(false);
    }

    // 飲み物
    public void OnTapDrink()
    {
        gameOverlap.SetActive(true);
        obj_drink.SetActive(false);
        SoundControl.Instance.playSE("s_get");
        hasDrink = true;
        itemManager.OnTappedItem("item/drink");
        itemManager.getItemPopup("m15_drink_pop");
    }

    public void OnTapOtubone()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1f));
    }

    // 棚
    // 3つとも同じでidで判定している
    public void OnTapShelfs(int id)
    {
        SoundControl.Instance.playSE("s_open");
        // 棚開けてない
        if (!isShelfOpened)
        {
            // From the closed state, a tap opens obj_shelf_root plus the panel for id 0, 1 or 2
            // and hides the other two; any other id opens only the root.
            isShelfOpened = true;
            obj_shelf_root.SetActive(true);
            // 上の棚
            if (id == 0)
            {
                obj_open_shelf_up.SetActive(true);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(false);
            }
            // 真ん中の棚
            else if (id == 1)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(true);
                obj_open_shelf_down.SetActive(false);
            }
            // 一番下の棚
            else if (id == 2)
            {
                obj_open_shelf_up.SetActive(false);
                obj_open_shelf_mid.SetActive(false);
                obj_open_shelf_down.SetActive(true);

                // The scissor reappears on every reopening of the bottom shelf until OnTapScissor
                // sets hasScissor, so it can be taken once.
                obj_scissor.SetActive(!hasScissor);
            }
        }
        // 棚ひらいてたら閉じる
        else
        {
            // While the shelves are open, a tap on any shelf closes everything regardless of id.
            // For example, tapping id 2 and then id 0 leaves all shelves closed.
            isShelfOpened = false;
            obj_open_shelf_up.SetActive(false);
            obj_open_shelf_mid.SetActive(false);
            obj_open_shelf_down.SetActive(false);
            obj_shelf_root.SetActive(false);
        }
    }

    public void OnTapOpenedShelf()
    {
        SoundControl.Instance.playSE("s_open");
        // Runs the same closing steps as the open branch of OnTapShelfs, reached by tapping the
        // opened panel itself.
        isShelfOpened = false;
        obj_open_shelf_up.SetActive(false);
        obj_open_shelf_mid.SetActive(false);
        obj_open_shelf_down.SetActive(false);
        obj_shelf_root.SetActive(false);
    }

    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open");
        object_door.GetComponent<Image>().sprite = image_door_open;
        // deleteItem clears every key entry in itemList. onTapLockedDoor branches on
        // isAnim15Finished, not on isKeyDropToDoor.
        deleteItem("item/key");
        isKeyDropToDoor = true;
    }

    public void onTapLockedDoor()
    {
        // ターゲット来てない
        if (!isAnim15Finished)
        {
            // Before the bell sequence the door only plays a refusal sound, whether or not the key
            // was used.
            SoundControl.Instance.playSE("s_dont_open");
        }
        else
        {
            gameOverlap.SetActive(true);
            // After the sequence, tapping the door stops obj_anim15's animator, shows obj_otu and
            // ends in a game over.
            obj_anim15.GetComponent<Animator>().enabled = false;
            SoundControl.Instance.playSE("s_door_open");
            StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));
            object_door.GetComponent<Image>().sprite = image_door_open;
            obj_otu.SetActive(true);
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1f));
        }
    }

    // 草刈鋏
    public void OnTapScissor()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_scissor.SetActive(false);
        hasScissor = true;
        itemManager.OnTappedItem("item/scissor");
        itemManager.getItemPopup("m155_scissors_pop");
    }

    public void OnUseScissor()
    {
        gameOverlap.SetActive(true);
        // Swaps the uncut rope for obj_rope2, which OnTapRope later picks up as the rope item; the
        // scissor stays in the inventory.
        obj_rope.SetActive(false);
        obj_rope2.SetActive(true);
        SoundControl.Instance.playSE("s_scissors");
        gameOverlap.SetActive(false);
    }

    // 命の綱
    public void OnTapRope()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_rope2.SetActive(false);
        itemManager.OnTappedItem("item/rope");
        itemManager.getItemPopup("m154_rope2_pop");
    }

    public void OnUseRope()
    {
        // 窓開いてない
        if (!isWindowOpened)
        {
            // With the window closed the drop has no effect: the rope stays in the inventory and
            // gameOverlap is not raised.
            return;
        }

        gameOverlap.SetActive(true);
        deleteItem("item/rope");
        SoundControl.Instance.playSE("s_rod");

        if (!isAnim15Finished) // ターゲット来る前：ボスの見た目だけ変わってゲームオーバー
        {
            obj_boss.SetActive(false);
            obj_boss7.SetActive(true);
            StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.1f));
            StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
        }
        else
        {
            // With the window open and the bell sequence finished, using the rope clears the
            // stage, passing StageManager's current StageNumber.
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(14, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        }
    }

    /// <summary>
    /// Dispatches on the dropped item's tag and the target object's name; self and targetTag are
    /// not consulted, and pairs that match nothing have no effect.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // 鍵 = ドア
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        // 草刈鋏 = ロープ
        else if (tag == "item/scissor" && target == "obj_rope")
        {
            OnUseScissor();
        }
        // 命綱 = 窓
        else if (tag == "item/rope" && target == "obj_window")
        {
            OnUseRope();
        }
    }

    // OKボタン押したとき
    public void onTapItemGetOk()
    {
        // itemManager.tappedItem is read twice, first to store it and then to pick the branch. For
        // the drink, gameOverlap stays up and control passes to drinkManager.OnGetDrink; every
        // other item lowers it here.
        SoundControl.Instance.playSE("s_OK");
        itemManager.hideItemPop();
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

    // ResetItemList()：アイテムリストを再設定
    private void ResetItemList()
    {
        // Redraws the inventory from itemList, mapping indices 0 to 4 to item1 to item5. An
        // "ITEM_NONE" entry hides a shown slot, and a known item string sets the slot's sprite and
        // sets its tag to that same string, which is the value ItemUseAction compares. Any other
        // string leaves the slot as it was.
        GameObject target = itemManager.item1;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0) target = itemManager.item1;
            if (i == 1) target = itemManager.item2;
            if (i == 2) target = itemManager.item3;
            if (i == 3) target = itemManager.item4;
            if (i == 4) target = itemManager.item5;

            // 空なら非表示
            if (target.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                target.SetActive(false);
            }
            // 飲み物
            else if (itemManager.itemList[i] == "item/drink")
            {
                target.GetComponent<Image>().sprite = itemImgDrink;
                target.tag = "item/drink";
                target.SetActive(true);
            }
            // ハサミ
            else if (itemManager.itemList[i] == "item/scissor")
            {
                target.GetComponent<Image>().sprite = itemImgScissor;
                target.tag = "item/scissor";
                target.SetActive(true);
            }
            // カギ
            else if (itemManager.itemList[i] == "item/key")
            {
                target.GetComponent<Image>().sprite = itemImgKey;
                target.tag = "item/key";
                target.SetActive(true);
            }
            // ロープ
            else if (itemManager.itemList[i] == "item/rope")
            {
                target.GetComponent<Image>().sprite = itemImgRope;
                target.tag = "item/rope";
                target.SetActive(true);
            }
        }
    }

    private void addItem(string item)
    {
        // Reuses the first "ITEM_NONE" entry and otherwise appends. For example, ["item/key",
        // "ITEM_NONE", "item/drink"] plus "item/rope" becomes ["item/key", "item/rope",
        // "item/drink"]; with no empty entry the list grows by one.
        bool added = false;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            // 空のスロットがあればそこに追加
            if (itemManager.itemList[i] != null &&
                itemManager.itemList[i] == "ITEM_NONE")
            {
                itemManager.itemList[i] = item;
                added = true;
                break;
            }
        }

        // すべてのスロットが何かアイテムの入った状態であれば
        if (!added)
        {
            itemManager.itemList.Add(item);
        }

        ResetItemList();
    }

    // 1つだけ消去
    private void deleteItemOnce(string item)
    {
        // Sets only the first matching entry to "ITEM_NONE", keeping the list length and the
        // positions of the other items.
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            // 該当アイテムにITEM_NONEをセット
            if (item == itemManager.itemList[i])
            {
                itemManager.itemList[i] = "ITEM_NONE";
                break;
            }
        }

        ResetItemList();
    }

    // 複数個アイテムがあったらすべて消去
    private void deleteItem(string item)
    {
        // Clears every match, so ["item/key", "item/rope", "item/key"] becomes ["ITEM_NONE",
        // "item/rope", "ITEM_NONE"]. The list never shrinks, so slot positions stay fixed.
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            // 該当アイテムにITEM_NONEをセット
            if (item == itemManager.itemList[i])
            {
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }

        ResetItemList();
    }
}
