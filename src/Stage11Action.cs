/*
 * Runs a stage where the door becomes usable only after a chain of item drops and a page change.
 * Tapping obj_tea gives the tea item. The tea is dropped on obj_granma twice, and the second drink
 * gives the dango item. Dropping the dango on obj_chabu sets isUsedDango. Update then polls the
 * scroll view, and once the player has left page index 1 and returned, obj_otubone is swapped for
 * obj_tubone4 and the door becomes tappable. The first door tap opens the door and later taps call
 * ClearManager.doClear. The locker, OnTapTubone, the boss and the chabudai before the swap each
 * lead to a game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Stage11Action : MonoBehaviour {

	[SerializeField] GameObject object_door;
	[SerializeField] GameObject obj_locker;
	[SerializeField] GameObject obj_boss17;
	[SerializeField] GameObject obj_otubone;
	[SerializeField] GameObject obj_otubone2;
	[SerializeField] GameObject target_otu2;
	[SerializeField] GameObject obj_tea;
	[SerializeField] GameObject obj_chabudai;
	[SerializeField] GameObject obj_player5;
	[SerializeField] GameObject obj_tubone4;
	[SerializeField] GameObject obj_dango;
	[SerializeField] GameObject obj_grandma;


	[SerializeField] Sprite image_door_open;
	[SerializeField] Sprite img_locker_open;

	[SerializeField] Sprite img_grandma2;
	[SerializeField] Sprite img_grandma3;
	[SerializeField] Sprite img_grandma4;

	[SerializeField] Sprite itemImgTea;
	[SerializeField] Sprite itemImgDango;

	bool isKeyDropToDoor = false;

	bool isUsedDango = false;
	bool isSceneChanged = false;
	bool isDrinking = false;
	bool isSittingOtu = false;
	bool canTapDoor;
	bool isDoorOpened = false;
	bool hasKey = false;
	/// <summary>
	/// This counts finished drinks. It is 0 before the first drink, 1 after it and 2 once the dango
	/// is given, and at 2 doTea does nothing.
	/// </summary>
	int teaCount = 0;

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

	void Update()
	{
		OnCheckOtu();
	}

	public void OnCheckOtu()
	{
		// This runs every frame. isSceneChanged turns true only on a frame where the dango is used
		// and hIndex is not 1. Example: using the dango while on page 1 does nothing, scrolling
		// away sets the flag, and returning to page 1 calls doOtuToDango. After that it repeats
		// the same swap each frame.
		if(snapScroll.hIndex == 1 && isUsedDango){
			if(isSceneChanged){
				doOtuToDango();
			}
		}else{
				if(isUsedDango && snapScroll.hIndex != 1){
				isSceneChanged = true;
			}
		}
	}

	void doOtuToDango(){
		// isSittingOtu makes OnTapChabudai stop starting doGO2, and canTapDoor lets onTapDoor
		// respond.
		isSittingOtu = true;
		obj_otubone.SetActive(false);
		obj_tubone4.SetActive(true);
		canTapDoor = true;
	}

	public void OnTapLocker(){
		// gameOverlap is switched on and not switched off here, because doGO1 always ends by
		// starting the game over.
		gameOverlap.SetActive(true);

		SoundControl.Instance.playSE("s_locker", false);
		obj_locker.GetComponent<Image>().sprite = img_locker_open;

		StartCoroutine(doGO1());
	}

	IEnumerator doGO1()
	{
		obj_boss17.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		SoundControl.Instance.playSE("s_ex", false);
		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (1, 1f));
	}

	public void OnTapTubone(){
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE("s_ex", false);

		obj_otubone.SetActive(false);
		obj_otubone2.SetActive(true);

		StartCoroutine (gameOverManager.GetComponent<GameOverManager> ().doGameOver (2, 1f));

	}

	public void OnTapTea(){
		gameOverlap.SetActive (true);
		obj_tea.SetActive (false);
		SoundControl.Instance.playSE("s_get", false);
		itemManager.OnTappedItem("item/tea");
		itemManager.getItemPopup("m66_tea_pop");
	}

	public void OnTapChabudai(){
		// Once isSittingOtu is set, chabudai taps are ignored.
		if(!isSittingOtu){
			gameOverlap.SetActive(true);
			SoundControl.Instance.playSE("s_set", false);
			StartCoroutine(doGO2());
		}
	}

	IEnumerator doGO2(){
		obj_player5.SetActive(true);
		yield return new WaitForSeconds (0.5f);
		obj_otubone.SetActive(false);
		obj_otubone2.SetActive(true);
		SoundControl.Instance.playSE("s_ex", false);
		// obj_otubone2 moves to target_otu2's local y over 0.5 seconds, the same length as the
		// wait before doGameOver starts.
		LeanTween.moveLocalY(obj_otubone2, target_otu2.transform.localPosition.y, 0.5f);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(2,1f));
	}

	public void onTapBoss()
	{
		gameOverlap.SetActive(true);
		SoundControl.Instance.playSE("s_ex", false);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1,1f));

	}

	IEnumerator doGameOver3(){
		gameOverlap.SetActive(true);
		yield return new WaitForSeconds (1f);
		SoundControl.Instance.playSE("s_ex", false);
		StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(3,1f));
	}

	void OnUseTea(){
		// isDrinking blocks a second drop while a drink animation is running.
		if(isDrinking){
			return;
		}
		StartCoroutine(doTea());
	}

	IEnumerator doTea(){
		// On the first drink, the grandma shows sprite 4 for one second and then sprite 2, and the
		// overlay is lifted. On the second drink, she shows sprite 4 and then sprite 3, and the
		// dango popup follows after 0.5 seconds. The overlay stays on until onTapItemGetOk hides
		// it.
		if(teaCount == 0){
			isDrinking = true;
			gameOverlap.SetActive(true);
			obj_grandma.GetComponent<Image>().sprite = img_grandma4;

			SoundControl.Instance.playSE("s_drink", false);

			yield return new WaitForSeconds (1f);

			obj_grandma.GetComponent<Image>().sprite = img_grandma2;

			teaCount++;
			gameOverlap.SetActive(false);
			isDrinking = false;
		}else if(teaCount == 1){
			gameOverlap.SetActive(true);
			isDrinking = true;
			SoundControl.Instance.playSE("s_drink", false);
			obj_grandma.GetComponent<Image>().sprite = img_grandma4;

			yield return new WaitForSeconds (1f);

			obj_grandma.GetComponent<Image>().sprite = img_grandma3;

			yield return new WaitForSeconds (0.5f);
			SoundControl.Instance.playSE("s_get", false);
			itemManager.OnTappedItem("item/dango");
			itemManager.getItemPopup("m67_dango_pop");

			teaCount++;
			isDrinking = false;
		}
	}

	void OnUseDango(){
		SoundControl.Instance.playSE("s_set", false);
		obj_dango.SetActive(true);
		deleteItem("item/dango");
		// OnCheckOtu reads this flag every frame to start watching for the page change.
		isUsedDango = true;

	}


	public void OnKeyUse(){
		SoundControl.Instance.playSE("s_door_open", false);
		object_door.GetComponent<Image>().sprite = image_door_open;
		deleteItem("item/key");
		isKeyDropToDoor = true;
	}

	public void onTapDoor(){
		// canTapDoor is set only by doOtuToDango. The first tap shows the open door, and every
		// later tap starts doClear with 1 and the stage number.
		if(canTapDoor){

			if(!isDoorOpened){
				SoundControl.Instance.playSE("s_door_open", false);
				object_door.GetComponent<Image>().sprite = image_door_open;
				isDoorOpened = true;

			}else{

			StartCoroutine(clearManager.GetComponent<ClearManager> ().doClear(1,StageManager.Instance.StageNumber));

			}
		}
	}

	public void ItemUseAction(string self, string target, string tag, string targetTag){
		// Matching is by exact string, comparing the dragged item's tag with the target name
		// passed in by ActionManager.
		if(tag == "item/tea" && target == "obj_granma"){
			OnUseTea();
		}else if(tag == "item/dango" && target == "obj_chabu"){
			OnUseDango();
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
		// Only tea and dango have display cases here. Indices past 4 reuse item5.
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


			if(item.activeSelf && itemManager.itemList[i] == "ITEM_NONE"){
				item.SetActive(false);

			}else if(itemManager.itemList[i] == "item/tea"){
				item.GetComponent<Image>().sprite = itemImgTea;
				item.tag = "item/tea";
				item.SetActive(true);

			}else if(itemManager.itemList[i] == "item/dango"){
				item.GetComponent<Image>().sprite = itemImgDango;
				item.tag = "item/dango";
				item.SetActive(true);

			}
		}
	}

	//指定のオブジェクトをアイテムリストにアイテムを追加する
	void addItem(string item){
		// The first "ITEM_NONE" entry is filled, and the list is appended to only when no empty
		// slot exists.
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
		// Every matching entry becomes "ITEM_NONE" without removing it, so the list length and
		// other slots stay the same.
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(item == itemManager.itemList[i]){
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
