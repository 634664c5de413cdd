/*
 * Runs an escape stage in which taps and item drops change scene objects until the door can be
 * used. Dropping the nata item on a bamboo cuts it. Dropping kaguya on the window while
 * window_state is 1 reveals the key, and dropping the key on the door lets a door tap call
 * ClearManager.doClear. Drops arrive through ItemUseAction, which is registered with the "Manager"
 * ActionManager while the component is enabled. Items picked up through ItemManager's popup are
 * stored by onTapItemGetOk in a slot list where "ITEM_NONE" means empty. Cutting bamboo 2 or
 * tapping the boss leads to a game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Stage10Action : MonoBehaviour {

	[SerializeField] GameObject object_door;
	[SerializeField] GameObject obj_window;
	[SerializeField] GameObject obj_locker;

	[SerializeField] GameObject obj_nata;

	[SerializeField] GameObject obj_bmb1;
	[SerializeField] GameObject obj_bmb2;
	[SerializeField] GameObject obj_bmb3;
	[SerializeField] GameObject obj_bmb1_before;
	[SerializeField] GameObject obj_bmb1_after;
	[SerializeField] GameObject obj_bamb_tappoint;
	/// <summary>
	/// Each flag is set when its bamboo is cut, and ItemUseAction then ignores further nata drops
	/// on that bamboo.
	/// </summary>
	bool bmb1_cut;
	bool bmb2_cut;
	bool bmb3_cut;

	//キー画像
	[SerializeField] GameObject obj_key;
	[SerializeField] Sprite image_door_open;
	[SerializeField] Sprite img_locker_open;
	[SerializeField] Sprite img_locker_close;

	[SerializeField] Sprite img_window1;
	[SerializeField] Sprite img_window2;
	[SerializeField] Sprite img_window3;

	[SerializeField] Sprite itemImgNata;
	[SerializeField] Sprite itemImgKey;
	[SerializeField] Sprite itemImgKaguya;//かぐや画像

	/// <summary>
	/// The value 0 pairs with img_window1 and 1 with img_window2; OnUseKaguya acts only at 1.
	/// </summary>
	int window_state;

	bool isKeyDropToDoor = false;
	bool isLockerOpened = false;
	bool hasNata = false;

	bool canTapDoor;
	bool isDoorOpened = false;

	bool hasKey = false;

	[SerializeField] GameObject gameOverlap;

	[SerializeField] ItemManager itemManager;

	[SerializeField]GameObject clearManager;
	[SerializeField]GameObject gameOverManager;
	[SerializeField]SnapScrollRect snapScroll;

	public void Awake()
	{
		//シーンをまたぐ共通の変数を管理するクラスを呼ぶ
		if(StageManager.Instance == null){
			GameObject obj = new GameObject("StageManager");
			obj.AddComponent<StageManager>();
		}
	}

	void OnDisable(){
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if(manager != null){
			manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
		}
	}

	void OnEnable(){
		
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if(manager != null){
			manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
		}

	}

	public void OnTapLocker(){
		SoundControl.Instance.playSE("s_locker", false);
		// Opening the locker shows obj_nata only if it has not been taken, and closing it always
		// hides it, so it can only be tapped while the locker is open.
		if(!isLockerOpened){
			obj_locker.GetComponent<Image>().sprite = img_locker_open;
			isLockerOpened = true;
			obj_nata.SetActive (!hasNata);
		}else{
			obj_locker.GetComponent<Image>().sprite = img_locker_close;
			isLockerOpened = false;
			obj_nata.SetActive (false);
		}
	}

	public void OnTapNata(){
		// gameOverlap stays on until onTapItemGetOk hides it after the popup is confirmed.
		gameOverlap.SetActive (true);
		obj_nata.SetActive(false);
		hasNata = true;
		SoundControl.Instance.playSE("s_get", false);
		itemManager.OnTappedItem("item/nata");
		itemManager.getItemPopup("m58_nata_pop");
			
	}

	public void OnTapWindow(){
		SoundControl.Instance.playSE("s_open", false);
		// Only 0 and 1 are ever assigned, so each tap flips between img_window1 and img_window2.
		// doKaguya changes the sprite without touching window_state.
		if(window_state == 0){
			obj_window.GetComponent<Image>().sprite = img_window2;
			window_state = 1;
		}else if(window_state == 1){
			obj_window.GetComponent<Image>().sprite = img_window1;
			window_state = 0;
		}
	}

	public void onTapBoss()
	{
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE("s_ex", false);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1,1f));

	}

	public void OnTapKey(){
		gameOverlap.SetActive (true);
		obj_key.SetActive(false);
		SoundControl.Instance.playSE("s_get", false);
		itemManager.OnTappedItem("item/key");
		itemManager.getItemPopup("m05_key_pop");
	}

	IEnumerator doGameOver3(){
		gameOverlap.SetActive(true);
		yield return new WaitForSeconds (1f);
		SoundControl.Instance.playSE("s_ex", false);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(3,1f));
	}

	public void OnKeyUse(){
		SoundControl.Instance.playSE("s_door_open", false);
		object_door.GetComponent<Image>().sprite = image_door_open;
		deleteItem("item/key");
		// onTapDoor reads this flag; until it is set, door taps only play "s_dont_open".
		isKeyDropToDoor = true;
	}

	public void OnUseNata(int id){
		SoundControl.Instance.playSE("s_open", false);
		// The id is the bamboo index mapped in ItemUseAction. Index 0 reveals obj_bamb_tappoint,
		// index 1 starts a game over, and index 2 only removes its bamboo.
		if(id == 0){
			obj_bmb1.SetActive(false);
			obj_bamb_tappoint.SetActive(true);
			bmb1_cut = true;
			
		}else if(id == 1){
			obj_bmb2.SetActive(false);
			bmb2_cut = true;

			gameOverlap.SetActive(true);
			StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1,1f));
			
		}else if(id == 2){
			obj_bmb3.SetActive(false);
			bmb3_cut = true;
		}

	}

	public void OnTapKaguya(){
		gameOverlap.SetActive (true);
		// Bamboo 1 switches from its before object to its after object as the kaguya item is
		// picked up.
		obj_bmb1_before.SetActive (false);
		obj_bmb1_after.SetActive (true);
		SoundControl.Instance.playSE("s_get", false);
		itemManager.OnTappedItem("item/kaguya");
		itemManager.getItemPopup("m63_kaguya_pop");
	}

	public void OnUseKaguya()
	{
		// Dropping kaguya while window_state is 0 does nothing, and the item stays in the list.
		if(window_state == 1){
			StartCoroutine(doKaguya());
		}
	}

	/// <summary>
	/// The item is removed, then img_window3 shows for 2 seconds under gameOverlap. After that the
	/// sprite returns to img_window2, matching window_state 1, and the key appears.
	/// </summary>
	IEnumerator doKaguya(){
		gameOverlap.SetActive (true);
		deleteItem("item/kaguya");
		obj_window.GetComponent<Image>().sprite = img_window3;
		SoundControl.Instance.playSE("s_star", false);
		yield return new WaitForSeconds (2f);
		obj_window.GetComponent<Image>().sprite = img_window2;
		obj_key.SetActive (true);
		gameOverlap.SetActive (false);
	}

	public void onTapDoor(){
		if(isKeyDropToDoor){
			StartCoroutine(clearManager.GetComponent<ClearManager> ().doClear(4,StageManager.Instance.StageNumber));
		}else{
			SoundControl.Instance.playSE("s_dont_open", false);
		}

	}

	public void ItemUseAction(string self, string target, string tag, string targetTag){
		// The branches are tested in order and at most one fires per drop; a drop that matches
		// none is ignored. Once a bamboo is cut, its flag makes later nata drops on it fall
		// through.
		if(tag == "item/nata" && target == "obj_bamboo1" && !bmb1_cut){
			OnUseNata(0);
		}else if(tag == "item/nata" && target == "obj_bamboo2" && !bmb2_cut){
			OnUseNata(1);
		}else if(tag == "item/nata" && target == "obj_bamboo3" && !bmb3_cut){
			OnUseNata(2);
		}else if(tag == "item/key" && target == "Image_door"){
			OnKeyUse();
		}else if(tag == "item/kaguya" && target == "obj_window"){
			OnUseKaguya();
		}
	}

	public void onTapItemGetOk()
	{		
		SoundControl.Instance.playSE("s_OK", false);

		itemManager.hideItemPop();

		addItem(itemManager.tappedItem);

		itemManager.ResetAllItemPos();

		gameOverlap.SetActive(false);
	}

	void ResetItemList(){
		// Slot objects follow list indices, with item1 to item5 for indices 0 to 4 and item5
		// reused for any later index. Each recognised name gives its slot the matching sprite and
		// tag and shows it.
		GameObject item = itemManager.item1;
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(i == 0){
				item = itemManager.item1;
			}
			if(i == 1){
				item = itemManager.item2;
			}
			if(i == 2){
				item = itemManager.item3;
			}
			if(i == 3){
				item = itemManager.item4;
			}
			if(i == 4){
				item = itemManager.item5;
			}


			// A hidden "ITEM_NONE" slot falls through every name check and stays hidden.
			if(item.activeSelf && itemManager.itemList[i] == "ITEM_NONE"){
				item.SetActive(false);

			}else if(itemManager.itemList[i] == "item/nata"){
				item.GetComponent<Image>().sprite = itemImgNata;
				item.tag = "item/nata";
				item.SetActive(true);

			}else if(itemManager.itemList[i] == "item/key"){
				item.GetComponent<Image>().sprite = itemImgKey;
				item.tag = "item/key";
				item.SetActive(true);

			}else if(itemManager.itemList[i] == "item/kaguya"){
				item.GetComponent<Image>().sprite = itemImgKaguya;
				item.tag = "item/kaguya";
				item.SetActive(true);
			}
		}
	}

	//指定のオブジェクトをアイテムリストにアイテムを追加する
	void addItem(string item){
		// The first "ITEM_NONE" entry is filled, and the list grows only when none is free.
		bool added = false;
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(itemManager.itemList[i]!=null&&itemManager.itemList[i] == "ITEM_NONE"){
				itemManager.itemList[i] = item;
				added = true;
				break;
			}
		}

		if(!added){
			itemManager.itemList.Add(item);
		}

		ResetItemList();
	}

	void deleteItem(string item){
		// Every matching entry is cleared in place, so other items keep their slot indices.
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(item == itemManager.itemList[i]){
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
