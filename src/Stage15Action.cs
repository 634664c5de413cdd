/*
 * Runs a second puzzle room with the same handler and inventory pattern. Tap handlers open two
 * lockers, pick up the step and net, and trigger endings, while ItemUseAction handles drops routed
 * by the ActionManager tagged "Manager". Dropping the net on the spider yields a spider item.
 * Placing the spider on the web animates it and lowers a thread, and tapping the thread starts a
 * climb that ends in clear 18. The inventory lives in ItemManager.itemList, a list of strings
 * where "ITEM_NONE" marks a free slot, and addItem, deleteItem and ResetItemList keep the slot
 * images in step with it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;


public class Stage15Action : MonoBehaviour

{

    [SerializeField]
    private GameObject object_door;

    [SerializeField]
    private GameObject obj_step;

    [SerializeField]
    private GameObject obj_locker1;
    
    [SerializeField]
    private GameObject obj_locker2;

    [SerializeField]
    private GameObject obj_boss32;

    [SerializeField]
    private GameObject obj_net;

    [SerializeField]
    private GameObject obj_step2;

    [SerializeField]
    private GameObject obj_player2;

    [SerializeField]
    private GameObject obj_player22;

    [SerializeField]
    private GameObject target_step;

    [SerializeField]
    private GameObject obj_spider2;

    [SerializeField]
    private GameObject target_spider;

    [SerializeField]
    private GameObject obj_anim;

    [SerializeField]
    private GameObject obj_anim_player1;

    [SerializeField]
    private GameObject obj_anim_player2;

    [SerializeField]
    private GameObject obj_web;

    [SerializeField]
    private GameObject obj_spider;

    [SerializeField]
    private GameObject obj_thread;

    [SerializeField]
    private GameObject target_thread;

    [SerializeField]
    private GameObject obj_otu1;

    [SerializeField]
    private GameObject obj_otu2;

    [SerializeField]
    private Sprite image_door_open;

    [SerializeField]
    private Sprite image_locker_open;

    [SerializeField]
    private Sprite image_locker_close;
    bool isKeyDropToDoor = false;
    bool isLocker1Opened = false;
    bool isLocker2Opened = false;
    /// <summary>
    /// Set when the net is picked up, so reopening locker 1 does not show it again.
    /// </summary>
    bool hasNet = false;
    bool isSceneChanged = false;
    bool canTapDoor = false;
    bool isDoorOpened = false;

    /// <summary>
    /// Activated while a popup, animation or ending runs so that the room ignores taps.
    /// </summary>
    [SerializeField]
    private GameObject gameOverlap;

    [SerializeField]
    private ItemManager itemManager;

    [SerializeField]
    private Sprite itemImgStep;

    [SerializeField]
    private Sprite itemImgNet;

    [SerializeField]
    private Sprite itemImgSpider;

    [SerializeField]
    private GameObject clearManager;

    [SerializeField]
    private GameObject gameOverManager;

    [SerializeField]
    private SnapScrollRect snapScroll;

    /// <summary>
    /// Makes sure a StageManager singleton exists for the StageNumber that doClear reads.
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
    /// Unregisters the drop handler added in OnEnable. It does nothing when no "Manager" object
    /// exists.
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
    /// Registers ItemUseAction so that item drops in this room reach it.
    /// </summary>
    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }



    /// <summary>
    /// Swaps obj_otu1 for obj_otu2 and starts game over 2 with input blocked.
    /// </summary>
    public void OnTapOtu()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        obj_otu1.SetActive(false);
        obj_otu2.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1f));
    }

    public void OnTapStep()
    {

        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_step.SetActive(false);
        itemManager.OnTappedItem("item/step");
        // The step enters itemList only after onTapItemGetOk confirms the popup.
        itemManager.getItemPopup("m213_step_pop");
    }

    public void OnTapNet()
    {

        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_net.SetActive(false);
        hasNet = true;

        itemManager.OnTappedItem("item/net");
        itemManager.getItemPopup("m80_net_pop");
    }

    /// <summary>
    /// Id 0 toggles locker 1, which shows the net only if it has not been taken. Id 1 toggles
    /// locker 2, which shows obj_boss32 each time it opens. Any other id only plays the sound.
    /// </summary>
    public void OnTapLocker(int id)
    {
        SoundControl.Instance.playSE("s_locker");

        if (id == 0)
        {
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
        else if (id == 1)
        {
            if (!isLocker2Opened)
            {
                obj_locker2.GetComponent<Image>().sprite = image_locker_open;
                isLocker2Opened = true;
                obj_boss32.SetActive(true);
            }
            else
            {
                obj_locker2.GetComponent<Image>().sprite = image_locker_close;
                isLocker2Opened = false;
                obj_boss32.SetActive(false);
            }
        }
    }




    /// <summary>
    /// While isKeyDropToDoor is false, this only plays a refusal sound. Otherwise it starts clear
    /// 5.
    /// </summary>
    public void onTapLockedDoor()
    {
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
            return;
        }

        StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(5, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
    }

    /// <summary>
    /// Only the item tag and the target name decide the action. Unmatched pairs are ignored.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        if (tag == "item/step" && target == "target_step")
        {
            OnUseStep();
        }
        else if (tag == "item/net" && target == "obj_spider")
        {
            OnUseNet();
        }
        else if (tag == "item/spider" && target == "obj_web")
        {
            OnUseSpider();
        }
    }


    /// <summary>
    /// The thread becomes visible only at the end of doSpider.
    /// </summary>
    public void OnTapThread()
    {
        gameOverlap.SetActive(true);
        StartCoroutine(doAnim7());
    }

    /// <summary>
    /// Moves obj_anim to local y 800 over 3 s and then starts clear 18. At the same time, the loop
    /// alternates the two player frames every 0.5 s for five cycles, which is 5 s, so the frames
    /// keep switching about 2 s after the clear starts.
    /// </summary>
    IEnumerator doAnim7()
    {
        LeanTween.moveLocalY(obj_anim, 800f, 3f).setOnComplete(() =>
        {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(18, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        });

        for (int i = 0; i < 5; i++)
        {
            obj_anim_player1.SetActive(true);
            obj_anim_player2.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            obj_anim_player1.SetActive(false);
            obj_anim_player2.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Takes the spider out of the inventory and blocks input until doSpider finishes.
    /// </summary>
    void OnUseSpider()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        deleteItem("item/spider");

        StartCoroutine(doSpider());
    }

    /// <summary>
    /// Shows the spider and waits 0.3 s. The spider then moves to target_spider over 1 s after a
    /// 0.5 s delay. The thread then drops over 1 s, so input returns about 0.3 + 0.5 + 1 + 1 = 2.8
    /// s after the drop.
    /// </summary>
    IEnumerator doSpider()
    {
        obj_spider2.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        LeanTween.moveLocal(obj_spider2, target_spider.transform.localPosition, 1f).setDelay(0.5f).setOnComplete(() =>
        {
            obj_thread.SetActive(true);
            SoundControl.Instance.playSE("s_star");
            LeanTween.moveLocalY(obj_thread, target_thread.transform.localPosition.y, 1f).setOnComplete(() =>
            {
                gameOverlap.SetActive(false);
            });

        });
    }

    /// <summary>
    /// The net stays in the inventory. The spider is hidden and offered as a new pickup through the
    /// popup.
    /// </summary>
    void OnUseNet()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_spider.SetActive(false);
        itemManager.OnTappedItem("item/spider");
        itemManager.getItemPopup("m81_spider1_pop");
    }

    /// <summary>
    /// Takes the step out of the inventory and blocks input before doStep runs.
    /// </summary>
    void OnUseStep()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        deleteItem("item/step");

        StartCoroutine(doStep());
    }

    /// <summary>
    /// After 1 s, the standing player frame is swapped for the fallen one. The step is rotated to
    /// -110 degrees at once with a zero duration, the web is hidden and game over 4 starts.
    /// </summary>
    IEnumerator doStep()
    {
        obj_step2.SetActive(true);
        obj_player2.SetActive(true);

        yield return new WaitForSeconds(1f);
        SoundControl.Instance.playSE("s_drop");
        obj_player2.SetActive(false);
        obj_player22.SetActive(true);
        LeanTween.rotateZ(obj_step2, -110f, 0f);
        obj_web.SetActive(false);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(4, 1f));
    }

    /// <summary>
    /// Hides the popup, commits the pending item with addItem, resets slot positions and frees
    /// input.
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
    /// Copies itemList onto slots item1 to item5 by index. Empty entries hide a shown slot, and the
    /// step, net and spider entries set the slot's sprite and tag.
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

            // An unrecognised tag leaves the slot unchanged.
            if (imgItem.activeSelf && itemManager.itemList[checkNum] == "ITEM_NONE")
            {
                imgItem.SetActive(false);
            }
            else if (itemManager.itemList[checkNum] == "item/step")
            {
                imgItem.GetComponent<Image>().sprite = itemImgStep;
                imgItem.tag = "item/step";
                imgItem.SetActive(true);
            }
            else if (itemManager.itemList[checkNum] == "item/net")
            {
                imgItem.GetComponent<Image>().sprite = itemImgNet;
                imgItem.tag = "item/net";
                imgItem.SetActive(true);
            }
            else if (itemManager.itemList[checkNum] == "item/spider")
            {
                imgItem.GetComponent<Image>().sprite = itemImgSpider;
                imgItem.tag = "item/spider";
                imgItem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reuses the first "ITEM_NONE" entry, skipping nulls, or appends when no free entry exists.
    /// ResetItemList then refreshes the slots.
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
    /// Marks every matching entry as "ITEM_NONE" so that the other items keep their indexes and
    /// slots.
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
