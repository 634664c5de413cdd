/*
 * Buffers log messages in memory and shows them in a panel toggled by a button. The text is
 * rebuilt from the whole list only when the panel opens, so messages logged while it is open
 * appear after reopening.
 */
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;

public class GuiDebug : MonoBehaviour {

    // デバッグパネル
    [SerializeField]
    GameObject debugPanel;

    //  デバッグtext
    [SerializeField]
    Text debugText;

    //　メッセージリスト
    List<string> msgList = new List<string>();

    //　ボタンのコールバック
    public void onPushDebug()
    {
        if (debugPanel.activeSelf == false)
        {
            debugPanel.SetActive(true);
            debugText.text = "";
            for (int i=0; i < msgList.Count; i++)
            {
                debugText.text += msgList[i];
            }
        }
        else
        {
            debugPanel.SetActive(false);
        }
    }

    // ログ表示
    public void Log(string msg)
    {
        // The newline is added here so entries stay separated when concatenated for display.
        msgList.Add(msg + "\n");
    }

    // Use this for initialization
    void Awake () {

    }
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
