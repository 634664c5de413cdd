/*
 * Plays a scripted scene whenever the component is enabled and then fades out to the "sp2" scene.
 * The doSpB coroutine shows gameOverlap and loops a typing sound. It then alternates three pairs
 * of sweat objects six times at 0.4-second steps, stops the sound and starts the fade. While the
 * component is enabled, ItemUseAction is registered with the ActionManager on the object tagged
 * "Manager". Picked items go into ItemManager's slot list, where "ITEM_NONE" marks an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SP_c_Action : MonoBehaviour {

	[SerializeField] GameObject obj_sweat11;
	[SerializeField] GameObject obj_sweat12;
	[SerializeField] GameObject obj_sweat21;
	[SerializeField] GameObject obj_sweat22;
	[SerializeField] GameObject obj_sweat31;
	[SerializeField] GameObject obj_sweat32;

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
			// A fresh delegate is passed, but delegates compare equal by target and method, so it
			// matches the one added in OnEnable.
			manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
		}
	}

	void OnEnable(){
		
		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if(manager != null){
			manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
		}

		StartCoroutine(doSpB());
	}


	IEnumerator doSpB(){

		gameOverlap.SetActive(true);

		SoundControl.Instance.playSE("s_typing2", true);

		// Six passes of two 0.4-second frames run for about 4.8 seconds before the fade starts.
		for(int i=0; i<6; i++){
			obj_sweat11.SetActive(true);
			obj_sweat12.SetActive(false);

			obj_sweat21.SetActive(true);
			obj_sweat22.SetActive(false);

			obj_sweat31.SetActive(true);
			obj_sweat32.SetActive(false);
			yield return new WaitForSeconds(0.4f);

			obj_sweat11.SetActive(false);
			obj_sweat12.SetActive(true);

			obj_sweat21.SetActive(false);
			obj_sweat22.SetActive(true);

			obj_sweat31.SetActive(false);
			obj_sweat32.SetActive(true);
			yield return new WaitForSeconds(0.4f);
		}

		SoundControl.Instance.StopSE();

		SceneFader.Instance.setFadeTarget(gameOverlap);
		SceneFader.Instance.FadeOutToScene("sp2",4f);
	}

	public void ItemUseAction(string self, string target, string tag, string targetTag){
		if(tag == "item/key" && target == "Image_door"){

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

	/// <summary>
	/// item is reassigned only for indices 0 to 4, so in a list longer than five entries every
	/// later index reuses item5.
	/// </summary>
	void ResetItemList(){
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


			// Only "item/key" has a display case in this scene; any other name leaves its slot
			// object unchanged.
			if(item.activeSelf && itemManager.itemList[i] == "ITEM_NONE"){
				item.SetActive(false);

			}else if(itemManager.itemList[i] == "item/key"){
				item.tag = "item/key";
				item.SetActive(true);

			}
		}
	}

	//指定のオブジェクトをアイテムリストにアイテムを追加する
	void addItem(string item){
		// The first "ITEM_NONE" slot is reused and the list grows only when none is free. Example:
		// ["item/key","ITEM_NONE"] becomes ["item/key", item], while ["item/key"] grows to two
		// entries.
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
		// Every matching entry is cleared, not just the first, and the list keeps its length so
		// later slots do not shift.
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(item == itemManager.itemList[i]){
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
