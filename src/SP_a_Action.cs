/*
 * Plays a fixed sequence as soon as the component is enabled: the overlap goes up, the BGM stops,
 * two sweat images alternate with the "s_typing1" effect, and the scene fades out with text to
 * "spb". While the component is enabled, ItemUseAction is bound to the "Manager"-tagged
 * ActionManager. The inventory helpers keep itemManager.itemList, where "ITEM_NONE" marks an empty
 * entry, in step with the five slot objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SP_a_Action : MonoBehaviour
{
	[SerializeField]
	private GameObject obj_sweat;
	[SerializeField]
	private GameObject obj_sweat2;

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
	[SerializeField]
	private GameObject fadeText;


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

		BgmManager.Instance.StopImmediately();
		StartCoroutine (doSpA ());
	}

	// A が遷移した際の処理

	private IEnumerator doSpA()
	{
		gameOverlap.SetActive (true);
		SoundControl.Instance.playSE ("s_typing1", true);
		// Eight cycles of two 0.4-second waits make the alternation last 6.4 seconds.
		for (int i = 0; i < 8; i++) {
			obj_sweat.SetActive (true);
			obj_sweat2.SetActive (false);
			yield return new WaitForSeconds (0.4f);
			obj_sweat.SetActive (false);
			obj_sweat2.SetActive (true);
			yield return new WaitForSeconds (0.4f);
		}
		// The effect is stopped before the overlap is handed to SceneFader for the 5-second fade
		// with fadeText.
		SoundControl.Instance.StopSE ();
		SingletonMonoBehaviour<SceneFader>.Instance.setFadeTarget (gameOverlap);
		SingletonMonoBehaviour<SceneFader>.Instance.FadeOutWithText (fadeText, "spb", 5.0f);
	}



	public void ItemUseAction(string self, string target, string tag, string targetTag)
	{
		if (tag == "item/key" &&
		    target == "Image_door") {
		} 
	}



	/// <summary>
	/// Lowers the overlap after adding itemManager.tappedItem.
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
	/// Index 0 to 4 maps to item1 to item5, and later indexes reuse item5; a key entry gets its tag
	/// and is shown, but its sprite is not set here.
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
				_item.tag = "item/key";
				_item.SetActive (true);
			} 
		}
	}

	/// <summary>
	/// Reuses the first free "ITEM_NONE" entry, otherwise appends the item, and then redraws the
	/// slots.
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
	/// Matching entries are blanked to "ITEM_NONE" in place, keeping the other items' indexes.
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
