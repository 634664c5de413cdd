/*
 * Debug actions that rewrite saved progress in PlayerPrefs: wiping every key, marking scenes as
 * cleared, or removing the hint-shown flags so hints appear again.
 */
using UnityEngine;

public class DebugTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClearPrefs()
    {
        PlayerPrefs.DeleteAll();
    }

    public void AllClear()
    {
        // Writes CLEARED_SCENE_0 through CLEARED_SCENE_23 as 1, a fixed range of 24 indices.
        for (int i=0; i < 24; i++)
        {
            PlayerPrefs.SetInt("CLEARED_SCENE_" + (i), 1);
        }

    }


    public void hintClear()
    {
        // Removes only the listed hint flags, so other progress survives, unlike ClearPrefs.
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_1_1");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_1_2");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_2_1");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_2_2");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_3_1");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_3_2");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_4_1");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_4_2");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_4_3");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_5_1");
        PlayerPrefs.DeleteKey("HINT_SHOWED_STAGE_5_2");
        PlayerPrefs.DeleteKey("HINT_SHOWED_SP");
    }

}
