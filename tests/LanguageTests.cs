/*
 * Runs the LocalizeUtil scene under different LANG values and taps its getters. The fonts, sizes
 * and language checks are compared with the language the machine reports and with I2's current
 * language. Each test calls UseLanguage before loading, because it resets the engine.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using Xunit;

public class LanguageTests : SceneTest
{
	/// <summary>
	/// Tapped in this order; the expected prefixes in FontsFollowTheLanguage follow the same order.
	/// </summary>
	static readonly string[] fontGetters = { "getItemTitleFont", "getItemTextFont", "getSceneStartFont", "getStageNumberFont", "getHintFont", "getHowToFont" };

	/// <summary>A Chinese system language wins whatever I2's language; else I2's Korean, English, or Japanese for anything else.</summary>
	[Theory]
	[InlineData("ja_JP.UTF-8", null, "JP")]
	[InlineData("en_US", null, "EN")]
	[InlineData("ko_KR", null, "KO")]
	[InlineData("zh_TW", null, "ZN")]
	[InlineData("zh_CN", null, "ZN")]
	[InlineData("zh_TW", "English", "ZN")]
	[InlineData("en_US", "Korean", "KO")]
	[InlineData("fr_FR", null, "JP")]
	public void FontsFollowTheLanguage(string lang, string i2Language, string suffix)
	{
		UseLanguage(lang);
		Play("load LocalizeUtil");
		if (i2Language != null)
		{
			// Set after the load, so the getters below run with this language in place.
			LocalizationManager.CurrentLanguage = i2Language;
		}

		List<string> fonts = Play(string.Join(";", fontGetters.Select(getter => "tap " + getter)));
		Assert.All(fonts, font => Assert.EndsWith("_" + suffix, font));
		// Cutting the suffix's length off each line leaves the name part, e.g. "return
		// hintFont_JP" minus "JP" gives "return hintFont_".
		Assert.Equal(new[] { "return ItemTitleFont_", "return ItemTextFont_", "return SceneStartFont_", "return StageNumberFont_", "return hintFont_", "return howTofont_" },
			fonts.Select(font => font.Substring(0, font.Length - suffix.Length)));
	}

	[Theory]
	[InlineData("ja_JP.UTF-8", "Japanese", "24", "48")]
	[InlineData("en_US", "English", "20", "48")]
	[InlineData("ko_KR", "Korean", "24", "40")]
	public void SizesFollowI2sLanguage(string lang, string current, string hintSize, string battleSize)
	{
		UseLanguage(lang);
		// Skip(1) drops the one line ahead of the four returns, the line printed by the load.
		Assert.Equal(new[] { "return " + current, "return " + hintSize, "return " + battleSize, "return 26" },
			Play("load LocalizeUtil; tap getLang; tap getHintFontSize; tap getBattleCommandFontSize; tap getItemDetailFontSize").Skip(1));
	}

	/// <summary>The Chinese checks read the system language; generic Chinese counts as Simplified.</summary>
	[Theory]
	[InlineData("zh_TW", "True", "False", "True")]
	[InlineData("zh_CN", "False", "True", "True")]
	[InlineData("zh", "False", "True", "True")]
	[InlineData("ja_JP.UTF-8", "False", "False", "False")]
	public void ChineseChecksReadTheSystemLanguage(string lang, string traditional, string simplified, string chinese)
	{
		UseLanguage(lang);
		// setChiniseTW runs first, yet zh_CN still reports Simplified and ja_JP reports no
		// Chinese, so the checks follow LANG and not I2.
		Play("load LocalizeUtil; tap setChiniseTW");
		Assert.Equal(new[] { "return " + traditional, "return " + simplified, "return " + chinese },
			Play("tap isChineseTW; tap isChineseCH; tap isChinese"));
	}

	[Fact]
	public void SettersSwitchI2ToChinese()
	{
		UseLanguage("ja_JP.UTF-8");
		Assert.Equal(new[] { "return True", "return False" }, Play("load LocalizeUtil; tap isJapanese; tap isEnglish").Skip(1));
		// After setChiniseTW, getLang and isJapanese both change together.
		Assert.Equal(new[] { "return Chinese (Traditional)", "return False" }, Play("tap setChiniseTW; tap getLang; tap isJapanese"));
		Assert.Equal(new[] { "return Chinese (Simplified)" }, Play("tap setChiniseCH; tap getLang"));
	}

	[Fact]
	public void OnlyTheFirstInstanceIsKeptAcrossScenes()
	{
		UseLanguage("ja_JP.UTF-8");
		Play("load LocalizeUtil");
		LocalizeUtil first = Object.FindObjectOfType<LocalizeUtil>();
		Play("load LocalizeUtil");
		// A second LocalizeUtil load and then a different scene; the first instance must outlive
		// both.
		Play("load Stage3Action");

		Assert.Same(first, LocalizeUtil.Instance);
		// Uses Object's bool conversion, which is false for a destroyed object, so this checks
		// that first was never destroyed.
		Assert.True(first);
		// Only return lines are compared, since the tap may print other lines as well.
		Assert.Equal(new[] { "return Japanese" }, Play("tap LocalizeUtil.getLang").Where(line => line.StartsWith("return")));
	}
}
