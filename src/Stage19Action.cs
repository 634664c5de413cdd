/*
 * Handles another stage's taps and item drops with the same pickup, popup and item-bar scheme as
 * Stage18Action. Items come from two lockers, are confirmed in onTapItemGetOk and are stored in
 * ItemManager.itemList. Progress runs in order: the pump on obj_pond steps the pond through four
 * sprites and shows obj_kame, the net on obj_kame takes it, and item/kame on obj_suisou moves the
 * keeper away and enables the door. Tapping the pond before pumping, obj_kame itself or the boss
 * starts a game over, each with its own id. Once enabled, the door needs two taps, one to open and
 * one to clear.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

/**
 *  ゲームロジック
 **/

 public class Stage19Action : MonoBehaviour {

     [SerializeField]
     private GameObject   object_door;
     [SerializeField]
     private GameObject   obj_boss;
     [SerializeField]
     private GameObject   obj_locker1;
     [SerializeField]
     private GameObject   obj_locker2;
     [SerializeField]
     private GameObject   obj_net;
     [SerializeField]
     private GameObject   obj_pump;
     [SerializeField]
     private GameObject   obj_pond;
     [SerializeField]
     private GameObject   obj_kame;
     [SerializeField]
     private GameObject   obj_suisou;
     [SerializeField]
     private GameObject   obj_player;
     [SerializeField]
     private GameObject   obj_keeper;
     [SerializeField]
     private GameObject   obj_keeper2;
     [SerializeField]
     private GameObject   obj_keeper3;
     /// <summary>
     /// Only its localPosition is used, as the end point of obj_keeper2's tween in doKeeper.
     /// </summary>
     [SerializeField]
     private GameObject   target_keeper2;

     [SerializeField]
     private Sprite image_door_open;
     [SerializeField]
     private Sprite image_locker_open;
     [SerializeField]
     private Sprite image_locker_close;
     [SerializeField]
     private Sprite image_wide_locker_open;
     [SerializeField]
     private Sprite image_wide_locker_close;
     [SerializeField]
     private Sprite image_pond2;
     [SerializeField]
     private Sprite image_pond3;
     [SerializeField]
     private Sprite image_pond4;
     [SerializeField]
     private Sprite image_pond5;
     [SerializeField]
     private Sprite image_suisou2;
     [SerializeField]
     private Sprite image_boss2;
     [SerializeField]
     private Sprite itemImgKame;
     [SerializeField]
     private Sprite itemImgNet;
     [SerializeField]
     private Sprite itemImgPump;

     private bool isKeyDropToDoor;
     private bool isLocker1Opened;
     private bool isLocker2Opened;
     /// <summary>
     /// Keep an item taken from a locker from reappearing when that locker is reopened.
     /// </summary>
     private bool hasNet;
     private bool hasPump;
     /// <summary>
     /// Set in doKeeper's tween callback; until then onTapDoor ignores taps.
     /// </summary>
     private bool canTapDoor;
     private bool isDoorOpened;
     /// <summary>
     /// Set at the end of doPump; after that OnTapPond returns at once.
     /// </summary>
     private bool isPumped;

     [SerializeField]
     private  GameObject gameOverlap;

     [SerializeField]
     ItemManager itemManager;

     [SerializeField]
     private GameObject clearManager;

     [SerializeField]
     private GameObject gameOverManager;

     [SerializeField]
     private SnapScrollRect snapScroll;

     /// <summary>
     /// Same StageManager setup as Stage18Action: a StageManager object is created only when the
     /// singleton has no instance.
     /// </summary>
     public void Awake(){
         if(SingletonMonoBehaviour<StageManager>.Instance == null){
             var obj = new GameObject("StageManager");
             obj.AddComponent<StageManager>();
         }
     }

     /// <summary>
     /// Removes the drop handler from the Manager-tagged object, if one exists.
     /// </summary>
     void OnDisable() {
         GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
         if(manager != null){
             manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
         }
     }

     /// <summary>
     /// Adds ItemUseAction to the Manager-tagged object's ActionManager, if one exists.
     /// </summary>
     void OnEnable()
     {
         GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
         if(manager != null){
             manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
         }
     }

     /// <summary>
     /// Before pumping this is a failure path. The player figure appears and tilts to -35 degrees
     /// over 0.2 s after a 0.5 s delay. When the tween completes it starts game over 17 with 1f.
     /// </summary>
     public void OnTapPond(){
         if(isPumped){
             return;
         }
         gameOverlap.SetActive(true);
         obj_player.SetActive(true);
         SoundControl.Instance.playSE("s_ex", false);

         LeanTween.rotateZ(obj_player, -35f, 0.2f).setDelay(0.5f).setOnComplete(()=>{
             StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(17, 1f));
         });

     }
     public void OnTapNet(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_net.SetActive(false);
         hasNet = true;
         itemManager.OnTappedItem("item/fishingnet");
         itemManager.getItemPopup("m111_fishing_pop");
     }
     /// <summary>
     /// Tapping obj_kame directly ends the game with id 8; it can only be taken by dropping the net
     /// on it.
     /// </summary>
     public void OnTapKame(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_bite", false);
         StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(8, 1f));
     }
     public void OnTapPump(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_pump.SetActive(false);
         hasPump = true;
         itemManager.OnTappedItem("item/pump");
         itemManager.getItemPopup("m116_pump_pop");
     }

     /// <summary>
     /// id 0 toggles the locker holding the net, and id 1 the wide locker holding the pump. Any
     /// other id only plays the sound.
     /// </summary>
     public void OnTapLocker(int id){
         SoundControl.Instance.playSE("s_locker", false);
         if(id == 0){
             if(!isLocker1Opened){
                 obj_locker1.GetComponent<Image>().sprite = image_locker_open;
                 isLocker1Opened = true;
                 obj_net.SetActive(!hasNet);
             }else{
                 obj_locker1.GetComponent<Image>().sprite = image_locker_close;
                 isLocker1Opened = false;
                 obj_net.SetActive(false);
             }
         }
         else if(id == 1){
             if(!isLocker2Opened){
                 obj_locker2.GetComponent<Image>().sprite = image_wide_locker_open;
                 isLocker2Opened = true;
                 obj_pump.SetActive(!hasPump);
             }else{
                 obj_locker2.GetComponent<Image>().sprite = image_wide_locker_close;
                 isLocker2Opened = false;
                 obj_pump.SetActive(false);
             }
         }
     }

     public void onTapLockedDoor(){
         if(!isKeyDropToDoor){
             SoundControl.Instance.playSE("s_dont_open", false);
         }
         else{
             StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(5, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
         }
     }
     /// <summary>
     /// Always a failure: the boss sprite changes and game over 1 starts.
     /// </summary>
     public void onTapBoss(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_ex", false);
         obj_boss.GetComponent<Image>().sprite = image_boss2;
         StartCoroutine(gameOverManager.GetComponent<GameOverManager>().doGameOver(1, 1f));
     }

     /// <summary>
     /// Dispatches on dropped tag and target name: pump on obj_pond, net on obj_kame, item/kame on
     /// obj_suisou. Other pairs do nothing.
     /// </summary>
     public void ItemUseAction(string self, string target, string tag, string targetTag)
     {
         if( tag == "item/pump" && target == "obj_pond" ) {
             OnUsePump();
         }
         else if( tag == "item/fishingnet" && target == "obj_kame" ) {
             OnUseNet();
         }
         else if( tag == "item/kame" && target == "obj_suisou" ) {
             OnUseKame();
         }
     }

     /// <summary>
     /// Takes item/kame out of the bar, changes the obj_suisou sprite and hands off to doKeeper,
     /// which lowers the overlap raised here.
     /// </summary>
     private void OnUseKame(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_set", false);
         deleteItem("item/kame");
         obj_suisou.GetComponent<Image>().sprite = image_suisou2;
         StartCoroutine(doKeeper());
     }

     /// <summary>
     /// After 0.2 s the keeper is swapped for obj_keeper2, which moves to target_keeper2 over 0.5
     /// s. On arrival obj_keeper3 replaces it, the door becomes tappable and the overlap drops,
     /// about 0.7 s in all.
     /// </summary>
     IEnumerator doKeeper(){
         yield return new WaitForSeconds(0.2f);
         obj_keeper.SetActive(false);
         obj_keeper2.SetActive(true);
         LeanTween.moveLocal(obj_keeper2, target_keeper2.transform.localPosition, 0.5f).setOnComplete(()=>{
             SoundControl.Instance.playSE("s_set", false);
             obj_keeper2.SetActive(false);
             obj_keeper3.SetActive(true);
             canTapDoor = true;
             gameOverlap.SetActive(false);
         });
     }

     /// <summary>
     /// Ignored until canTapDoor is set. The first tap opens the door image, and every later tap
     /// starts doClear with 9 and the stage number.
     /// </summary>
     public void onTapDoor(){
         if(canTapDoor){
             if(!isDoorOpened){
                 SoundControl.Instance.playSE("s_door_open", false);
                 object_door.GetComponent<Image>().sprite = image_door_open;
                 isDoorOpened = true;
             }else{
                 StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(9, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
             }
         }
     }
     /// <summary>
     /// The net stays in the bar; only obj_kame is hidden and offered as a new item through the
     /// popup.
     /// </summary>
     private void OnUseNet(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_kame.SetActive(false);
         itemManager.OnTappedItem("item/kame");
         itemManager.getItemPopup("m122_snapping_pop");
     }

     /// <summary>
     /// Removes the pump from the bar and starts doPump, which lowers the overlap when it finishes.
     /// </summary>
     private void OnUsePump(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_pump", false);
         deleteItem("item/pump");
         StartCoroutine(doPump());
     }
     /// <summary>
     /// Pond sprites change at 0, 0.5, 1.0 and 1.5 s. On the last frame obj_kame is shown, isPumped
     /// is set and input is released.
     /// </summary>
     IEnumerator doPump(){
         obj_pond.GetComponent<Image>().sprite = image_pond2;
         yield return new WaitForSeconds(0.5f);
         obj_pond.GetComponent<Image>().sprite = image_pond3;
         yield return new WaitForSeconds(0.5f);
         obj_pond.GetComponent<Image>().sprite = image_pond4;
         yield return new WaitForSeconds(0.5f);
         obj_pond.GetComponent<Image>().sprite = image_pond5;
         obj_kame.SetActive(true);
         isPumped = true;
         gameOverlap.SetActive(false);
     }

     /// <summary>
     /// This stage has no combination step, so the overlap always drops once the item is stored.
     /// </summary>
     public void onTapItemGetOk(){
         SoundControl.Instance.playSE("s_OK", false);
         itemManager.hideItemPop();
         addItem(itemManager.tappedItem);
         itemManager.ResetAllItemPos();
         gameOverlap.SetActive(false);
     }

     /// <summary>
     /// Same slot mapping as Stage18Action, but only pump, net and kame names are drawn; any other
     /// name leaves its slot unchanged.
     /// </summary>
     private void ResetItemList(){
         GameObject item = itemManager.item1;
         for(int i = 0; i < itemManager.itemList.Count; i++){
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
                 continue;
             }
             if(itemManager.itemList[i] == "item/pump"){
                 item.GetComponent<Image>().sprite = itemImgPump;
                 item.tag = "item/pump";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/fishingnet"){
                 item.GetComponent<Image>().sprite = itemImgNet;
                 item.tag = "item/fishingnet";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/kame"){
                 item.GetComponent<Image>().sprite = itemImgKame;
                 item.tag = "item/kame";
                 item.SetActive(true);
             }
         }
     }

     /// <summary>
     /// Reuses the first ITEM_NONE entry, or appends when there is none, then redraws.
     /// </summary>
     private void addItem(string item){
         bool added = false;
         for(int i=0; i < itemManager.itemList.Count; i++){
             if(itemManager.itemList[i] != null && itemManager.itemList[i] == "ITEM_NONE"){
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
     /// <summary>
     /// Marks each matching entry ITEM_NONE so the other items keep their slots, then redraws.
     /// </summary>
     private void deleteItem(string item){
         for(int i=0; i < itemManager.itemList.Count; i++){
             if(item == itemManager.itemList[i]){
                 itemManager.itemList[i] = "ITEM_NONE";
             }
         }
         ResetItemList();
     }
 }
