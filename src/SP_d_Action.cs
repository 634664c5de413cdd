/*
 * Plays a timed cutscene on enable and ends by fading out to the "ending" scene. Every step is
 * driven by fixed waits in doSpD. An explosion appears with the light switched off, the player
 * sprite turns left and right, and the boss is tweened in. Then a fade-out-in covers a scroll
 * change, two figures are tweened vertically, and the door opens and closes. While the component
 * is enabled, ItemUseAction is registered with the ActionManager tagged "Manager". Picked items
 * are stored in ItemManager's slot list, where "ITEM_NONE" marks an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SP_d_Action : MonoBehaviour {

	[SerializeField] GameObject obj_player1;
	[SerializeField] GameObject obj_boss1;
	[SerializeField] GameObject obj_boss1_target;
	[SerializeField] GameObject obj_door;
	[SerializeField] GameObject obj_light;
	[SerializeField] GameObject obj_ex;
	[SerializeField] GameObject obj_player_boss;
	[SerializeField] GameObject obj_player_boss11;
	[SerializeField] GameObject obj_player_boss21;
	[SerializeField] GameObject obj_player_boss11_target;
	[SerializeField] GameObject obj_player_boss21_target;

	[SerializeField] Sprite img_player_L;
	[SerializeField] Sprite img_player_R;
	[SerializeField] Sprite img_door_open;
	[SerializeField] Sprite img_door_close;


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
			// The new delegate equals the one added in OnEnable because delegates compare by
			// target and method.
			manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
		}
	}

	void OnEnable(){

		GameObject manager = GameObject.FindGameObjectWithTag("Manager");
		if(manager != null){
			manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
		}

		// This looping typing sound keeps playing until doSpD stops it after its first one-second
		// wait.
		SoundControl.Instance.playSE("s_typing2", true);

		StartCoroutine(doSpD());

	}

	IEnumerator doSpD(){
		
		gameOverlap.SetActive(true);
		yield return new WaitForSeconds(1f);


		// The explosion object is shown for 2 seconds and hidden again before the player starts
		// turning.
		obj_ex.SetActive(true);
		SoundControl.Instance.StopSE();

		obj_light.SetActive(false);
		SoundControl.Instance.playSE("s_ex", false);
			yield return new WaitForSeconds(2f);
			obj_ex.SetActive(false);

			obj_player1.GetComponent<Image>().sprite = img_player_R;
			yield return new WaitForSeconds(0.7f);
			obj_player1.GetComponent<Image>().sprite = img_player_L;
			yield return new WaitForSeconds(0.7f);
			obj_player1.GetComponent<Image>().sprite = img_player_R;
			yield return new WaitForSeconds(0.7f);
			obj_player1.GetComponent<Image>().sprite = img_player_L;

			obj_boss1.SetActive(true);
			// The boss slides for one second to obj_boss1_target's local x, and the following
			// 1-second wait lets that tween finish before the player turns right.
			LeanTween.moveLocalX(obj_boss1, obj_boss1_target.transform.localPosition.x, 1f);

			yield return new WaitForSeconds(1f);
			obj_player1.GetComponent<Image>().sprite = img_player_R;
			yield return new WaitForSeconds(3f);

			SceneFader.Instance.setFadeTarget(gameOverlap);
			// FadeOutIn is not awaited, so the 1-second wait below is the only thing that times
			// the scroll and sprite changes against the fade.
			SceneFader.Instance.FadeOutIn();

		yield return new WaitForSeconds(1f);

		snapScroll.ScrollTo(1,0);

		obj_player_boss.SetActive(true);

		obj_door.GetComponent<Image>().sprite = img_door_close;

			// Both tweens take 3 seconds, and the 5-second wait leaves 2 seconds after they finish
			// before the door sound.
			LeanTween.moveLocalY(obj_player_boss11, obj_player_boss11_target.transform.localPosition.y, 3f);
			LeanTween.moveLocalY(obj_player_boss21, obj_player_boss21_target.transform.localPosition.y, 3f);
			yield return new WaitForSeconds(5f);
			SoundControl.Instance.playSE("s_door_open", false);
			obj_door.GetComponent<Image>().sprite = img_door_open;
			yield return new WaitForSeconds(2f);
			// obj_player_boss is hidden while the door still shows open, and then the door sprite
			// closes with a second door sound.
			obj_player_boss.SetActive(false);

			obj_door.GetComponent<Image>().sprite = img_door_close;

			SoundControl.Instance.playSE("s_door_open", false);
			yield return new WaitForSeconds(2f);

		// Adding up the waits, this call comes about 19.1 seconds after doSpD starts: 1 + 2 + 3 ×
		// 0.7 + 1 + 3 + 1 + 5 + 2 + 2.
		SceneFader.Instance.FadeOutToScene("ending", 4f);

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
	/// Slot objects follow list indices, using item1 to item5 for indices 0 to 4 and item5 for any
	/// later index. A key slot only gets its tag set and is shown; no sprite is assigned here.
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
		// All matching entries become "ITEM_NONE" in place, so slot positions stay fixed.
		for(int i = 0; i<itemManager.itemList.Count; i++){
			if(item == itemManager.itemList[i]){
				itemManager.itemList[i] = "ITEM_NONE";
			}
		}
		ResetItemList();
	}
}
