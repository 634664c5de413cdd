/*
 * Drives scenes through Play command strings and checks either the lines each call returns or the
 * state of objects found in the scene afterwards. The splash tests time its fade by waiting set
 * spans. The screen-fit theory loads each component twice through Shift: once on a 1080x1920
 * screen as the baseline and once on the tested screen. The swipe tests read SnapScrollRect.hIndex
 * after every swipe through Pages.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash, the fit to the screen and the swipes between pages.</summary>
public class ScreenTests : SceneTest
{
	[Fact]
	public void SplashFadesInAndOutOnceThenStaysHidden()
	{
		Play("load SplashManager; tap FadeIn");
		// 2.86 seconds covers both alpha steps but not the hide, which comes in the next 0.02
		// seconds, so the hide lands between 2.86 and 2.88 seconds after FadeIn.
		List<string> lines = Play("wait 2.86");
		Assert.Equal(new[] { "panelSplash alpha 0.01 → 1", "panelSplash alpha 1 → 0.3" }, lines);
		Assert.Equal(new[] { "hide canvasSplash" }, Play("wait 0.02"));

		// A second load after the fade has run hides the canvas at once, with no alpha lines, so
		// the fade does not repeat.
		Assert.Equal(new[] { "scene SplashManager", "hide canvasSplash" }, Play("load SplashManager"));
	}

	[Fact]
	public void SplashHideHidesAtOnce()
	{
		Play("load SplashManager");
		Assert.Equal(new[] { "hide canvasSplash" }, Play("tap hide"));
	}

	/// <summary>Narrower than 9:16 matches width; SafeArea shifts below 9:19; SafeAreaItems past 2.15:1 either way.</summary>
	[Theory]
	[InlineData(1080, 2400, 0f, 157f * 1334 / 2400, 72f * 1334 / 2400)]
	[InlineData(1080, 1920, 1f, 0f, 0f)]
	[InlineData(1125, 2436, 0f, 157f * 1334 / 2436, 72f * 1334 / 2436)]
	[InlineData(2436, 1125, 1f, 0f, 72f * 1334 / 1125)]
	public void ScreenFitDependsOnTheScreensShape(int width, int height, float match, float safeAreaShift, float itemsShift)
	{
		// A match of 0 follows width and 1 follows height. For 1080x2400, SafeArea is expected to
		// move 157*1334/2400, about 87.27, and the items 72*1334/2400, about 40.02.
		Play("screen " + width + " " + height + "; load CanvasScreenAutoFix");
		Assert.Equal(match, GameObject.Find("CanvasScreenAutoFix").GetComponent<CanvasScaler>().matchWidthOrHeight);
		// Compared to three decimal places, since the expected shifts are fractional.
		Assert.Equal(safeAreaShift, Shift(width, height, "SafeArea"), 3);
		Assert.Equal(itemsShift, Shift(width, height, "SafeAreaItems"), 3);
	}

	/// <summary>How far the component moved its element down on that screen, against a 1080x1920 one.</summary>
	float Shift(int width, int height, string component)
	{
		Play("screen 1080 1920; load " + component);
		float unmoved = GameObject.Find(component).GetComponent<RectTransform>().anchoredPosition.y;
		Play("screen " + width + " " + height + "; load " + component);
		// A positive result means the element's y fell, so it moved down.
		return unmoved - GameObject.Find(component).GetComponent<RectTransform>().anchoredPosition.y;
	}

	[Fact]
	public void StageSelectSwipesBetweenThreePagesUntilAStageIsChosen()
	{
		Play("load SelectStageSwipe");
		// Pages run 0 to 2 and stay there at either end. A swipe of 100 across and 300 down leaves
		// page 1 unchanged, while -300 with 100 vertical still turns the page.
		Assert.Equal(new[] { 1, 2, 2, 1, 1, 0, 0 }, Pages("swipe -300 0", "swipe -300 100", "swipe -300 0", "swipe 300 0", "swipe 100 -300", "swipe 300 0", "swipe 300 0"));
		Play("select 5");
		// Once stage 5 is selected, a swipe no longer turns the page.
		Assert.Equal(new[] { 0 }, Pages("swipe -300 0"));
	}

	[Fact]
	public void ItemLibrarySwipesBetweenFourPages()
	{
		Play("load ItemLibrarySwipe");
		// With four pages the index stops at 3, then one rightward swipe returns to 2.
		Assert.Equal(new[] { 1, 2, 3, 3, 2 }, Pages("swipe -300 0", "swipe -300 0", "swipe -300 0", "swipe -300 0", "swipe 300 0"));
	}

	[Fact]
	public void PageMarkersShowTheCurrentPage()
	{
		Color dim = new Color(0.2588235f, 0.2588235f, 0.2588235f, 0.5529412f);
		Play("load PageNation");
		// The current marker is white at full alpha and the other markers use the dim color.
		Assert.Equal(new[] { Color(1f), dim, dim }, Markers());
		Play("page 2");
		Assert.Equal(new[] { dim, dim, Color(1f) }, Markers());
	}

	static Color Color(float value)
	{
		return new Color(value, value, value, value);
	}

	static Color[] Markers()
	{
		return new[] { 0, 1, 2 }.Select(i => GameObject.Find("pages[" + i + "]").GetComponent<Image>().color).ToArray();
	}

	List<int> Pages(params string[] swipes)
	{
		List<int> pages = new List<int>();
		foreach (string swipe in swipes)
		{
			Play(swipe);
			pages.Add(GameObject.Find("Scroll View").GetComponent<SnapScrollRect>().hIndex);
		}
		return pages;
	}
}
