/*
 * Runs a puzzle scene: taps toggle a rack, a window and a pot, the open pot can reveal a key for
 * the shared inventory, and once the key is dropped on the door a door tap plays a two-character
 * animation and fades to "spa". Private flags carry each object's state between taps. While the
 * component is enabled, ItemUseAction is bound to the "Manager"-tagged ActionManager, which is how
 * item drops reach OnKeyUse. itemManager.itemList holds the inventory entries, with "ITEM_NONE"
 * marking an empty one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP1Action : MonoBehaviour
{
	// ドア
	[SerializeField]
	private GameObject object_door;
	// ロッカー
	[SerializeField]
	private GameObject obj_rack;
	[SerializeField]
	private GameObject obj_rack2;
	// 窓
	[SerializeField]
	private GameObject obj_window;
	// かぎ
	[SerializeField]
	private GameObject obj_key;
	// つぼ
	[SerializeField]
	private GameObject obj_pot;
	[SerializeField]
	private GameObject obj_pot2;
	[SerializeField]
	private GameObject obj_young_boss;
	[SerializeField]
	private GameObject obj_young_boss2;
	[SerializeField]
	private GameObject obj_young_boss_target;
	[SerializeField]
	private GameObject obj_president;
	[SerializeField]
	private GameObject obj_president_target;
	// 画像
	[SerializeField]
	private Sprite image_door_open;
	[SerializeField]
	private Sprite image_youngBoss2;
	[SerializeField]
	private Sprite image_window_open;
	[SerializeField]
	private Sprite image_window_close;
	[SerializeField]
	private Sprite itemImgKey;


	// 各物を開けたかどうか
	private bool isOpenedPod;
	private bool isKeyDropToDoor;
	private bool isWindowOpen;
	private bool isRackOpen;
	private bool hasKey;
	private bool canTapDoor;
	private bool isDoorOpened;
	private bool isPotTapped;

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
	private float podPosY;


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
			// A new delegate over the same method and instance is passed here; C# delegates
			// compare equal in that case, which lets this undo the AddAction made in OnEnable.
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

		BgmManager.Instance.StopImmediately();
	}


	// ロッカー タップ
	public void OnTapRac()
	{
		// The overlap is raised and lowered within one call, so no frame shows it; isRackOpen must
		// match whichever of obj_rack and obj_rack2 is active.
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_open", false);

		if (!isRackOpen) {
			obj_rack.SetActive (false);
			obj_rack2.SetActive (true);
			isRackOpen = true;
		} else {
			obj_rack.SetActive (true);
			obj_rack2.SetActive (false);
			isRackOpen = false;
		}
		gameOverlap.SetActive (false);
	}
	// 窓 タップ
	public void OnTapWindow()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_open", false);

		if (!isWindowOpen) {
			obj_window.GetComponent<Image>().sprite = image_window_open;
			isWindowOpen = true;
		} else {
			obj_window.GetComponent<Image>().sprite = image_window_close;
			isWindowOpen = false;
		}
		gameOverlap.SetActive (false);
	}
		
	// pot タップ
	public void OnTapPotAuto()
	{
		if (!isOpenedPod) {
			SoundControl.Instance.playSE("s_set", false);
			isOpenedPod = true;

			obj_key.SetActive (!hasKey);
			obj_pot.SetActive (false);
			obj_pot2.SetActive (true);
			// resetPot is looked up by its name string after 2 seconds, so renaming the method
			// would stop this automatic close.
			Invoke ("resetPot", 2.0f);
		} else {
			SoundControl.Instance.playSE("s_set", false);
			resetPot ();
		}
	}

	public void resetPot()
	{
		// CancelInvoke with no arguments drops every pending Invoke on this component, so a close
		// by tap or by OnTapKey also stops the 2-second timer from firing later.
		CancelInvoke();
		SoundControl.Instance.playSE("s_set", false);
		obj_key.SetActive(false);
		obj_pot2.SetActive(false);
		obj_pot.SetActive(true);
		isOpenedPod = false;
	}

    // つぼ タップ (operationモードの時)
    public void OnTapPot2()
    {
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_open", false);

		// This path keeps its own flag, isPotTapped, apart from isOpenedPod; resetPot clears only
		// isOpenedPod, so after OnTapKey the next call here can land in the closing branch.
		if (!isPotTapped) {
			obj_pot.SetActive (false);
			obj_pot2.SetActive (true);
			obj_key.SetActive (!hasKey);
			isPotTapped = true;
		} else {
			obj_pot.SetActive (true);
			obj_pot2.SetActive (false);
			obj_key.SetActive (false);
			isPotTapped = false;
		}
		gameOverlap.SetActive (false);

	}
	/// <summary>
	/// hasKey keeps the key hidden on later pot openings; the overlap stays on until onTapItemGetOk
	/// lowers it after the popup is confirmed.
	/// </summary>
	public void OnTapKey()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE("s_get", false);
		hasKey = true;
		obj_key.SetActive (false);

		itemManager.OnTappedItem ("item/key");
		itemManager.getItemPopup ("m05_key_pop");
		resetPot ();
	}

    /// <summary>
    /// Reached from ItemUseAction when the key is dropped on "Image_door": it opens the door image,
    /// blanks the key's inventory entry and sets the flag that onTapLockedDoor checks.
    /// </summary>
    public void OnKeyUse()
    {
		SoundControl.Instance.playSE("s_door_open", false);
		object_door.GetComponent<Image>().sprite = image_door_open;
		deleteItem("item/key");
		isKeyDropToDoor = true;
    }

    public void onTapLockedDoor()
    {
		if (!isKeyDropToDoor) {
			// 鍵を落とす前
			SoundControl.Instance.playSE("s_dont_open", false);
		} else {
			// 鍵を落としたあと
			StartCoroutine(doSp1());
		}
    }

	/// <summary>
	/// obj_young_boss tweens to its target over 2 seconds and the wait matches that length; then
	/// obj_president slides in, and its tween's completion callback starts doSP1_after. The overlap
	/// stays on from here through the scene fade.
	/// </summary>
	private IEnumerator doSp1()
	{
		gameOverlap.SetActive (true);
		obj_young_boss.SetActive (true);
		LeanTween.moveLocal (obj_young_boss, obj_young_boss_target.transform.localPosition, 2f);

		yield return new WaitForSeconds (2f);

		obj_president.SetActive (true);
		LeanTween.moveLocalX (obj_president, obj_president_target.transform.localPosition.x, 0.5f).setOnComplete (() => {
			StartCoroutine(doSP1_after());
		});
	}

	private IEnumerator doSP1_after()
	{
		yield return new WaitForSeconds (1.5f);
		obj_young_boss.SetActive (false);
		obj_young_boss2.SetActive (true);
		SoundControl.Instance.playSE ("s_ex", false);
		obj_young_boss.GetComponent<Image> ().sprite = image_youngBoss2;

		// スペシャルシーン (SPa) へ遷移
		SingletonMonoBehaviour<StageManager>.Instance.selectStage(32);
		// The stage is chosen before the 2-second pause; the overlap is then handed to SceneFader
		// as its fade target for the 4-second fade to "spa".
		yield return new WaitForSeconds (2f);
		SingletonMonoBehaviour<SceneFader>.Instance.setFadeTarget (gameOverlap);
		SingletonMonoBehaviour<SceneFader>.Instance.FadeOutToScene("spa", 4.0f);
	}



	/// <summary>
	/// Only the key dropped on the object named "Image_door" does anything; self and targetTag are
	/// not read, and all other pairs fall through.
	/// </summary>
	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/key" &&
		    target == "Image_door") {
			OnKeyUse ();
		} 
	}



    public void onTapItemGetOk()
    {
		SoundControl.Instance.playSE("s_OK", false);
		itemManager.hideItemPop ();
		addItem (itemManager.tappedItem);
		itemManager.ResetAllItemPos ();
		gameOverlap.SetActive (false);
    }


	
	/// <summary>
	/// Redraws the inventory slots from itemList: index 0 to 4 picks item1 to item5, and any later
	/// index keeps item5. For ["ITEM_NONE", "item/key"], slot one is hidden if it is shown, and
	/// slot two gets the key sprite and tag; entries with other names leave their slot as it was.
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
			} else if (itemManager.itemList [i] == "item/key") {
				_item.GetComponent<Image> ().sprite = itemImgKey;
				_item.tag = "item/key";
				_item.SetActive (true);
			} 
		}
	}

	/// <summary>
	/// Fills the first "ITEM_NONE" entry, skipping nulls, and otherwise appends; for ["item/x",
	/// "ITEM_NONE"] a key goes to index 1. Duplicates are not checked.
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
	/// Every matching entry becomes "ITEM_NONE" instead of being removed, so other items keep their
	/// indexes and slots; with no match the list is simply redrawn.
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
