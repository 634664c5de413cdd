/*
 * Runs a stage whose lockers hide an umbrella and a club and whose boss reacts to dropped items.
 * Taps toggle lockers and pick up items; onTapItemGetOk then stores each item through addItem, and
 * ResetItemList redraws the slots. ItemUseAction is registered in OnEnable with the ActionManager
 * on the Manager-tagged object and dispatches drops. The umbrella on the boss, or the club on
 * obj_turf1, leads to game over; the club on the boss sets isUsedClubToBoss. Update then polls
 * snapScroll.hIndex: leaving 1 and coming back swaps in obj_boss_play and unlocks the door, whose
 * first tap opens it and whose second clears the stage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage action.
/// Gimmicks
/// </summary>
public class Stage3Action : MonoBehaviour {

    // ギミック
    [SerializeField]
    GameObject object_door;
    [SerializeField]
    GameObject obj_boss;
    [SerializeField]
    GameObject obj_boss2;
    [SerializeField]
    GameObject obj_locker1;
    [SerializeField]
    GameObject obj_locker2;
    [SerializeField]
    GameObject obj_locker3;
    [SerializeField]
    GameObject obj_umbrella;
    [SerializeField]
    GameObject obj_club;
    [SerializeField]
    GameObject obj_boss_umbrella;
    [SerializeField]
    GameObject obj_boss_club;
    [SerializeField]
    GameObject obj_hira_play;
    [SerializeField]
    GameObject obj_boss_play;

    // 画像
    [SerializeField]
    Sprite image_door_open;
    [SerializeField]
    Sprite image_locker_open;
    [SerializeField]
    Sprite image_locker_close;
    [SerializeField]
    Sprite itemUmbrella;
    [SerializeField]
    Sprite itemClub;

    // フラグ
    bool isKeyDropToDoor = false;
    bool hasKey = false;
    bool hasClub = false;
    bool hasUmbrella = false;
    bool isLocker1Opened = false;
    bool isLocker2Opened = false;
    bool isLocker3Opened = false;
    /// <summary>
    /// isUsedClubToBoss and isSceneChanged form a two-step latch that OnCheckBoss reads every
    /// frame. canTapDoor is set only by doPreClear.
    /// </summary>
    bool isUsedClubToBoss = false;
    bool isSceneChanged = false;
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
            GameObject obj = new GameObject("StageManager");
            // A StageManager is created only when none exists, so the StageNumber read by
            // onTapDoor's doClear always finds an instance.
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
			// If no object is tagged Manager, nothing is registered and drops never reach
			// ItemUseAction.
			manager.GetComponent<ActionManager>().AddAction( new ActionManager.ItemDropAction(ItemUseAction) );
		}
	}

	/// <summary>
	/// Tapping the boss directly swaps obj_boss for obj_boss2 and starts doGameOver(1, 1.0f),
	/// leaving the overlap raised.
	/// </summary>
	public void OnTapBoss() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_ex");
        obj_boss.SetActive(false);
        obj_boss2.SetActive(true);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    public void OnTapLocker(int id) {
        SoundControl.Instance.playSE("s_locker");
        // id selects the locker: 0 holds the umbrella, 1 holds the club, and 2 holds nothing and
        // only toggles its sprite. Any other id only plays the sound.
        if (id == 0) {
            if ( isLocker1Opened == false ) {
			
			    // 画像変更
			    obj_locker1.GetComponent<Image>().sprite = image_locker_open;

			    // フラグを変える
			    isLocker1Opened = true;

                // アイテムをアクティブにする
                obj_umbrella.SetActive(!hasUmbrella);
                
            }
            else {
			    // 画像変更
			    obj_locker1.GetComponent<Image>().sprite = image_locker_close;

			    // フラグを変える
			    isLocker1Opened = false;

                // アイテムを非アクティブにする
                obj_umbrella.SetActive(false);
            }
        }
        else if (id == 1) {
            if ( isLocker2Opened == false ) {
			
			    // 画像変更
			    obj_locker2.GetComponent<Image>().sprite = image_locker_open;

			    // フラグを変える
			    isLocker2Opened = true;

                // アイテムをアクティブにする
                obj_club.SetActive(!hasClub);

            }
            else {
			    // 画像変更
			    obj_locker2.GetComponent<Image>().sprite = image_locker_close;

			    // フラグを変える
			    isLocker2Opened = false;

                // アイテムを非アクティブにする
                obj_club.SetActive(false);
            }
        }
        else if (id == 2) {
            if ( isLocker3Opened == false ) {
			
			    // 画像変更
			    obj_locker3.GetComponent<Image>().sprite = image_locker_open;

			    // フラグを変える
			    isLocker3Opened = true;
                
            }
            else {
			    // 画像変更
			    obj_locker3.GetComponent<Image>().sprite = image_locker_close;

			    // フラグを変える
			    isLocker3Opened = false;
            }
        }
    }

    public void onTapUmbrella() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");

        // 非アクティブにして隠す
        obj_umbrella.SetActive(false);
        // hasUmbrella is set at the tap, before OK, so reopening locker 0 keeps the umbrella
        // hidden from then on.
        hasUmbrella = true;


        // Store to inventory.

        itemManager.OnTappedItem("item/umbrella");
		itemManager.getItemPopup("m13_umbrella_pop");


    }

    public void onTapClub() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_get");


        // 非アクティブにして隠す
        obj_club.SetActive(false);
        // hasClub is set at the tap in the same way, so locker 1 never shows the club again.
        hasClub = true;

        // Store to inventory.

        itemManager.OnTappedItem("item/club");
		itemManager.getItemPopup("m14_club_pop");

    }

    // 傘を使用
    public void OnUmbrellaUse() {
        // The game over is started before the umbrella is deleted; both happen within this call.
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_ex");

        // ボス遷移
        obj_boss.SetActive(false);
        obj_boss_umbrella.SetActive(true);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));


        // アイテム削除
        deleteItem("item/umbrella");
    }

    // 棍棒を使用
    public void OnClubUseToBoss() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_set");

        // This only arms the latch and shows obj_boss_club. The clear path waits for OnCheckBoss
        // to see hIndex leave 1 and return.
        isUsedClubToBoss = true;

        obj_boss_club.SetActive(true);

        // アイテム削除
        deleteItem("item/club");

		gameOverlap.SetActive(false);
	}

    void Update() {
        OnCheckBoss();
    }

    public void OnCheckBoss() {
        // Runs every frame. Once the club is used, any frame where hIndex is not 1 sets
        // isSceneChanged. A later frame where hIndex is 1 calls doPreClear, and keeps calling it
        // on every frame while hIndex stays 1. If the club is used while hIndex is already 1,
        // nothing happens until hIndex changes and comes back.
        if (snapScroll.hIndex == 1 && isUsedClubToBoss) {
            if ( isSceneChanged ) {
            doPreClear();
            }
        }
        // 一回遷移させたら
        else if( isUsedClubToBoss && snapScroll.hIndex != 1) {
            isSceneChanged = true;
        }
    }

    private void doPreClear() {
        // Only sets object states and a flag, so the repeated calls from Update leave the same
        // result each time.
        obj_boss.SetActive(false);
        obj_boss_club.SetActive(false);
        obj_boss_play.SetActive(true);

        canTapDoor = true;
    }

    /// <summary>
    /// Private, but reached through ItemUseAction when the club is dropped on obj_turf1.
    /// </summary>
    private void OnClubUseToTurf() {
        gameOverlap.SetActive(true);

        // SE
        SoundControl.Instance.playSE("s_set");

        deleteItem("item/club");

        StartCoroutine(doHiraPlaying());
    }

    /// <summary>
    /// Shows obj_hira_play, then after 0.3s plays the explosion, swaps the boss for obj_boss2 and
    /// starts doGameOver(1, 1.0f).
    /// </summary>
    public IEnumerator doHiraPlaying() {
        obj_hira_play.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        SoundControl.Instance.playSE("s_ex");
        obj_boss.SetActive(false);
        obj_boss2.SetActive(true);

        StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1.0f));
    }

    public void onKeyUse() {
        // SE
        SoundControl.Instance.playSE("s_door_open");

        // Opens the door sprite and reveals obj_boss, with the explosion SE 0.2s later. It then
        // removes the key and sets isKeyDropToDoor.
        object_door.GetComponent<Image>().sprite = image_door_open;

        // ボス出現
        obj_boss.SetActive(true);
		StartCoroutine(SoundControl.Instance.playDelayedSE("s_ex", 0.2f));

        // アイテム削除
        deleteItem("item/key");

        isKeyDropToDoor = true;
    }

    public void onTapDoor() {
        // The door does nothing until doPreClear sets canTapDoor. After that, the first tap shows
        // the door open and every later tap starts doClear(1, StageNumber).
        if( canTapDoor ) {
            if (!isDoorOpened) {
                SoundControl.Instance.playSE("s_door_open");

                object_door.GetComponent<Image>().sprite = image_door_open;

                isDoorOpened = true;

            }
            else {
                StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
            }
        }
    }

	// アイテム使用
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		// Both club branches share a tag, so the target name alone decides between the clear path
		// (obj_boss) and game over (obj_turf1).
		if(tag == "item/umbrella" && target == "obj_boss")
		{
			OnUmbrellaUse();
		}
        else if(tag == "item/club" && target == "obj_boss")
		{
			OnClubUseToBoss();
		}
        else if(tag == "item/club" && target == "obj_turf1")
        {
            OnClubUseToTurf();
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

        // No pickup in this stage chains a second popup, so the overlap is lowered after every OK.
        gameOverlap.SetActive(false);

    }

    /// <summary>
    /// //アイテム配列に追加したアイテムを反映させる
    /// </summary>
    void ResetItemList()
    {
        // Index i of itemList drives slot item(i+1) for i from 0 to 4. Only the umbrella and club
        // names are drawn, and ITEM_NONE hides an active slot. Any other name leaves the slot
        // unchanged.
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
			else if (itemManager.itemList[i] == "item/umbrella")
			{
				slot.GetComponent<Image>().sprite = itemUmbrella;
				slot.tag = "item/umbrella";
				slot.SetActive(true);
			}
			else if (itemManager.itemList[i] == "item/club")
			{
				slot.GetComponent<Image>().sprite = itemClub;
				slot.tag = "item/club";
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
        bool added = false;//すでに代入が完了したらfor文をぬけるようにするbool型

        // Fills the first ITEM_NONE entry and appends only when none is free. For example,
        // [item/club, ITEM_NONE] gets item/umbrella at index 1.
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
