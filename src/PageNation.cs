/*
 * Colours a row of page indicator images so that the one whose index equals snapscroll.hIndex is
 * opaque white. Every other indicator is dark grey at about 55% alpha. This runs once in Awake and
 * again whenever onPageScrolled is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageNation : MonoBehaviour {

	[SerializeField]
	private GameObject[] pages;

	[SerializeField]
	private SnapScrollRect	snapscroll;

	private Color selectedColor = new Color(1,1,1,1);
	private Color disableColor = new Color(0.2588235f,0.2588235f,0.2588235f,0.5529412f);


	// Use this for initialization
	void Awake ()
	{
		int length = pages.Length;
		for(int i = 0; i < length; i++)
		{
			if(i == snapscroll.hIndex)
			{
				pages[i].GetComponent<Image>().color = selectedColor;
			}
			else
			{
				pages[i].GetComponent<Image>().color = disableColor;
			}
		}
	}

	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Call this after hIndex changes; every element of pages needs an Image component.
	/// </summary>
	public void onPageScrolled()
	{
		int length = pages.Length;
		for(int i = 0; i < length; i++)
		{
			if(i == snapscroll.hIndex)
			{
				pages[i].GetComponent<Image>().color = selectedColor;
			}
			else
			{
				pages[i].GetComponent<Image>().color = disableColor;
			}
		}

	}
}
