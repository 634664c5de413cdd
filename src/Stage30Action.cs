/*
 * Runs one stage's tap and item-drop puzzles. Tap handlers swap sprites and toggle objects, and
 * pickups pass an item name to itemManager and open a popup. onTapItemGetOk then stores that name
 * in itemManager.itemList through addItem, and ResetItemList redraws the five slots. Item drops
 * arrive through ItemUseAction, which OnEnable registers with the ActionManager on the object
 * tagged "Manager". Holding rocket2 to rocket5 makes the OK handler swap them for rocket1; placing
 * rocket1 on the stage and then dropping the space suit on it plays a timed sequence that clears
 * the stage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage action.
/// Gimmicks
/// </summary>
public class Stage30Action : MonoBehaviour {

    // ギミック
    [SerializeField]
    GameObject object_door;
    [SerializeField]
    GameObject obj_locker1;
    [SerializeField]
    GameObject obj_rocket1;
    [SerializeField]
    GameObject obj_rocket2;
    [SerializeField]
    GameObject obj_rocket3;
    [SerializeField]
    GameObject obj_rocket4;
    [SerializeField]
    GameObject obj_rocket5;
    [SerializeField]
    GameObject obj_window;
    [SerializeField]
    GameObject obj_spacesuit;
    [SerializeField]
    GameObject obj_box1;
    [SerializeField]
    GameObject obj_box2;
    [SerializeField]
    GameObject obj_box3;
    [SerializeField]
    GameObject obj_box1_open;
    [SerializeField]
    GameObject obj_box2_open;
    [SerializeField]
    GameObject obj_box3_open;
    [SerializeField]
    GameObject obj_otubone;
    [SerializeField]
    GameObject obj_box2_boss;
    [SerializeField]
    GameObject obj_box2_boss_target;
    [SerializeField]
    GameObject obj_anim18;

    // 画像
    [SerializeField]
    Sprite image_door_open;
    [SerializeField]
    Sprite image_locker_open;
    [SerializeField]
    Sprite image_locker_close;
    [SerializeField]
    Sprite image_window5;
	[SerializeField]
    Sprite itemImgSpaceSuit;
    [SerializeField]
    Sprite itemImgRocket1;
    [SerializeField]
    Sprite itemImgRocket2;
    [SerializeField]
    Sprite itemImgRocket3;
    [SerializeField]
    Sprite itemImgRocket4;
    [SerializeField]
    Sprite itemImgRocket5;

    // フラグ
    bool isLocker1Opened = false;
    bool isBox1Opened = false;
    bool isBox2Opened = false;
    bool isBox3Opened = false;
    bool isKeyDropToDoor = false;
    /// <summary>
    /// hasRocket2 to hasRocket5 turn true at the pickup tap, before OK is pressed. hasRocket1
    /// records that the four parts were already combined, so the combine in onTapItemGetOk runs
    /// only once.
    /// </summary>
    bool hasRocket1 = false;
    bool hasRocket2 = false;
    bool hasRocket3 = false;
    bool hasRocket4 = false;
    bool hasRocket5 = false;
    bool canTapDoor = false;
    bool isDoorOpened = false;

    // スクリプト
    [SerializeField]
    GameObject gameOverlap; // 操作用オーバーラップ
    [SerializeField]
    ItemManager itemManager; // アイテムマネージャー
    [SerializeField]
    GameObject clearManager; // クリアマネージャー
    [SerializeField]
    GameObject gameOverManager; // ゲームオーバーマネージャー
    [SerializeField]
    SnapScrollRect snapScroll; // スナップスクロールマネージャー

    /// <summary>
    /// awake.
    /// </summary>
    public void Awake()
    {
        // StageManager.csのインスタンスを生成
        if (SingletonMonoBehaviour<StageManager>.Instance == null)
        {
            // A StageManager is created only if none exists, so the StageNumber read by the
            // doClear calls below always finds an instance.
            GameObject obj = new GameObject("StageManager");
            obj.AddComponent<StageManager>();
        }
    }

    void OnDisable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if( manager != null )
		{
			// Removes the handler by passing a new delegate for the same method on this instance,
			// mirroring the one added in OnEnable.
			manager.GetComponent<ActionManager>().RemoveAction( new ActionManager.ItemDropAction(ItemUseAction) );
		}
	}

	void OnEnable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if( manager != null )
		{
			// If no object is tagged Manager, nothing is registered and item drops never reach
			// this stage.
			manager.GetComponent<ActionManager>().AddAction( new ActionManager.ItemDropAction(ItemUseAction) );
		}
	}

	/// <summary>
	/// Tapping the door always ends in game over: the door opens onto obj_otubone, doGameOver(2,
	/// 1.0f) starts right away, and the explosion SE follows 0.2s later. gameOverlap is left
	/// raised.
	/// </summary>
	public void OnTapDoor() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_door_open");

        // ドアを画像

        object_door.GetComponent<Image>().sprite = image_door_open;

        obj_otubone.SetActive(true);

		StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2, 1.0f));
	}

	/// <summary>
	/// Each tap toggles the locker. Opening it shows rocket3 only while hasRocket3 is false, and
	/// closing it always hides rocket3, so a rocket that was taken never comes back.
	/// </summary>
	public void OnTapLocker()
	{
        // SE
        SoundControl.Instance.playSE("s_locker");

        // 一回目の選択では、ロケット3を入手する
        if ( isLocker1Opened == false ) {
			
			// 画像変更
			obj_locker1.GetComponent<Image>().sprite = image_locker_open;

			// フラグを変える
			isLocker1Opened = true;

            // ロケットをアクティブにする
            if ( hasRocket3 == false) {
                obj_rocket3.SetActive(true);
            }



        }
        else {
			// 画像変更
			obj_locker1.GetComponent<Image>().sprite = image_locker_close;

			// フラグを変える
			isLocker1Opened = false;

            // ロケットを非アクティブにする
            obj_rocket3.SetActive(false);
        }
	}

	public void OnTapWindow()
	{
        // Opening the window always leads to doGameOver(15, 1.0f); nothing here resets the sprite
        // or the overlap.
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_open");

        // 窓の画像
        obj_window.GetComponent<Image>().sprite = image_window5;

		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(15, 1.0f));
	}

	// ゲットアイテム
	public void OnTapSpaceSuit() {
        // Pickups only queue the item name and show its popup. The item enters itemList later,
        // when onTapItemGetOk runs.
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_spacesuit.SetActive(false);

        // アイテム取得処理
        itemManager.OnTappedItem("item/spacesuit");
		itemManager.getItemPopup("m196_spacesuit_pop");
	}

    /// <summary>
    /// The rocket pickups share one pattern. The flag set in each is what onTapItemGetOk checks to
    /// decide when all four parts are held.
    /// </summary>
    public void OnTapRocket2() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_rocket2.SetActive(false);

        // フラグ
        hasRocket2 = true;

        // アイテム取得処理
        itemManager.OnTappedItem("item/rocket2");
        itemManager.getItemPopup("m192_rocket2_pop");
    }

    public void OnTapRocket3() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_rocket3.SetActive(false);

        // フラグ
        hasRocket3 = true;

        // アイテム取得処理
        itemManager.OnTappedItem("item/rocket3");
        itemManager.getItemPopup("m193_rocket3_pop");
    }

    public void OnTapRocket4() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_rocket4.SetActive(false);

        // フラグ
        hasRocket4 = true;

        // アイテム取得処理
        itemManager.OnTappedItem("item/rocket4");
        itemManager.getItemPopup("m194_rocket4_pop");
    }

    public void OnTapRocket5() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_rocket5.SetActive(false);

        // フラグ
        hasRocket5 = true;

        // アイテム取得処理
        itemManager.OnTappedItem("item/rocket5");
        itemManager.getItemPopup("m195_rocket5_pop");
    }

    /// <summary>
    /// Works as a toggle like the locker. Opening swaps to the open object and shows rocket4 only
    /// if it has not been taken (SetActive(!hasRocket4)); closing always hides it.
    /// </summary>
    public void OnTapBox1() {
        // SE
        SoundControl.Instance.playSE("s_open");

        if ( isBox1Opened == false ) {
            obj_box1.SetActive(false);
            obj_box1_open.SetActive(true);
            obj_rocket4.SetActive(!hasRocket4);
            isBox1Opened = true;
        }
        else {
            obj_box1.SetActive(true);
            obj_box1_open.SetActive(false);
            obj_rocket4.SetActive(false);
            isBox1Opened = false;
        }
    }

    public void OnTapBox2() {
        // Box2 is a trap with no closed state to return to: the overlap is raised, the open box
        // and the boss object appear, and the game over follows the tween below.
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_open");
        StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));

        // 絵の遷移
        obj_box2.SetActive(false);
        obj_box2_open.SetActive(true);
        obj_box2_boss.SetActive(true);


		// Moves obj_box2_boss on local Y to obj_box2_boss_target's local Y over 0.1s, after a 0.1s
		// delay. doGameOver(1, 1.0f) starts only when the tween completes, about 0.2s after the
		// tap.
		LeanTween.moveLocalY(obj_box2_boss, obj_box2_boss_target.transform.localPosition.y,   0.1f).setDelay(0.1f).setOnComplete(() => {
			StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));  
		});
    }

    public void OnTapBox3() {
        // SE
        SoundControl.Instance.playSE("s_open");

        // Same toggle as box1, guarding rocket5 with hasRocket5.
        if ( isBox3Opened == false ) {
            obj_box3.SetActive(false);
            obj_box3_open.SetActive(true);
            obj_rocket5.SetActive(!hasRocket5);
            isBox3Opened = true;
        }
        else {
            obj_box3.SetActive(true);
            obj_box3_open.SetActive(false);
            obj_rocket5.SetActive(false);
            isBox3Opened = false;
        }
    }

    /* アイテム使用 */

    // 鍵を使用
    public void OnKeyUse() {
        // SE
        SoundControl.Instance.playSE("s_door_open");

        object_door.GetComponent<Image>().sprite = image_door_open;

        // アイテム削除
        deleteItem("item/key");

        // Set after the key is removed. onTapLockedDoor reads this flag to choose between the
        // locked sound and clearing.
        isKeyDropToDoor = true;
    }

    // 鍵で開かないドアをタップした時
    public void onTapLockedDoor() {
        // Before the key is dropped on Image_door, a tap only plays s_dont_open. After that, every
        // tap starts doClear(1, StageNumber).
        if( !isKeyDropToDoor ) {
            SoundControl.Instance.playSE("s_dont_open");
        } else {
            StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
        }
    }

    // ロケットを使用
    public void OnUseRocket() {
        // The overlap goes up and comes down again within this single call, with nothing awaited
        // in between. The rocket moves from the inventory to obj_rocket1 in the scene, which is
        // where the space suit is dropped next.
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_set");

        // アイテム削除
        deleteItem("item/rocket1");

        // ケースにロケット
        obj_rocket1.SetActive(true);

        gameOverlap.SetActive(false);
    }

    // 宇宙服を使用
    public void OnUseSpaceSuite() {
        // The overlap stays raised from here on, because the sequence started below ends in a
        // clear.
        gameOverlap.SetActive(true);

        // アイテム削除
        deleteItem("item/spacesuit");

        // アニメ
        StartCoroutine(doAnim18());
    }

    // ロケットで宇宙船
    IEnumerator doAnim18() {
        // アニメーション開始
        obj_rocket1.SetActive(false);
        obj_anim18.SetActive(true);

        // With waits of 3.0s, 4.2s and 3.3s, s_count plays 3.0s in, s_rocket 7.2s in, and
        // doClear(17, StageNumber) starts 10.5s after the space suit is used.
        yield return new WaitForSeconds(3.0f);

        // SE
        SoundControl.Instance.playSE("s_count");

        yield return new WaitForSeconds(4.2f);

        // SE
        SoundControl.Instance.playSE("s_rocket");

        yield return new WaitForSeconds(3.3f);

        StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(17, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
    }

	// アイテム使用
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		// Dispatches on the dropped item's tag together with the target's name: key on Image_door,
		// rocket1 on obj_stage, spacesuit on obj_rocket1. Any other pairing does nothing.
		if(tag == "item/key" && target == "Image_door")
		{
			OnKeyUse();
		}
        else if(tag == "item/rocket1" && target == "obj_stage")
        {
            OnUseRocket();
        }
        else if(tag == "item/spacesuit" && target == "obj_rocket1")
        {
            OnUseSpaceSuite();
        }

    }

    // アイテム取得OK
    public void onTapItemGetOk() {
        // SE
        SoundControl.Instance.playSE("s_OK");

        //アイテムポップアップを非アクティブ
        itemManager.hideItemPop();

        //アイテム配列へ追加
        addItem(itemManager.tappedItem);

        //アイテムの表示位置を整え直す
        itemManager.ResetAllItemPos();

        // ロケットを入手したらアイテム削除
        if ( hasRocket2 && hasRocket3 && hasRocket4 && hasRocket5 && !hasRocket1) {
            // Runs once, when rocket2 to rocket5 are all flagged and rocket1 is not. Example: the
            // OK for the last part first stores that part through addItem. This branch then turns
            // all four parts into ITEM_NONE and opens the rocket1 popup. That popup's OK re-enters
            // this method and, because hasRocket1 is now true, takes the else branch.
            gameOverlap.SetActive(true);
            hasRocket1 = true;

            // SE
            SoundControl.Instance.playSE("s_get");

            deleteItem("item/rocket2");
            deleteItem("item/rocket3");
            deleteItem("item/rocket4");
            deleteItem("item/rocket5");

            // アイテム入手
            itemManager.OnTappedItem("item/rocket1");
            itemManager.getItemPopup("m191_rocket1_pop");
        }
        else {
            // Lowered only when no combined rocket popup was opened; that popup's OK lowers it.
            gameOverlap.SetActive(false);
        }

    }

    /// <summary>
    /// //アイテム配列に追加したアイテムを反映させる
    /// </summary>
    void ResetItemList()
    {
        // Maps list indexes 0 to 4 onto slots item1 to item5 and redraws each slot. An ITEM_NONE
        // entry hides a slot that is active. A known item name sets the slot's sprite, sets its
        // tag to that name and shows it. Any other name leaves the slot as it was.
        GameObject slot = itemManager.item1;

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (i == 0)
            {
                slot = itemManager.item1;
            }
            if (i == 1)
            {
                slot = itemManager.item2;
            }
            if (i == 2)
            {
                slot = itemManager.item3;
            }
            if (i == 3)
            {
                slot = itemManager.item4;
            }
            if (i == 4)
            {
                slot = itemManager.item5;
            }

            //slotに変更された全スロットのItem情報が格納し終わるまで繰り返し
            //スロットの表示が残っているのにItemListがItemNONEだったら非表示にする
            if (slot.activeSelf && itemManager.itemList[i] == "ITEM_NONE")
            {
                slot.SetActive(false);
            }
			else if (itemManager.itemList[i] == "item/spacesuit")
			{
				slot.GetComponent<Image>().sprite = itemImgSpaceSuit;
				slot.tag = "item/spacesuit";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/rocket1")
			{
				slot.GetComponent<Image>().sprite = itemImgRocket1;
				slot.tag = "item/rocket1";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/rocket2")
			{
				slot.GetComponent<Image>().sprite = itemImgRocket2;
				slot.tag = "item/rocket2";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/rocket3")
			{
				slot.GetComponent<Image>().sprite = itemImgRocket3;
				slot.tag = "item/rocket3";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/rocket4")
			{
				slot.GetComponent<Image>().sprite = itemImgRocket4;
				slot.tag = "item/rocket4";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/rocket5")
			{
				slot.GetComponent<Image>().sprite = itemImgRocket5;
				slot.tag = "item/rocket5";
				slot.SetActive(true);
			}
		} // for 
        
    }

    /// <summary>
    /// アイテムを持っていないアイテム配列を見つけて、そいつにアイテムを追加するよ☆
    /// </summary>
    /// <param name="item"></param>
    void addItem(string item)
    {
        // Reuses the first ITEM_NONE entry so items keep their positions. For example,
        // [item/rocket2, ITEM_NONE] gets item/rocket3 at index 1. Only when no entry is free is
        // the item appended, which grows the list by one.
        bool added = false;//すでに代入が完了したらfor文をぬけるようにするbool型

        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            if (itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")
            {
                itemManager.itemList[i] = item;
                added = true;
                break;
            }
        }

        //OKボタンの入ってないスロットにそれぞれアイテムを割り当て終わったら
        // + OKボタンの入っているスロットを作成
        if (!added)
        {
            itemManager.itemList.Add(item);
        }

        //アイテムリストの表示をリセット（ボタンの表示整え）
        ResetItemList();
    }

    //OK→使うなどを選択して問題が起こらなかった時に呼び出す。
    private void deleteItem(string item)
    {
        //ItemList配列の長さだけ・・・
        for (int i = 0; i < itemManager.itemList.Count; i++)
        {
            //アイテム配列のi番目と、削除対象アイテムが同じなら・・・
            if (item == itemManager.itemList[i])
            {
                //i番目の値をITEM_NONEと上書きして、持ってないアイテムだと指定し直す
                itemManager.itemList[i] = "ITEM_NONE";
            }
        }
        //アイテム欄を整頓してる
        ResetItemList();
    }
}
