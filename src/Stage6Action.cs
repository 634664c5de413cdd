/*
 * Runs a scene's item puzzle in which papers and a key are picked up, dropped on scene targets,
 * and finally used to open a door and clear the stage. Tap handlers pick up an item and open a
 * popup, and onTapItemGetOk then writes the item into itemManager.itemList and redraws the five
 * slot objects through addItem and ResetItemList. ItemDropAction callbacks from the ActionManager
 * land in ItemUseAction, which sends each drop by item tag and target name to a shredder
 * game-over, the obj_yagi eating sequence or the door. gameOverlap is switched on when a sequence
 * starts and off when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Stage6Action : MonoBehaviour
{
    [SerializeField]
    GameObject object_door;
    [SerializeField]
    GameObject obj_boss;
    [SerializeField]
    GameObject obj_paper2;
    [SerializeField]
    GameObject obj_paper3;
    [SerializeField]
    GameObject obj_hira;
    [SerializeField]
    GameObject obj_boss10;
    [SerializeField]
    GameObject obj_tsubone3;
    [SerializeField]
    GameObject obj_boss_dummy;
    [SerializeField]
    GameObject obj_tsubone_dummy;
    [SerializeField]
    GameObject obj_player;
    [SerializeField]
    GameObject obj_paper_eat;
    [SerializeField]
    GameObject obj_goat;
    [SerializeField]
    GameObject obj_hun;
    [SerializeField]
    GameObject obj_hun2;
    [SerializeField]
    GameObject obj_key;
    [SerializeField]
    Sprite img_boss2;
    [SerializeField]
    Sprite img_hira3;
    [SerializeField]
    Sprite image_door_open;
    [SerializeField]
    Sprite img_paper2;
    [SerializeField]
    Sprite img_paper3;
    [SerializeField]
    Sprite itemImgKey;
    /// <summary>
    /// Set only by OnKeyUse, when the key is dropped on Image_door; onTapDoor reads it to choose
    /// between the locked sound and clearing the stage.
    /// </summary>
    bool isKeyDropToDoor = false;
    bool isUsePaper1 = false;
    bool isUsePaper2 = false;

    // Next stage
    bool canTapDoor = false;
    // Door
    bool isDoorOpened = false;
    /// <summary>
    /// Counts finished eating animations. At 0 startAnim02 attaches its onFinished handlers, at 1
    /// finishAnim2 shows obj_hun, and at 2 or more it shows obj_hun2 and obj_key.
    /// </summary>
    int goatEatCount = 0;
    bool hasKey = false;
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
    /// Creates a StageManager object when the singleton has no instance, because onTapDoor later
    /// reads StageNumber through that singleton.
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
    /// Unregisters ItemUseAction from the ActionManager on the object tagged Manager, matching
    /// OnEnable; nothing happens when no such object exists.
    /// </summary>
    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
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
            // Drops are routed to ItemUseAction only while this component is enabled.
            manager.GetComponent<ActionManager>().AddAction(
            new ActionManager.ItemDropAction(ItemUseAction));
        }
    }
    public void OnTapBoss()
    {
        // The game-over coroutine is started on this MonoBehaviour, so disabling this object stops
        // it.
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.GetComponent<Image>().sprite = img_boss2;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }
    /// <summary>
    /// The obj_paper2 pickup yields the tag "item/paper1". The item joins the inventory only when
    /// onTapItemGetOk runs after the popup.
    /// </summary>
    public void OnTapPaper2()
    {
        gameOverlap.SetActive(true);
        obj_paper2.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        itemManager.OnTappedItem("item/paper1");
        itemManager.getItemPopup("m10_paper2_pop");
    }
    /// <summary>
    /// The obj_paper3 pickup yields "item/paper2", following the same offset as OnTapPaper2.
    /// </summary>
    public void OnTapPaper3()
    {
        gameOverlap.SetActive(true);
        obj_paper3.SetActive(false);
        SoundControl.Instance.playSE("s_get", false);
        itemManager.OnTappedItem("item/paper2");
        itemManager.getItemPopup("m10_paper3_pop");
    }
    /// <summary>
    /// Empties the "item/paper1" slot before the game-over sequence, so the slot is hidden while
    /// the animation plays.
    /// </summary>
    public void OnShredderPaper2()
    {
        gameOverlap.SetActive(true);
        deleteItem("item/paper1");
        SoundControl.Instance.playSE("s_shredder", false);
        obj_hira.SetActive(true);
        StartCoroutine(doGameOver5());
    }
    /// <summary>
    /// Waits 1 s, then shows obj_boss10 and obj_tsubone3 by setting their CanvasGroup alpha, swaps
    /// the obj_hira sprite and slides both objects to the local x of their dummy markers over 0.5
    /// s.
    /// </summary>
    IEnumerator doGameOver5()
    {
        yield return new WaitForSeconds(1f);
        obj_boss10.GetComponent<CanvasGroup>().alpha = 1.0f;
        obj_tsubone3.GetComponent<CanvasGroup>().alpha = 1.0f;
        obj_hira.GetComponent<Image>().sprite = img_hira3;
        LeanTween.moveLocalX(obj_boss10, obj_boss_dummy.transform.localPosition.x, 0.5f);
        // Only the obj_tsubone3 tween starts the game over. Both tweens last 0.5 s, so obj_boss10
        // finishes moving at the same time.
        LeanTween.moveLocalX(obj_tsubone3, obj_tsubone_dummy.transform.localPosition.x, 0.5f).setOnComplete(
            () =>
            {
                StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(5, 0.1f));
                return;
            }
        );
    }
    public void OnShredderPaper3()
    {
        gameOverlap.SetActive(true);
        deleteItem("item/paper2");
        SoundControl.Instance.playSE("s_shredder", false);
        obj_hira.SetActive(true);
        StartCoroutine(doGameOver5());
    }
    /// <summary>
    /// The tag is "item/paper1" or "item/paper2". Whichever paper was dropped is removed before the
    /// animation starts.
    /// </summary>
    public void OnGoat(string tag)
    {
        gameOverlap.SetActive(true);
        // Delete item
        deleteItem(tag);
        StartCoroutine(startAnim02());
    }
    /// <summary>
    /// Plays the obj_player animation, then after 1 s plays the paper and obj_goat animations
    /// together. Hiding the paper and calling finishAnim2 are left to onFinished handlers rather
    /// than to this coroutine.
    /// </summary>
    IEnumerator startAnim02()
    {
        obj_player.SetActive(true);
        StartCoroutine(obj_player.GetComponent<SpriteAnimation>().StartAnimation());
        yield return new WaitForSeconds(1f);
        SoundControl.Instance.playSE("s_a02", false);

        obj_paper_eat.GetComponent<CanvasGroup>().alpha = 1f;
        StartCoroutine(obj_paper_eat.GetComponent<SpriteAnimation>().StartAnimation());
        // The handlers are subscribed only while goatEatCount is 0, so a second drop adds no
        // duplicate that would run finishAnim2 twice. Example: on the first drop the count is 0,
        // so the handlers are attached and the count reaches 1; on the second drop the count is 1,
        // so nothing is attached and the handler from the first drop takes the count to 2.
        if (goatEatCount == 0)
        {
            obj_paper_eat.GetComponent<SpriteAnimation>().onFinished += () =>
            {
                obj_paper_eat.GetComponent<CanvasGroup>().alpha = 0f;
            };
        }

        StartCoroutine(obj_goat.GetComponent<SpriteAnimation>().StartAnimation());
        if (goatEatCount == 0)
        {
            obj_goat.GetComponent<SpriteAnimation>().onFinished += () =>
            {
                StartCoroutine(finishAnim2());
            };
        }
        yield return null;
    }
    /// <summary>
    /// The counter is raised before the 0.2 s wait, so the branch below sees this run's total: 1
    /// shows obj_hun, and 2 or more shows obj_hun2 and makes obj_key tappable.
    /// </summary>
    IEnumerator finishAnim2()
    {
        goatEatCount++;
        yield return new WaitForSeconds(0.2f);
        obj_player.SetActive(false);

        if (goatEatCount == 1)
        {
            obj_hun.SetActive(true);
        }
        else if (goatEatCount > 1)
        {
            obj_hun2.SetActive(true);
            obj_key.SetActive(true);
        }
        // Releases gameOverlap, which OnGoat set, once the sequence is done.
        gameOverlap.SetActive(false);
    }
    /// <summary>
    /// Runs when the key is dropped on Image_door. It opens the door sprite and removes the key,
    /// but the stage clears only on a later tap of the door.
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
        // Without the dropped key, a tap only plays the locked sound and changes no state.
        if (isKeyDropToDoor == false)
        {
            SoundControl.Instance.playSE("s_dont_open", false);
        }
        else
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(
                3,
                SingletonMonoBehaviour<StageManager>.Instance.StageNumber
            ));
        }
    }
    /// <summary>
    /// Like the paper pickups, this only shows the popup. The key enters the list in
    /// onTapItemGetOk.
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

    // 鍵をドロップしたときの処理
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // Shredder targets are checked before the generic paper branch, so a paper dropped on
        // obj_shredder never reaches OnGoat. Any other pairing of item and target is ignored.
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        else if (tag == "item/paper1" && target == "obj_shredder")
        {
            OnShredderPaper2();
        }
        else if (tag == "item/paper2" && target == "obj_shredder")
        {
            OnShredderPaper3();
        }
        else if (tag == "item/paper1" || tag == "item/paper2")
        {
            // Either paper feeds obj_yagi, and the second feed reveals the key.
            if (target == "obj_yagi")
            {
                OnGoat(tag);
            }
        }
    }

    // アイテム表示ポップアップでOKを押した時
    public void onTapItemGetOk()
    {
        // Adds tappedItem, which the pickup handlers filled through OnTappedItem before opening
        // the popup, then redraws and repositions the slots and lifts gameOverlap.
        SoundControl.Instance.playSE("s_OK", false);
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }


    /// <summary>
    /// Maps list index 0 to 4 onto item1 to item5 and syncs each slot's sprite, tag and visibility
    /// to its list entry. Strings not handled below leave the slot as it is.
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
            // An "ITEM_NONE" entry hides its slot only when the slot is active; an inactive empty
            // slot matches no later branch and stays hidden.
            if (targetItem.activeSelf == true && itemManager.itemList[i] == "ITEM_NONE")
            {
                targetItem.SetActive(false);
            }
            else if (itemManager.itemList[i] == "item/paper1")
            {
                targetItem.GetComponent<Image>().sprite = img_paper2;
                targetItem.tag = "item/paper1";
                targetItem.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/paper2")
            {
                targetItem.GetComponent<Image>().sprite = img_paper3;
                targetItem.tag = "item/paper2";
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
        // Reuses the first "ITEM_NONE" entry before appending. Example: ["item/paper1",
        // "ITEM_NONE"] plus "item/key" becomes ["item/paper1", "item/key"]; with no empty entry,
        // the key is appended at index 2.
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
        // Every matching entry becomes "ITEM_NONE" instead of being removed, so the list keeps its
        // length and other items keep their slot indexes.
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
