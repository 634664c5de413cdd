using UnityEngine;
using UnityEngine.UI;

public class ItemCollectRate : MonoBehaviour
{

    [SerializeField]
    Text itemRatio;

    ItemManager itemManager;

    void Awake()
    {
        if (itemManager == null)
        {
            // Needs an object named "Manager" with an ItemManager in the scene.
            itemManager = GameObject.Find("Manager").GetComponent<ItemManager>();
        }
    }


    /// <summary>
    /// 表示
    /// </summary>
    private void OnEnable()
    {
        // Items are out of 32, e.g. 16 gives 50%, and 31 gives 96.875 truncated to 96.
        float ret = (float)itemManager.getItemCount()/ Const.ITEM_MAX * 100f;

        int per = (int)ret;
        // Keeps the shown value within 0 to 100.
        if (per > 100)
        {
            per = 100;
        }
        if (per < 0)
        {
            per = 0;
        }
        itemRatio.text = per + "%";
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
