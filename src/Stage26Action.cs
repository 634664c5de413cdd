/*
 * Drives one escape stage: tap handlers wired to scene objects switch GameObjects on and off, play
 * sound effects, and start coroutines and LeanTween moves, while ItemUseAction receives
 * item-on-object uses from the ActionManager on the object tagged "Manager". A pickup opens
 * itemManager's popup, and onTapItemGetOk then writes the item into itemManager.itemList and
 * redraws the five inventory slots. The path to doClear(16) is tobacco on obj_boss, which sets
 * isBossMoved, then OnTapBox to slide the statue and show the hole, then OnTapHole. The door
 * reaches doClear(1) after two taps. Tapping either boss view or obj_otu, or using the hammer on
 * obj_statue, ends in game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage26Action : MonoBehaviour {
    //バール
    [SerializeField] private GameObject obj_hannmer;
    //叱咤
    [SerializeField] private GameObject obj_tobacco;

    //おじさん
    [SerializeField] private GameObject obj_boss;
    //おじさん（叱咤）
    [SerializeField] private GameObject obj_boss4;
    //生首
    [SerializeField] private GameObject obj_otu;
    //生首（叩かれ）
    [SerializeField] private GameObject obj_otu2;
    //プレイヤー
    [SerializeField] private GameObject obj_player;

    //生首（叩く）
    [SerializeField] private GameObject obj_otu_move;
    //生首（叩く移動先）
    [SerializeField] private GameObject obj_otu_move_target;

    //おじさん（煙）
    [SerializeField] private GameObject obj_boss_tobaco1;
    //おじさん（煙移動先）
    [SerializeField] private GameObject obj_boss_tobaco1_target;
   //おじさん（煙後）
    [SerializeField] private GameObject obj_boss_tobaco2;
    /// <summary>
    /// Boss view shown in place of obj_boss_tobaco2 when OnTapBoss2 starts the game over.
    /// </summary>
    [SerializeField] private GameObject obj_boss_tobaco_tapped;

    //オープン棚(上)
    [SerializeField] private GameObject obj_open_shelf_up;
    //オープン棚(真ん中)
    [SerializeField] private GameObject obj_open_shelf_mid;
    //オープン棚(下)
    [SerializeField] private GameObject obj_open_shelf_down;
    //棚のルート
    [SerializeField] private GameObject obj_shelf_root;

    //箱
    [SerializeField] private GameObject obj_box1;
    //スイッチオン箱
    [SerializeField] private GameObject obj_box12;
    //箱(スイッチオン後)
    [SerializeField] private GameObject obj_box13;
    
    /// <summary>
    /// Shown by doBox in place of obj_boss_tobaco2 while the statue slides, then swapped for
    /// obj_boss_hole in doAfterMoveStatue.
    /// </summary>
    [SerializeField] private GameObject obj_boss_statue;

    /// <summary>
    /// doBox slides obj_statue along local X to obj_statue_target's local X over 0.7 seconds.
    /// </summary>
    [SerializeField] private GameObject obj_statue;
    [SerializeField] private GameObject obj_statue_target;

    /// <summary>
    /// obj_hole appears when the statue starts moving and stays on; obj_boss_hole and
    /// obj_player_hole are each shown for one second, by doAfterMoveStatue and doEscape.
    /// </summary>
    [SerializeField] private GameObject obj_hole;
    [SerializeField] private GameObject obj_boss_hole;
    [SerializeField] private GameObject obj_player_hole;

    // 鉄扉の開きドア
    [SerializeField] private Sprite image_door_open;

    //アイテム移動先のスプライト
    [SerializeField] private Sprite itemImgTobacco;
    [SerializeField] private Sprite itemImgHammer;

    private bool isKeyDropToDoor = false;
    private bool isShelfOpened = false;
    private bool hasHammer = false;
    private bool hasTobacco = false;
    /// <summary>
    /// Set only by the tobacco tween's completion callback; OnTapBox does nothing until it is true.
    /// </summary>
    private bool isBossMoved = false;

    private bool isSceneChanged = false;
    private bool canTapDoor = false;
    /// <summary>
    /// The first onTapDoor tap swaps the door sprite and sets this; the next tap clears the stage.
    /// </summary>
    private bool isDoorOpened = false;

    /// <summary>
    /// gameOverlap is switched on at the start of each tap or item sequence and off again at its
    /// end; sequences that end in game over or clear leave it on.
    /// </summary>
    [SerializeField] private GameObject gameOverlap;
    [SerializeField] ItemManager itemManager;
    [SerializeField] private GameObject clearManager;
    [SerializeField] private GameObject gameOverManager;
    [SerializeField] SnapScrollRect snapScroll;

    /// <summary>
    /// Its Image sprite is replaced with image_door_open on the first onTapDoor tap.
    /// </summary>
    [SerializeField] private GameObject object_door;
    // Use this for initialization
    public void Awake()
    {
        // Creates a StageManager host when the singleton has none; the clear paths read
        // SingletonMonoBehaviour<StageManager>.Instance.StageNumber.
        if(SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }
    /// <summary>
    /// Paired with OnEnable, so ItemUseAction is registered only while this component is enabled;
    /// both skip silently when no object is tagged "Manager".
    /// </summary>
    void OnDisable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if(manager != null)
        {
            manager.GetComponent<ActionManager>().RemoveAction(ItemUseAction);
        }
    }
    void OnEnable()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("Manager");
        if(manager != null)
        {
            manager.GetComponent<ActionManager>().AddAction(ItemUseAction);
        }
    }

    /// <summary>
    /// Swaps obj_boss for obj_boss4, then starts game over with id 1; the 1.0f is passed straight
    /// to GameOverManager.doGameOver.
    /// </summary>
    public void OnTapBoss()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss.SetActive(false);
        obj_boss4.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    public void OnTapBoss2()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_boss_tobaco2.SetActive(false);
        obj_boss_tobaco_tapped.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    /// <summary>
    /// Same pattern as OnTapBoss but for obj_otu, using game-over id 2, the id doHammer also uses.
    /// </summary>
    public void OnTapOtubone()
    {
        gameOverlap.SetActive(true);
        SoundControl.Instance.playSE("s_ex", false);
        obj_otu.SetActive(false);
        obj_otu2.SetActive(true);
        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1.0f));
    }

    /// <summary>
    /// The overlap stays on after this; onTapItemGetOk later adds itemManager.tappedItem to the
    /// list and turns it off.
    /// </summary>
    public void OnTapHammder()
    {
        gameOverlap.SetActive(true);
        obj_hannmer.SetActive(false);
       SoundControl.Instance.playSE("s_get", false);
        hasHammer = true;
        itemManager.OnTappedItem("item/hammer");
        itemManager.getItemPopup("m215_hummer_pop");
    }

    public void OnTapTobacco()
    {
        gameOverlap.SetActive(true);
        obj_tobacco.SetActive(false);
       SoundControl.Instance.playSE("s_get", false);
        hasTobacco = true;
        itemManager.OnTappedItem("item/tobacco");
        itemManager.getItemPopup("m169_tabaco_pop");
    }

    /// <summary>
    /// Toggle: while closed, shows obj_shelf_root with only the view for id 0 (up), 1 (mid) or 2
    /// (down); while open, any tap closes all views whatever the id. An id outside 0–2 shows the
    /// root and leaves the three views as they were.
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
    /// Closes the shelf the same way as the else branch of OnTapShelfs, so the next OnTapShelfs
    /// call opens again.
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

    public void OnUseHammer()
    {
        gameOverlap.SetActive(true);
        StartCoroutine(doHammer());
    }

    /// <summary>
    /// The 0.3-second wait outlasts the 0.2-second slide of obj_otu_move, so the game over starts
    /// only after it reaches obj_otu_move_target; the delayed s_ex lands as the slide ends.
    /// </summary>
    IEnumerator doHammer()
    {
        obj_player.SetActive(true);
       SoundControl.Instance.playSE("s_set",false);
        StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));
        obj_otu_move.SetActive(true);

        LeanTween.moveLocalX(obj_otu_move, obj_otu_move_target.transform.localPosition.x, 0.2f);
        yield return new WaitForSeconds(0.3f);

        StartCoroutine( gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1.0f));
    }

    /// <summary>
    /// The overlap set here is released by the tween callback inside doTobacco, not by this method.
    /// </summary>
    public void OnUseTobacco()
    {
        gameOverlap.SetActive(true);
        deleteItem("item/tobacco");
        StartCoroutine(doTobacco());
    }

    /// <summary>
    /// After a 1-second pause the tween waits 0.3 seconds and moves for 0.5, so the switch to
    /// obj_boss_tobaco2, isBossMoved and the overlap release happen about 1.8 seconds after the
    /// call, inside the completion callback; the coroutine itself ends right after starting the
    /// tween.
    /// </summary>
    IEnumerator doTobacco()
    {
      SoundControl.Instance.playSE("s_set", false);
        obj_boss.SetActive(false);
        obj_boss_tobaco1.SetActive(true);

        yield return new WaitForSeconds(1.0f);
        LeanTween.moveLocalX(obj_boss_tobaco1, obj_boss_tobaco1_target.transform.localPosition.x, 0.5f).setDelay(0.3f).setOnComplete(() => {
            obj_boss_tobaco1.SetActive(false);
            obj_boss_tobaco2.SetActive(true);
            isBossMoved = true;
            gameOverlap.SetActive(false);
        });

        yield return null;
    }

    /// <summary>
    /// Ignored until the tobacco sequence has set isBossMoved.
    /// </summary>
    public void OnTapBox()
    {
        if (!isBossMoved)
            return;
        gameOverlap.SetActive(true);
        StartCoroutine(doBox());
    }

    /// <summary>
    /// Timeline: obj_box12 for 1 second, obj_box13 with a sound for 0.7 seconds, then the
    /// 0.7-second statue slide, whose start callback shows obj_hole and whose completion starts
    /// doAfterMoveStatue; the coroutine ends after starting the tween, so the rest runs from
    /// callbacks.
    /// </summary>
    IEnumerator doBox()
    {
        obj_box1.SetActive(false);
        obj_box12.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        obj_box12.SetActive(false);
        obj_box13.SetActive(true);
       SoundControl.Instance.playSE("s_set", false);
        yield return new WaitForSeconds(0.7f);
        obj_boss_tobaco2.SetActive(false);
        obj_boss_statue.SetActive(true);
        LeanTween.moveLocalX(obj_statue, obj_statue_target.transform.localPosition.x, 0.7f).setOnStart(() => { obj_boss_tobaco2.SetActive(false); obj_hole.SetActive(true);
            SoundControl.Instance.playSE("s_rock", false);
        }).setOnComplete(() => {
        StartCoroutine(doAfterMoveStatue());
        });

    }

    /// <summary>
    /// Shows obj_boss_hole for one second, then puts the box back to obj_box1 and releases the
    /// overlap, about 3.4 seconds (1 + 0.7 + 0.7 + 1) after OnTapBox.
    /// </summary>
    IEnumerator doAfterMoveStatue()
    {
        obj_boss_statue.SetActive(false);
        obj_boss_hole.SetActive(true);
       SoundControl.Instance.playSE("s_set", false);
        yield return new WaitForSeconds(1.0f);
        obj_boss_hole.SetActive(false);
        SoundControl.Instance.playSE("s_set", false);
        obj_box1.SetActive(true);
        obj_box13.SetActive(false);
        gameOverlap.SetActive(false);
    }

    public void OnTapHole()
    {
        gameOverlap.SetActive(true);
        StartCoroutine(doEscape());
    }

    /// <summary>
    /// After one second of obj_player_hole, clears with id 16 and the current StageManager stage
    /// number; the overlap stays on.
    /// </summary>
    IEnumerator doEscape()
    {
        obj_player_hole.SetActive(true);
        SoundControl.Instance.playSE("s_set", false);
        yield return new WaitForSeconds(1.0f);
        obj_player_hole.SetActive(false);
       StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(16, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
    }
    // 鉄扉
    public void onTapDoor()
    {
        // The first tap only changes the sprite; the second stops sound effects and clears with id
        // 1.
        if (!isDoorOpened)
        {
            SoundControl.Instance.playSE("s_door_open", false);
            object_door.GetComponent<Image>().sprite = image_door_open;
            isDoorOpened = true;
        }
        else
        {
            SoundControl.Instance.StopSE();
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        }
        
    }

    /// <summary>
    /// Only tag and target are compared; pairs that match no branch do nothing.
    /// </summary>
    public void ItemUseAction(string self, string target, string tag, string targetTag)
    {
        if (tag == "item/hammer" && target == "obj_statue")
        {
            OnUseHammer();
        }
        else if (tag == "item/tobacco" && target == "obj_boss")
        {
            OnUseTobacco();
        }
        else if (tag == "item/remocon" && target == "obj_tv")
        {
        }
    }

    //アイテム移動アニメーション終了後に呼ぶやつ
    public void onTapItemGetOk()
    {
        // Adds itemManager.tappedItem to the list, which also redraws the slots, then resets item
        // positions and releases the overlap left on by the pickup handler.
        SoundControl.Instance.playSE("s_OK", false);
        //取得したアイテムを非表示
        itemManager.hideItemPop();
        //アイテムを取得していたら
        addItem(itemManager.tappedItem);
        itemManager.ResetAllItemPos();
        gameOverlap.SetActive(false);
    }
    
    /// <summary>
    /// アイテムリストを更新
    /// 引数とかないから、このクラスでしか使えない。
    /// </summary>
    void ResetItemList()
    {
        // Maps list index 0–4 to item1–item5 and redraws each slot: an ITEM_NONE entry hides an
        // active slot, a known tag sets the slot's sprite and GameObject tag and shows it, and any
        // other value leaves the slot as it is.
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
            else if (itemManager.itemList[i] == "item/hammer")
            {
                item.GetComponent<Image>().sprite = itemImgHammer;
                item.tag = "item/hammer";
                item.SetActive(true);
            }
            else if (itemManager.itemList[i] == "item/tobacco")
            {
                item.GetComponent<Image>().sprite = itemImgTobacco;
                item.tag = "item/tobacco";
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
        // Reuses the first ITEM_NONE entry so items keep their slot positions; e.g. [hammer,
        // ITEM_NONE] plus tobacco gives [hammer, tobacco]. With no free entry the item is
        // appended, growing the list.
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
    /// アイテムリストから削除
    /// </summary>
    /// <param name="item"></param>
    void deleteItem(string item)
    {
        // Marks every matching entry ITEM_NONE instead of removing it, so the list length and the
        // other items' indices stay the same.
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
