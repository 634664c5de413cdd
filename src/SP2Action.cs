/*
 * Runs a scene where two lockers, a door and a three-section shelf toggle on tap, the book, zura
 * and driver objects can be collected into the shared inventory, and dropping the driver on
 * obj_breaker arms the breaker so its next tap fades to "spd". Private flags carry open states and
 * what has been collected. While the component is enabled, ItemUseAction is bound to the
 * "Manager"-tagged ActionManager; enabling also starts the sweat animation, stops the BGM and
 * starts the "s_typing2" effect. Inventory slots are redrawn from itemManager.itemList, where
 * "ITEM_NONE" marks an empty entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class SP2Action : MonoBehaviour
{
	// ドア
	[SerializeField]
	private GameObject object_door;
	// ロッカー
	[SerializeField]
	private GameObject obj_locker1;
	[SerializeField]
	private GameObject obj_locker2;
	[SerializeField]
	private GameObject obj_sweat;
	[SerializeField]
	private GameObject obj_book;
	[SerializeField]
	private GameObject obj_zura;
	[SerializeField]
	private GameObject obj_driver;
	[SerializeField]
	private GameObject obj_breaker;
	[SerializeField]
	private GameObject obj_open_shelf_up;
	[SerializeField]
	private GameObject obj_open_shelf_mid;
	[SerializeField]
	private GameObject obj_open_shelf_down;
	[SerializeField]
	private GameObject obj_shelf_root;
	// 画像
	[SerializeField]
	private Sprite image_door_open;
	[SerializeField]
	private Sprite image_door_close;
	[SerializeField]
	private Sprite image_locker_open;
	[SerializeField]
	private Sprite image_locker_close;
	[SerializeField]
	private Sprite image_breaker2;
	[SerializeField]
	private Sprite image_breaker3;
	[SerializeField]
	private Sprite itemImgBook;
	[SerializeField]
	private Sprite itemImgZura;
	[SerializeField]
	private Sprite itemImgDriver;


	// 各物を開けたかどうか
	private bool isKeyDropToDoor;
	private bool isShelfOpened;
	private bool hasBook;
	private bool hasZura;
	private bool hasDriver;
	private bool isUsedDriver;
	private bool canTapDoor;
	private bool isDoorOpened;
	private bool isLocker1Opened;
	private bool isLocker2Opened;

	// 共通操作系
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


	public void Awake()
	{
		// StageManager をシーン再生時にインスタンス化
		if (SingletonMonoBehaviour<StageManager>.Instance == null) {
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	// シーン遷移などで無効になった時
	void OnDisable()
	{
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
		}
	}

	// シーン遷移後に有効になった時
	void OnEnable()
	{
		// ManagerにActingActionを登録
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if (manager != null) {
			manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
		}

		StartCoroutine (obj_sweat.GetComponent<SpriteAnimation> ().StartAnimation ());
		BgmManager.Instance.StopImmediately();
		SoundControl.Instance.playSE("s_typing2", true);
	}


	/// <summary>
	/// OnTapZura and OnTapDriver follow the same pattern: the overlap is raised and left on until
	/// onTapItemGetOk, and the has-flag keeps the object hidden when its container is reopened.
	/// </summary>
	public void OnTapBook()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_get", false);
		obj_book.SetActive (false);
		hasBook = true;
		itemManager.OnTappedItem ("item/book");
		itemManager.getItemPopup ("m177_book_pop");

	}
	public void OnTapZura()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_get", false);
		obj_zura.SetActive (false);
		hasZura = true;
		itemManager.OnTappedItem ("item/zura");
		itemManager.getItemPopup ("m28_hairpiece_pop");
	}
	public void OnTapDriver()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_get", false);
		obj_driver.SetActive (false);
		hasDriver = true;
		itemManager.OnTappedItem ("item/driver");
		itemManager.getItemPopup ("m203_driver_pop");
	}

	public void OnTapLocker1()
	{
		SoundControl.Instance.playSE("s_locker", false);

		// Opening shows the book and zura only if they have not been collected; closing hides both
		// regardless.
		if (!isLocker1Opened) {
			obj_locker1.GetComponent<Image>().sprite = image_locker_open;
			isLocker1Opened = true;
			obj_book.SetActive(!hasBook);
			obj_zura.SetActive (!hasZura);
		} else {
			obj_locker1.GetComponent<Image>().sprite = image_locker_close;
			isLocker1Opened = false;
			obj_book.SetActive(false);
			obj_zura.SetActive (false);
		}
	}
	/// <summary>
	/// This only swaps the sprite and flag.
	/// </summary>
	public void OnTapLocker2()
	{
		SoundControl.Instance.playSE("s_locker", false);

		if (!isLocker2Opened) {
			obj_locker2.GetComponent<Image>().sprite = image_locker_open;
			isLocker2Opened = true;
		} else {
			obj_locker2.GetComponent<Image>().sprite = image_locker_close;
			isLocker2Opened = false;
		}
	}

	/// <summary>
	/// Opens the door sprite, blanks any "item/key" entries and sets the flag that onTapLockedDoor
	/// reads.
	/// </summary>
	public void OnKeyUse()
	{
		SoundControl.Instance.playSE("s_door_open", false);
		object_door.GetComponent<Image>().sprite = image_door_open;
		deleteItem("item/key");
		isKeyDropToDoor = true;
	}

	// ドア タップ
	public void OnTapDoor()
	{
		SoundControl.Instance.playSE("s_door_open", false);

		// Toggles the door sprite on every tap, independent of isKeyDropToDoor; the sound plays on
		// both opening and closing.
		if (!isDoorOpened) {
			isDoorOpened = true;
			object_door.GetComponent<Image>().sprite = image_door_open;
		} else {
			object_door.GetComponent<Image>().sprite = image_door_close;
			isDoorOpened = false;
		}
	}

	public void onTapLockedDoor()
	{
		// The refusal sound plays only while isKeyDropToDoor is false.
		if (!isKeyDropToDoor) {
			// 鍵を落とす前
			SoundControl.Instance.playSE("s_dont_open", false);
		} else {
			// 鍵を落としたあと
		}
	}

	/// <summary>
	/// Ids 0, 1 and 2 open the up, mid and down sections; the driver appears only with id 1 and
	/// only if it has not been taken. Any call while open closes everything whatever the id, and an
	/// id outside 0 to 2 while closed sets isShelfOpened and shows obj_shelf_root with no section.
	/// </summary>
	public void OnTapShelfs(int id)
	{
		SoundControl.Instance.playSE("s_open", false);

		if (!isShelfOpened) {
			isShelfOpened = true;
			obj_shelf_root.SetActive(true);
			if (id == 0) {
				obj_open_shelf_up.SetActive(true);
				obj_open_shelf_mid.SetActive(false);
				obj_open_shelf_down.SetActive(false);

			} else if (id == 1) {
				obj_open_shelf_up.SetActive(false);
				obj_open_shelf_mid.SetActive(true);
				obj_open_shelf_down.SetActive(false);
				obj_driver.SetActive (!hasDriver);

			} else if (id == 2) {
				obj_open_shelf_up.SetActive(false);
				obj_open_shelf_mid.SetActive(false);
				obj_open_shelf_down.SetActive(true);

			}
		} else {
			isShelfOpened = false;
			obj_open_shelf_up.SetActive(false);
			obj_open_shelf_mid.SetActive(false);
			obj_open_shelf_down.SetActive(false);
			obj_shelf_root.SetActive(false);
		}
	}
	// 戸棚から離れる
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
	/// Reached from ItemUseAction when the driver is dropped on obj_breaker: it blanks the driver
	/// entry, sets isUsedDriver and shows the second breaker sprite.
	/// </summary>
	public void OnUseDriver()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_open", false);
		deleteItem("item/driver");
		isUsedDriver = true;
		obj_breaker.GetComponent<Image>().sprite = image_breaker2;
		gameOverlap.SetActive (false);
	}

	public void OnTapBreaker()
	{
		// Taps are ignored until OnUseDriver has run; after that, the overlap stays on and becomes
		// the fade target for the 3-second fade to "spd".
		if (!isUsedDriver) {
			return;
		}
		// SPd へ遷移
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_set", false);
		obj_breaker.GetComponent<Image>().sprite = image_breaker3;
		doSPd ();
	}

	private void doSPd()
	{
		// スペシャルシーン (SPd) へ遷移
		SingletonMonoBehaviour<SceneFader>.Instance.setFadeTarget (gameOverlap);
		SingletonMonoBehaviour<SceneFader>.Instance.FadeOutToScene ("spd", 3.0f);
	}



	/// <summary>
	/// Only "item/driver" dropped on "obj_breaker" acts; other pairs, including a key on the door,
	/// are ignored.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/driver" &&
		    target == "obj_breaker") {
			OnUseDriver ();
		} 
	}



	/// <summary>
	/// Adds itemManager.tappedItem after hiding the popup, then lowers the overlap that the pickup
	/// raised.
	/// </summary>
	public void onTapItemGetOk()
	{
		SoundControl.Instance.playSE("s_OK", false);
		itemManager.hideItemPop ();
		addItem (itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);
	}



	/// <summary>
	/// Index 0 to 4 maps to item1 to item5, and later indexes reuse item5. Book, zura and driver
	/// entries get their sprite and tag; "item/key" entries are not redrawn here, so such a slot
	/// keeps its old look.
	/// </summary>
	private void ResetItemList () {
		GameObject _item = itemManager.item1;
		for (int i = 0; i < itemManager.itemList.Count; i++) {
			if (i == 0) {
				_item = itemManager.item1;
			}
			if (i == 1) {
				_item = itemManager.item2;
			}
			if (i == 2) {
				_item = itemManager.item3;
			}
			if (i == 3) {
				_item = itemManager.item4;
			}
			if (i == 4) {
				_item = itemManager.item5;
			}
			if (_item.activeSelf && itemManager.itemList [i] == "ITEM_NONE") {
				_item.SetActive (false);
			} else if (itemManager.itemList [i] == "item/book") {
				_item.GetComponent<Image> ().sprite = itemImgBook;
				_item.tag = "item/book";
				_item.SetActive (true);
			} else if (itemManager.itemList [i] == "item/zura") {
				_item.GetComponent<Image> ().sprite = itemImgZura;
				_item.tag = "item/zura";
				_item.SetActive (true);
			} else if (itemManager.itemList [i] == "item/driver") {
				_item.GetComponent<Image> ().sprite = itemImgDriver;
				_item.tag = "item/driver";
				_item.SetActive (true);
			} 
		}
	}


	/// <summary>
	/// First fit: the first "ITEM_NONE" entry is reused, and otherwise the item is appended.
	/// </summary>
	private void addItem (string item)
	{
		bool added = false;
		for (var i = 0; i < itemManager.itemList.Count; i++) {
			if(itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE")  {
				itemManager.itemList[i] = item;
				added = true;
				break;
			}
		}
		if (!added) {
			itemManager.itemList.Add(item);
		}
		ResetItemList ();
	}

	/// <summary>
	/// Matches become "ITEM_NONE" so the remaining items keep their slots.
	/// </summary>
	private void deleteItem (string item)
	{
		for (int i = 0; i < itemManager.itemList.Count; i++) {
			if (item == itemManager.itemList[i]) {
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
