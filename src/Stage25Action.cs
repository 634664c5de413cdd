/*
 * Chains item uses into one path to a clear. The snowman item dropped on obj_fire reveals a
 * bucket, and bucket1 dropped on obj_watersupply yields bucket2. Pouring bucket2 on obj_fire sets
 * isFireBunished and shows obj_santa3, which Update later swaps for the key after the view
 * scrolls. Using that key on the door lets onTapLockedDoor start doClear, while tapping the
 * fountain, the boss or the still-burning fire ends in GameOverManager. Items move through
 * ItemManager's popup into itemManager.itemList via onTapItemGetOk, and drops reach ItemUseAction
 * through the delegate registered in OnEnable; gameOverlap is raised when an action starts and
 * lowered when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage25Action : MonoBehaviour
{
    [SerializeField] private GameObject object_door;
    [SerializeField] private GameObject obj_boss;
    [SerializeField] private GameObject obj_water;
    [SerializeField] private GameObject obj_boss10;
    [SerializeField] private GameObject obj_boss10_target;
    [SerializeField] private GameObject obj_snowman;
    [SerializeField] private GameObject obj_snowman2;
    [SerializeField] private GameObject obj_snowman3;
    [SerializeField] private GameObject obj_snowman4;
    [SerializeField] private GameObject obj_bucket;
    [SerializeField] private GameObject obj_bucket2;
    [SerializeField] private GameObject obj_fire;
    [SerializeField] private GameObject obj_santa1;
    [SerializeField] private GameObject obj_santa2;
    [SerializeField] private GameObject obj_santa3;
    [SerializeField] private GameObject obj_player;
    [SerializeField] private GameObject obj_key;
    [SerializeField] private Sprite image_door_open;
    [SerializeField] private Sprite image_boss2;
    [SerializeField] private Sprite image_water1;
    [SerializeField] private Sprite image_water2;
    [SerializeField] private Sprite image_water3;
    [SerializeField] private Sprite image_water4;
    [SerializeField] private Sprite image_snowman2;
    [SerializeField] private Sprite image_snowman3;
    [SerializeField] private Sprite image_fire2;
    [SerializeField] private Sprite itemImgSnowman;
    [SerializeField] private Sprite itemImgBucket1;
    [SerializeField] private Sprite itemImgBucket2;
    [SerializeField] private Sprite itemImgKey;
    bool isKeyDropToDoor = false;
    bool isFireBunished;
    bool isSceneChanged;
    bool canTapDoor;
    bool isDoorOpened;
    bool hasKey;

    [SerializeField] GameObject gameOverlap;
    [SerializeField] ItemManager itemManager;
    [SerializeField] GameObject clearManager;
    [SerializeField] GameObject gameOverManager;
    [SerializeField] SnapScrollRect snapScroll;

    // 一旦ここに書いているのは他からアクセスしやすくするため
    public void Awake()
    {
        // Creates a StageManager when the singleton reports none, since onTapLockedDoor reads its
        // StageNumber on clear.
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
            // The new delegate equals the one added in OnEnable because it wraps the same instance
            // and method.
            manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    void OnEnable()
    {
        // EventSystemからだとキャッシュ済みのACtionManager渡されて中身空で動いていたので改めて探す
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if (manager != null)
        {
            // If no object tagged Manager exists, drops never reach ItemUseAction.
            manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
        }
    }

    void Update()
    {
        // Polling stops once the key is taken; until then OnCheckSanta runs every frame.
        if (hasKey) return;

        OnCheckSanta();
    }

    /// <summary>
    /// Works across two frames. Once the fire is out, the first frame with snapScroll.hIndex other
    /// than 2 sets isSceneChanged, and from the next frame doSanta3 runs. Example: the fire goes
    /// out while hIndex is 2 and the player scrolls to 1; frame N marks the change, and frame N+1
    /// hides obj_santa3 and shows the key.
    /// </summary>
    public void OnCheckSanta()
    {
        // 火を消した後にシーン移動した
        if (isFireBunished && isSceneChanged)
        {
            doSanta3();
        }
        // シーン移動した
        else if (isFireBunished && snapScroll.hIndex != 2)
        {
            isSceneChanged = true;
        }
    }

    public void doSanta3()
    {
        obj_santa3.SetActive(false);
        obj_key.SetActive(true);
    }

    // 噴水
    public void OnTapWater()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_WaterSupply");
        StartCoroutine(doWater());
    }

    /// <summary>
    /// The fountain tap is a failure path: two sprite steps 0.5 s apart, then obj_boss10 slides to
    /// obj_boss10_target's local x over 0.5 s. doGameOver starts from the tween's completion
    /// callback.
    /// </summary>
    IEnumerator doWater()
    {
        obj_water.GetComponent<Image>().sprite = image_water2;
        yield return new WaitForSeconds(0.5f);
        obj_water.GetComponent<Image>().sprite = image_water3;
        yield return new WaitForSeconds(0.5f);
        obj_boss10.SetActive(true);
        LeanTween.moveLocalX(obj_boss10, obj_boss10_target.transform.localPosition.x, 0.5f)
            .setOnComplete(() =>
            {
                StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
            });
    }

    // 雪だるま
    public void OnTapSnowMan()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_snowman.SetActive(false);
        itemManager.OnTappedItem("item/snowman");
        itemManager.getItemPopup("m161_snowman1_pop");
    }
    // 雪だるま固めた
    public void OnUseSnowMan()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_set");
        StartCoroutine(doSnowman());
    }

    IEnumerator doSnowman()
    {
        // The snowman item is removed before the frames play. obj_snowman2 to obj_snowman4 show in
        // turn 0.5 s apart, and the bucket appears with the last frame, about 1 s in.
        deleteItem("item/snowman");
        obj_snowman2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj_snowman2.SetActive(false);
        obj_snowman3.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj_snowman3.SetActive(false);
        obj_snowman4.SetActive(true);
        obj_bucket.SetActive(true);
        gameOverlap.SetActive(false);
    }

    // バケツ
    public void OnTapBucket()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_bucket.SetActive(false);
        itemManager.OnTappedItem("item/bucket1");
        itemManager.getItemPopup("m164_bucket1_pop");
    }
    // バケツ使ったあと
    public void OnUseBucket1()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_WaterSupply");
        StartCoroutine(doBucket1());
    }

    IEnumerator doBucket1()
    {
        // Removes bucket1, offers bucket2 through the popup after 0.5 s and restores the fountain
        // sprite. gameOverlap is not lowered here; it stays up until onTapItemGetOk confirms the
        // popup.
        deleteItem("item/bucket1");
        obj_water.GetComponent<Image>().sprite = image_water4;
        yield return new WaitForSeconds(0.5f);
        SoundControl.Instance.playSE("s_get");
        itemManager.OnTappedItem("item/bucket2");
        itemManager.getItemPopup("m165_bucket2_pop");
        obj_water.GetComponent<Image>().sprite = image_water1;
    }

    // 水入りバケツ
    public void OnUseWaterBucket()
    {
        gameOverlap.SetActive(true);
        StartCoroutine(doBucket2());
    }

    IEnumerator doBucket2()
    {
        // Tips obj_bucket2 to 90 degrees over 0.5 s, then marks the fire out after 1 s.
        // isFireBunished is set only at the end, about 3 s in, so OnCheckSanta and OnTapFire see
        // the change only after the santa drop.
        obj_bucket2.SetActive(true);
        LeanTween.rotateLocal(obj_bucket2, new Vector3(0f, 0f, 90f), 0.5f);
        yield return new WaitForSeconds(1f);
        obj_bucket2.SetActive(false);
        obj_fire.GetComponent<Image>().sprite = image_fire2;
        SoundControl.Instance.playSE("s_fire");
        deleteItem("item/bucket2");
        yield return new WaitForSeconds(1f);
        obj_santa1.SetActive(true);
        LeanTween.moveLocalY(obj_santa1, obj_santa2.transform.localPosition.y, 0.1f);
        SoundControl.Instance.playSE("s_drop");
        yield return new WaitForSeconds(1f);
        obj_santa1.SetActive(false);
        obj_santa3.SetActive(true);
        isFireBunished = true;
        gameOverlap.SetActive(false);
    }

    // 火
    public void OnTapFire()
    {
        // Once the fire is out, taps on it are ignored; before that, a tap shows obj_player and
        // ends the stage.
        if (isFireBunished)
        {
            return;
        }
        gameOverlap.SetActive(true);
        obj_player.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(14, 1f));
    }

    // カギ
    public void OnTapKey()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_get");
        obj_key.SetActive(false);
        itemManager.OnTappedItem("item/key");
        itemManager.getItemPopup("m05_key_pop");
        // Setting hasKey stops Update. Otherwise doSanta3 would keep re-showing obj_key every
        // frame after it was taken.
        hasKey = true;
    }

    public void OnTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex");
        obj_boss.GetComponent<Image>().sprite = image_boss2;
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
    }

    public void OnKeyUse()
    {
        SoundControl.Instance.playSE("s_door_open");
        object_door.GetComponent<Image>().sprite = image_door_open;
        deleteItem("item/key");
        // isKeyDropToDoor is the flag onTapLockedDoor needs before it clears the stage.
        isKeyDropToDoor = true;
    }

    public void onTapLockedDoor()
    {
        // カギまだ使ってない
        if (!isKeyDropToDoor)
        {
            SoundControl.Instance.playSE("s_dont_open");
        }
        else
        {
            // The clear passes StageManager's current StageNumber.
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(15, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        }
    }

    /// <summary>
    /// The snowman and the water bucket both target obj_fire, and their tags select which step
    /// runs. Pairs that match nothing are ignored.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        // カギ = ドア
        if (tag == "item/key" && target == "Image_door")
        {
            OnKeyUse();
        }
        // 雪だるま = 火
        else if (tag == "item/snowman" && target == "obj_fire")
        {
            OnUseSnowMan();
        }
        // バケツ = 噴水
        else if (tag == "item/bucket1" && target == "obj_watersupply")
        {
            OnUseBucket1();
        }
        // 水入りバケツ = 火
        else if (tag == "item/bucket2" && target == "obj_fire")
        {
            OnUseWaterBucket();
        }
    }

    /// <summary>
    /// Stores itemManager.tappedItem and lowers gameOverlap for every item, including the bucket2
    /// handed out by doBucket1.
    /// </summary>
    public void onTapItemGetOk()
    {
        SoundControl.Instance.playSE("s_OK");
        itemManager.hideItemPop();
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }

    // ResetItemList()：アイテムリストを再設定
    private void ResetItemList()
    {
        // Uses the same slot mapping for indices 0 to 4. The four item strings of this stage each
        // set a sprite and set the slot's tag to that string, and "ITEM_NONE" hides a shown slot.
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
            // 雪だるま
            else if (itemManager.itemList[i] == "item/snowman")
            {
                target.GetComponent<Image>().sprite = itemImgSnowman;
                target.tag = "item/snowman";
                target.SetActive(true);
            }
            // バケツ
            else if (itemManager.itemList[i] == "item/bucket1")
            {
                target.GetComponent<Image>().sprite = itemImgBucket1;
                target.tag = "item/bucket1";
                target.SetActive(true);
            }
            // バケツ に水入り
            else if (itemManager.itemList[i] == "item/bucket2")
            {
                target.GetComponent<Image>().sprite = itemImgBucket2;
                target.tag = "item/bucket2";
                target.SetActive(true);
            }
            // カギ
            else if (itemManager.itemList[i] == "item/key")
            {
                target.GetComponent<Image>().sprite = itemImgKey;
                target.tag = "item/key";
                target.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the first "ITEM_NONE" entry or appends. For example, bucket2 from doBucket1 lands in
    /// the first empty entry, which may be the one just cleared for bucket1 or an earlier one.
    /// </summary>
    private void addItem(string item)
    {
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
        // Clears only the first match, leaving later duplicates in place.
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
        // Clears every match to "ITEM_NONE" without shrinking the list, then redraws the slots.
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
