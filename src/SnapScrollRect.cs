/*
 * Jumps the content to a page, one screen size per page, then tells any PageNation.
 */
using UnityEngine;

/// <summary>
/// ページ単位で止まるスクロールビュー。hIndex が表示中のページ。
/// </summary>
public class SnapScrollRect : MonoBehaviour {

	public int hIndex;

	// ページを並べたコンテンツ
	[SerializeField]
	private RectTransform content;

	// h 番目（横）、v 番目（縦）のページへ
	public void ScrollTo (int h, int v) {
		hIndex = h;
		// Page 2 on a 1080-pixel-wide screen puts the content at x -2160.
		content.anchoredPosition = new Vector2 (-h * Screen.width, v * Screen.height);
		// シーンのページマーカーに知らせる
		PageNation pageNation = FindObjectOfType<PageNation> ();
		if (pageNation != null) {
			pageNation.onPageScrolled ();
		}
	}
}
