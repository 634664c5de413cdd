/*
 * Singleton that reports which language the game is showing and returns the font or font size for
 * each UI area in that language. The Korean, English and Japanese checks read I2 Localization's
 * current language, but both Chinese checks read the device's system language. As a result,
 * Chinese fonts follow the OS even after the I2 language is changed. Every font getter tests
 * Chinese first, then Korean, then English, and falls back to the Japanese font for anything else.
 * The fonts are serialized fields set in the inspector, one per language for each area.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using I2.Loc;

public class LocalizeUtil :  SingletonMonoBehaviour<LocalizeUtil>
{
	/// <summary>
	/// Language names as compared with, or written into, I2 LocalizationManager.CurrentLanguage.
	/// </summary>
	public const string LANG_ZN = "Chinese";
	public const string LANG_ZH_TW = "Chinese (Traditional)";
	public const string LANG_ZH_CH = "Chinese (Simplified)";
	public const string LANG_JP = "Japanese";
	public const string LANG_KO = "Korean";
	public const string LANG_EN = "English";

	/// <summary>
	/// Each UI area has a _JP, _ZN, _KO and _EN field, and its getter returns the chosen field as
	/// it is, including when it is null.
	/// </summary>
	[SerializeField]
	private Font hintFont_JP;
	[SerializeField]
	private Font hintFont_ZN;
	[SerializeField]
	private Font hintFont_KO;
	[SerializeField]
	private Font hintFont_EN;

	[SerializeField]
	private Font SceneStartFont_JP;
	[SerializeField]
	private Font SceneStartFont_ZN;
	[SerializeField]
	private Font SceneStartFont_KO;
	[SerializeField]
	private Font SceneStartFont_EN;

	[SerializeField]
	private Font StageNumberFont_JP;
	[SerializeField]
	private Font StageNumberFont_ZN;
	[SerializeField]
	private Font StageNumberFont_KO;
	[SerializeField]
	private Font StageNumberFont_EN;


	[SerializeField]
	private Font ItemTitleFont_JP;
	[SerializeField]
	private Font ItemTitleFont_ZN;
	[SerializeField]
	private Font ItemTitleFont_KO;
	[SerializeField]
	private Font ItemTitleFont_EN;

	[SerializeField]
	private Font ItemTextFont_JP;
	[SerializeField]
	private Font ItemTextFont_ZN;
	[SerializeField]
	private Font ItemTextFont_KO;
	[SerializeField]
	private Font ItemTextFont_EN;

	[SerializeField]
	private Font howTofont_JP;
	[SerializeField]
	private Font howTofont_ZN;
	[SerializeField]
	private Font howTofont_KO;
	[SerializeField]
	private Font howTofont_EN;

	public void Awake()
	{
		// Only the object equal to Instance is kept across scene loads; any other copy returns
		// here without calling DontDestroyOnLoad.
		if (this != Instance) {
			return;
		}

		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Reports the OS language, not the I2 language.
	/// </summary>
	public SystemLanguage getSystemLang()
	{
		return Application.systemLanguage;
	}

	// 言語取得
	public string getLang()
	{
		return I2.Loc.LocalizationManager.CurrentLanguage;
	}

	/// <summary>
	/// 日本語か
	/// </summary>
	/// <returns><c>true</c>, if japanese was ised, <c>false</c> otherwise.</returns>
	public bool isJapanese()
	{
		// 日本語かどうか チェック
		if (I2.Loc.LocalizationManager.HasLanguage(LANG_JP) && I2.Loc.LocalizationManager.CurrentLanguage == LocalizeUtil.LANG_JP )
		{
			// Both conditions must hold: I2's sources must contain "Japanese" and CurrentLanguage
			// must equal it, otherwise the result is false.
			return true;
		}
		return false;
	}

	/// <summary>
	/// 中国語(繁体)か
	/// </summary>
	/// <returns><c>true</c>, if the system language is Traditional Chinese, <c>false</c> otherwise.</returns>
	public bool isChineseTW()
	{
		// Reads the OS language, so calling setChiniseTW does not change this result.
		if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
		{
			return true;
		}
			return false;
	}

	/// <summary>
	/// 中国語(簡体)か
	/// </summary>
	/// <returns><c>true</c>, if the system language is Simplified Chinese, <c>false</c> otherwise.</returns>
	public bool isChineseCH()
	{
		// The generic SystemLanguage.Chinese value counts as simplified here.
		if(Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
		{
			return true;
		}
		return false;
	}

	public void setChiniseTW()
	{
		// Changes only I2's current language; isChineseTW and isChineseCH still follow the OS.
		I2.Loc.LocalizationManager.CurrentLanguage = LANG_ZH_TW;
	}

	public void setChiniseCH()
	{
		I2.Loc.LocalizationManager.CurrentLanguage = LANG_ZH_CH;
	}

	/// <summary>
	/// 中国語か
	/// </summary>
	/// <returns><c>true</c>, if the system language is Chinese, <c>false</c> otherwise.</returns>
	public bool isChinese()
	{
		// True on any Chinese OS; the OS reports a single language, so at most one of TW and CH
		// matches.
		if(isChineseCH() || isChineseTW())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 英語
	/// </summary>
	public bool isEnglish()
	{
		// チェック
		if (I2.Loc.LocalizationManager.HasLanguage(LANG_EN) && I2.Loc.LocalizationManager.CurrentLanguage == LocalizeUtil.LANG_EN )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 韓国語
	/// </summary>
	public bool isKorea()
	{
		// チェック
		if (I2.Loc.LocalizationManager.HasLanguage(LANG_KO) && I2.Loc.LocalizationManager.CurrentLanguage == LocalizeUtil.LANG_KO )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// アイテムタイトルのフォントを取得
	/// </summary>
	/// <returns>The item title font.</returns>
	public Font getItemTitleFont()
	{
		// Example: with the OS in Simplified Chinese and I2 set to English, this still returns the
		// ZN font, because the Chinese test comes first and ignores I2. With the OS in English and
		// I2 on Korean it returns KO. With I2 on Japanese, or on any language without its own
		// branch, it returns JP.
		if(isChineseTW() || isChineseCH())
		{
			return ItemTitleFont_ZN;
		}
		else if( isKorea() )
		{
			return ItemTitleFont_KO;
		}
		else if( isEnglish() )
		{
			return ItemTitleFont_EN;
		}
		else
		{
			return ItemTitleFont_JP;
		}
	}

	/// <summary>
	/// アイテム詳細ダイアログフォントを取得
	/// </summary>
	/// <returns>The item text font.</returns>
	public Font getItemTextFont()
	{
		if(isChineseCH() || isChineseTW())
		{
			return ItemTextFont_ZN;
		}
		else if( isKorea() )
		{
			return ItemTextFont_KO;
		}
		else if( isEnglish() )
		{
			return ItemTextFont_EN;
		}
		else
		{
			return ItemTextFont_JP;
		}
	}

	/// <summary>
	/// アイテム詳細フォントのサイズ
	/// </summary>
	/// <returns>The item detail font size.</returns>
	public int getItemDetailFontSize()
	{
		if( isEnglish() )
		{
			return 26;
		}

		return 26;
	}


	/// <summary>
	/// 開始ステージ演出のフォントを取得
	/// </summary>
	/// <returns>The scene start font.</returns>
	public Font getSceneStartFont()
	{
		if(isChineseTW() || isChineseCH())
		{
			return SceneStartFont_ZN;
		}
		else if( isKorea() )
		{
			return SceneStartFont_KO;
		}
		else if( isEnglish() )
		{
			return SceneStartFont_EN;
		}
		else
		{
			return SceneStartFont_JP;
		}
	}
	/// <summary>
	/// リザルトのステージ数のフォントを取得
	/// </summary>
	/// <returns>The stage number font.</returns>
	public Font getStageNumberFont()
	{
		if(isChineseTW() || isChineseCH())
		{
			return StageNumberFont_ZN;
		}
		else if( isKorea() )
		{
			return StageNumberFont_KO;
		}
		else if( isEnglish() )
		{
			return StageNumberFont_EN;
		}
		else
		{
			return StageNumberFont_JP;
		}
	}

	/// <summary>
	/// ヒント用のフォントを取得
	/// </summary>
	/// <returns>The hint font.</returns>
	public Font getHintFont()
	{
		// Uses the same order as the other font getters: Chinese, Korean, English, then the
		// Japanese fallback.
		if(isChineseTW() || isChineseCH())
		{
			return hintFont_ZN;
		}
		else if( isKorea() )
		{
			return hintFont_KO;
		}
		else if( isEnglish() )
		{
			return hintFont_EN;
		}
		else
		{
			return hintFont_JP;
		}
	}



	public int getHintFontSize(){
		// English hint text is drawn at 20 and every other language at 24.
		if (isEnglish ()) {
			return 20;
		} else {
			return 24;
		}
	}
	/// <summary>
	/// 遊び方用のフォントを取得
	/// </summary>
	/// <returns>The how-to font.</returns>
	public Font getHowToFont()
	{
		if(isChineseTW() || isChineseCH())
		{
			return howTofont_ZN;
		}
		else if( isKorea() )
		{
			return howTofont_KO;
		}
		else if( isEnglish() )
		{
			return howTofont_EN;
		}
		else
		{
			return howTofont_JP;
		}
	}

	/// <summary>
	/// バトルコマンドのサイズ
	/// </summary>
	/// <returns>The battle command font size.</returns>
	public int getBattleCommandFontSize()
	{
		// Korean battle commands use 40 and all other languages 48.
		if(isKorea())
		{
			return 40;
		}
		return 48;
	}
}
