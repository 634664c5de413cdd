/*
 * Drives one stage's taps and item drops. Tap handlers open containers and pick up items, and
 * drops onto scene objects are routed through ItemUseAction. The stage clears when the locked door
 * is tapped after the key has been used on it. Each pickup raises gameOverlap, hides the scene
 * object and opens an item popup. The popup's OK handler, onTapItemGetOk, then writes the item
 * into ItemManager.itemList and redraws the item-bar slots. Holding both lenses and the frame
 * turns them into 3D glasses, and using the glasses on the seated boss plays a timed animation.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

/**
 *  ゲームロジック
 **/

 public class Stage18Action : MonoBehaviour {

     /// <summary>
     /// Door image that OnKeyUse switches to image_door_open; onTapLockedDoor does not read it and
     /// relies on isKeyDropToDoor instead.
     /// </summary>
     [SerializeField]
     private GameObject   object_door;
     [SerializeField]
     private GameObject   obj_boss;
     [SerializeField]
     private GameObject   obj_locker1;
     [SerializeField]
     private GameObject   obj_blue_lens;
     [SerializeField]
     private GameObject   obj_red_lens;
     [SerializeField]
     private GameObject   obj_frame;
     [SerializeField]
     private GameObject   obj_open_shelf_up;
     [SerializeField]
     private GameObject   obj_open_shelf_mid;
     [SerializeField]
     private GameObject   obj_open_shelf_down;
     [SerializeField]
     private GameObject   obj_shelf_root;
     [SerializeField]
     private GameObject   obj_box11;
     [SerializeField]
     private GameObject   obj_box12;
     [SerializeField]
     private GameObject   obj_box21;
     [SerializeField]
     private GameObject   obj_box22;
     [SerializeField]
     private GameObject   obj_box_dummy;
     [SerializeField]
     private GameObject   obj_poster;
     [SerializeField]
     private GameObject   obj_boss_sit;
     [SerializeField]
     private GameObject   obj_anim9;
     [SerializeField]
     private GameObject   obj_dragon;
     [SerializeField]
     private GameObject   obj_anim_boss;
     [SerializeField]
     private GameObject   obj_chair;
     [SerializeField]
     private GameObject   obj_key;
     [SerializeField]
     private GameObject   obj_drink;
     [SerializeField]
     private Sprite image_door_open;
     [SerializeField]
     private Sprite image_locker_open;
     [SerializeField]
     private Sprite image_locker_close;
     [SerializeField]
     private Sprite image_poster2;
     [SerializeField]
     private Sprite itemImgKey;
     [SerializeField]
     private Sprite itemImgBoss;
     [SerializeField]
     private Sprite itemImgBlue;
     [SerializeField]
     private Sprite itemImgRed;
     [SerializeField]
     private Sprite itemImgFrame;
     [SerializeField]
     private Sprite itemImg3Dglass;
     [SerializeField]
     private Sprite itemImgDrink;

     /// <summary>
     /// Open/closed toggles for the locker, the two boxes and the shelf; each tap on the matching
     /// object flips one of them.
     /// </summary>
     private bool isLocker1Opened;
     private bool isBox1Opened;
     private bool isBox2Opened;
     /// <summary>
     /// Set only by OnKeyUse; onTapLockedDoor clears the stage only once this is true.
     /// </summary>
     private bool isKeyDropToDoor;
     private bool isShelfOpened;
     /// <summary>
     /// Held flags: the lens and frame flags together trigger the 3D glasses combination in
     /// onTapItemGetOk, and hasBlue and hasDrink keep a taken item from showing again when its
     /// container is reopened.
     /// </summary>
     private bool hasBlue;
     private bool hasRed;
     private bool hasFrame;
     private bool has3DGlass;
     private bool hasDrink;
     private bool isSceneChanged;
     private bool canTapDoor;
     private bool isDoorOpened;

     /// <summary>
     /// Raised at the start of each pickup or scripted sequence and lowered when the popup is
     /// confirmed or the sequence finishes.
     /// </summary>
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

     [SerializeField]
     private DrinkManager drinkManager;

     /// <summary>
     /// Set when doAnim9 starts and never cleared, so Update keeps resizing the animated images
     /// from then on.
     /// </summary>
     private bool     isAnim9start;

     /// <summary>
     /// Adds a GameObject with a StageManager when the singleton reports no instance, before
     /// onTapLockedDoor reads its StageNumber.
     /// </summary>
     public void Awake(){
         if(SingletonMonoBehaviour<StageManager>.Instance == null){
             var obj = new GameObject("StageManager");
             obj.AddComponent<StageManager>();
         }
     }

     /// <summary>
     /// Unregisters the drop handler from the object tagged Manager, using a delegate built on the
     /// same ItemUseAction method that OnEnable added; with no such object nothing happens.
     /// </summary>
     void OnDisable() {
         GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
         if(manager != null){
             manager.GetComponent<ActionManager>().RemoveAction(new ActionManager.ItemDropAction(ItemUseAction));
         }
     }

     /// <summary>
     /// Registers ItemUseAction so drops of bar items onto scene objects reach this stage. The
     /// drink panel is hidden on every enable.
     /// </summary>
     void OnEnable()
     {
         GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
         if(manager != null){
             manager.GetComponent<ActionManager>().AddAction(new ActionManager.ItemDropAction(ItemUseAction));
         }
         drinkManager.HidePanel();
     }

     /// <summary>
     /// Pickup pattern shared by the tap handlers below: raise the overlap, hide the scene object,
     /// set the held flag, record the name in itemManager and show its popup. The item only enters
     /// the bar when onTapItemGetOk runs.
     /// </summary>
     public void OnTapDrink(){
         gameOverlap.SetActive(true);
         obj_drink.SetActive(false);
         SoundControl.Instance.playSE("s_get", false);
         hasDrink = true;
         itemManager.OnTappedItem("item/drink");
         itemManager.getItemPopup("m15_drink_pop");
     }
     /// <summary>
     /// Sets no held flag; the boss figure only matters later as the item/boss18 tag matched in
     /// ItemUseAction.
     /// </summary>
     public void OnTapBoss(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_boss.SetActive(false);
         itemManager.OnTappedItem("item/boss18");
         itemManager.getItemPopup("c55_boss18_pop");
     }
     public void OnTapBlueLens(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_blue_lens.SetActive(false);
         hasBlue = true;
         itemManager.OnTappedItem("item/bluelens");
         itemManager.getItemPopup("m104_lens2_pop");
     }
     public void OnTapRedLens(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_red_lens.SetActive(false);
         hasRed = true;
         itemManager.OnTappedItem("item/redlens");
         itemManager.getItemPopup("m103_lens1_pop");
     }
     public void OnTapFrame(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_get", false);
         obj_frame.SetActive(false);
         hasFrame = true;
         itemManager.OnTappedItem("item/frame");
         itemManager.getItemPopup("m102_frame_pop");
     }


     /// <summary>
     /// Swaps between obj_box11 and obj_box12 on every tap.
     /// </summary>
     public void OnTapBox1(){
         SoundControl.Instance.playSE("s_open", false);
         if(!isBox1Opened){
             obj_box11.SetActive(false);
             obj_box12.SetActive(true);
             isBox1Opened = true;
         }else{
             obj_box11.SetActive(true);
             obj_box12.SetActive(false);
             isBox1Opened = false;
         }
     }

     /// <summary>
     /// Opening shows the drink only while hasDrink is false, so a taken drink stays gone. Closing
     /// always hides the drink and obj_box_dummy.
     /// </summary>
     public void OnTapBox2(){
         SoundControl.Instance.playSE("s_open", false);
         if(!isBox2Opened){
             obj_box21.SetActive(false);
             obj_box22.SetActive(true);
             obj_drink.SetActive(!hasDrink);
             obj_box_dummy.SetActive(true);
             isBox2Opened = true;
         }else{
             obj_box21.SetActive(true);
             obj_box22.SetActive(false);
             obj_drink.SetActive(false);
             obj_box_dummy.SetActive(false);
             isBox2Opened = false;
         }
     }

     /// <summary>
     /// The blue lens appears on opening only if it has not been picked up; closing hides it either
     /// way.
     /// </summary>
     public void OnTapLocker(){
         SoundControl.Instance.playSE("s_locker", false);
         if(!isLocker1Opened){
             obj_locker1.GetComponent<Image>().sprite = image_locker_open;
             isLocker1Opened = true;
             if(!hasBlue){
                 obj_blue_lens.SetActive(true);
             }
         }else{
             obj_locker1.GetComponent<Image>().sprite = image_locker_close;
             isLocker1Opened = false;
             obj_blue_lens.SetActive(false);
         }
     }

     /// <summary>
     /// id picks the panel: 0 up, 1 mid, 2 down, and any other id opens obj_shelf_root with no
     /// panel shown. While a shelf is open the next call closes everything whatever its id, so
     /// OnTapShelfs(0) then OnTapShelfs(2) leaves all shelves shut.
     /// </summary>
     public void OnTapShelfs(int id){
         SoundControl.Instance.playSE("s_open", false);
         if(!isShelfOpened){
             isShelfOpened = true;
             obj_shelf_root.SetActive(true);
             if(id == 0){
                 obj_open_shelf_up.SetActive(true);
                 obj_open_shelf_mid.SetActive(false);
                 obj_open_shelf_down.SetActive(false);
             }else if (id == 1){
                 obj_open_shelf_up.SetActive(false);
                 obj_open_shelf_mid.SetActive(true);
                 obj_open_shelf_down.SetActive(false);
             }else if (id == 2){
                 obj_open_shelf_up.SetActive(false);
                 obj_open_shelf_mid.SetActive(false);
                 obj_open_shelf_down.SetActive(true);
             }
         }else{
             isShelfOpened = false;
             obj_open_shelf_up.SetActive(false);
             obj_open_shelf_mid.SetActive(false);
             obj_open_shelf_down.SetActive(false);
             obj_shelf_root.SetActive(false);
         }
     }

     /// <summary>
     /// Closes unconditionally, giving the same end state as the close branch of OnTapShelfs.
     /// </summary>
     public void OnTapOpenedShelf(){
         SoundControl.Instance.playSE("s_open", false);
         isShelfOpened = false;
         obj_open_shelf_up.SetActive(false);
         obj_open_shelf_mid.SetActive(false);
         obj_open_shelf_down.SetActive(false);
         obj_shelf_root.SetActive(false);
     }

     /// <summary>
     /// Reached through ItemUseAction when the key is dropped on Image_door. It takes the key out
     /// of the bar and arms the door for onTapLockedDoor.
     /// </summary>
     public void OnKeyUse(){
         SoundControl.Instance.playSE("s_door_open", false);
         object_door.GetComponent<Image>().sprite = image_door_open;
         deleteItem("item/key");
         isKeyDropToDoor = true;
     }

     /// <summary>
     /// The key is not deactivated: its Image is made fully transparent and stops being a raycast
     /// target, so it can no longer be tapped.
     /// </summary>
     public void OnTapKey(){
         gameOverlap.SetActive(true);
         obj_key.GetComponent<Image>().color = new Color(1f,1f,1f, 0.0f);
         obj_key.GetComponent<Image>().raycastTarget = false;
         SoundControl.Instance.playSE("s_get", false);
         itemManager.OnTappedItem("item/key");
         itemManager.getItemPopup("m05_key_pop");
     }
     /// <summary>
     /// Without the key only a refusal sound plays. After OnKeyUse each tap starts
     /// ClearManager.doClear with 1 and the current stage number.
     /// </summary>
     public void onTapLockedDoor(){
         if(!isKeyDropToDoor){
             SoundControl.Instance.playSE("s_dont_open", false);
         }
         else{
             StartCoroutine(clearManager.GetComponent<ClearManager>().doClear(1, SingletonMonoBehaviour<StageManager>.Instance.StageNumber));
         }
     }
     /// <summary>
     /// Removes the glasses, hides the seated boss and the chair, swaps the poster and starts
     /// doAnim9. The overlap raised here is lowered only when doAnim9 ends.
     /// </summary>
     public void On3dGlassUse(){
         gameOverlap.SetActive(true);
         SoundControl.Instance.playSE("s_set", false);
         deleteItem("item/3dglass");
         obj_boss_sit.SetActive(false);
         obj_chair.SetActive(false);
         obj_poster.GetComponent<Image>().sprite = image_poster2;
         StartCoroutine(doAnim9());
     }

     /// <summary>
     /// Timeline: the animation object shows at 0 s, the fire sound plays at 2.62 s, and the boss
     /// sound plays at 3.82 s (2.62 + 1.2), when the overlap also drops.
     /// </summary>
     IEnumerator doAnim9(){
         obj_anim9.SetActive(true);
         isAnim9start = true;
         yield return new WaitForSeconds(2.62f);
         SoundControl.Instance.playSE("s_KaijyuFire", false);
         yield return new WaitForSeconds(1.2f);
         SoundControl.Instance.playSE("s_boss", false);
         gameOverlap.SetActive(false);
     }
     /// <summary>
     /// After the animation starts, both animated images are reset to their current sprite's native
     /// size every frame.
     /// </summary>
     void Update(){
         if(isAnim9start){
             obj_dragon.GetComponent<Image>().SetNativeSize();
             obj_anim_boss.GetComponent<Image>().SetNativeSize();
         }
     }

     public void OnBossUse(){
         SoundControl.Instance.playSE("s_set", false);
         obj_boss_sit.SetActive(true);
         deleteItem("item/boss18");
     }
     /// <summary>
     /// Matches the dropped item's tag with the target's name: key on Image_door, item/boss18 on
     /// obj_chair, glasses on obj_boss_sit, which OnBossUse shows. Any other pair does nothing.
     /// </summary>
     public void ItemUseAction(string self, string target, string tag, string targetTag)
     {
         if( tag == "item/key" && target == "Image_door" ) {
             OnKeyUse();
         }
         else if( tag == "item/boss18" && target == "obj_chair" ) {
             OnBossUse();
         }
         else if( tag == "item/3dglass" && target == "obj_boss_sit" ) {
             On3dGlassUse();
         }
     }
     /// <summary>
     /// Confirms the popup by hiding it, adding itemManager.tappedItem to the bar and resetting
     /// item positions.
     /// </summary>
     public void onTapItemGetOk(){
         SoundControl.Instance.playSE("s_OK", false);
         itemManager.hideItemPop();
         addItem(itemManager.tappedItem);
         itemManager.ResetAllItemPos();
         // This runs after the picked item is already in the bar. Once both lenses and the frame
         // have been picked up, all three are removed and the 3D glasses popup opens. The glasses
         // reach the bar when that popup's OK calls this method again, which lowers the overlap.
         // has3DGlass is set first so the second call does not combine again.
         if(hasBlue && hasRed && hasFrame && !has3DGlass){
             gameOverlap.SetActive(true);
             has3DGlass = true;
             SoundControl.Instance.playSE("s_get", false);
             deleteItem("item/bluelens");
             deleteItem("item/redlens");
             deleteItem("item/frame");
             itemManager.OnTappedItem("item/3dglass");
             itemManager.getItemPopup("m105_3dglasses_pop");
         }else{
             gameOverlap.SetActive(false);
         }

         // The combination branch replaces tappedItem with item/3dglass before this check, so the
         // drink hook fires only when the drink's own popup is confirmed.
         if(itemManager.tappedItem == "item/drink") drinkManager.OnGetDrink();
     }

     /// <summary>
     /// Redraws the bar from itemList. Indices 0 to 4 map to item1 to item5. Each known name gets
     /// its sprite and tag and is shown, and an ITEM_NONE entry hides an active slot.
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


             // An ITEM_NONE entry whose slot is already hidden, and any name not listed below,
             // leaves the slot unchanged.
             if(item.activeSelf && itemManager.itemList[i] == "ITEM_NONE"){
                 item.SetActive(false);
                 continue;
             }
             if(itemManager.itemList[i] == "item/key"){
                 item.GetComponent<Image>().sprite = itemImgKey;
                 item.tag = "item/key";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/boss18"){
                 item.GetComponent<Image>().sprite = itemImgBoss;
                 item.tag = "item/boss18";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/bluelens"){
                 item.GetComponent<Image>().sprite = itemImgBlue;
                 item.tag = "item/bluelens";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/redlens"){
                 item.GetComponent<Image>().sprite = itemImgRed;
                 item.tag = "item/redlens";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/frame"){
                 item.GetComponent<Image>().sprite = itemImgFrame;
                 item.tag = "item/frame";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/3dglass"){
                 item.GetComponent<Image>().sprite = itemImg3Dglass;
                 item.tag = "item/3dglass";
                 item.SetActive(true);
             }else if(itemManager.itemList[i] == "item/drink"){
                 item.GetComponent<Image>().sprite = itemImgDrink;
                 item.tag = "item/drink";
                 item.SetActive(true);
             }
         }
     }

     /// <summary>
     /// Fills the first ITEM_NONE entry so freed slots are reused before the list grows. For
     /// example, [key, ITEM_NONE, frame] plus redlens gives [key, redlens, frame]. With no free
     /// entry the item is appended.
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
     /// Replaces every matching entry with ITEM_NONE instead of removing it, so the other items
     /// keep their index and slot. A name not in the list changes nothing but still triggers a
     /// redraw.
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
