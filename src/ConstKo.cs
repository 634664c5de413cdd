/*
 * Holds the game's shared lookup data as constants and static tables, with no logic of its own. It
 * defines identifier strings for items, and a numbering of 40 of those items kept in two
 * mirror-image dictionaries. It also holds key strings for the pref region, per-stage hint text in
 * Korean, and Korean display names and descriptions for the 40 numbered items. The tables are
 * built once, when the class's static fields are initialized. An item's number links the tables:
 * ItemDicToName turns it back into an identifier, and the same number minus one indexes ItemName
 * and ItemDetail.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// Every member is const or static, so callers read everything through the type name and no
/// instance is needed.
/// </summary>
public class ConstKo {
	#region item

	/// <summary>
	/// The prefix inside each value, such as m13 or c44, does not match the 1 to 40 numbering used
	/// further down; for example, the umbrella is "m13_umbrella_pop" but has number 1 in
	/// ItemDicToNumber.
	/// </summary>
	public const string POP_ITEM_KEY					= "m05_key_pop";
	public const string POP_ITEM_UMBRELLA				= "m13_umbrella_pop";
	public const string POP_ITEM_CLUB					= "m14_club_pop";
	public const string POP_ITEM_REMOCON				= "m20_remocon_pop";
	public const string POP_ITEM_REMOCON2				= "m96_remocon2_pop";
	public const string POP_ITEM_HERA					= "m19_hera_pop";
	public const string POP_ITEM_DRINK					= "m15_drink_pop";
	/// <summary>
	/// The suffixes differ between name and value here: POP_ITEM_PAPER1 holds "m10_paper2_pop" and
	/// POP_ITEM_PAPER2 holds "m10_paper3_pop", so code that compares strings must go by the value.
	/// </summary>
	public const string POP_ITEM_PAPER1					= "m10_paper2_pop";
	public const string POP_ITEM_PAPER2					= "m10_paper3_pop";
	public const string POP_ITEM_COIN					= "m36_100yen_pop";
	public const string POP_ITEM_ONION					= "m45_onion_pop";
	public const string POP_ITEM_NEKOCAN				= "m46_feed_pop";
	public const string POP_ITEM_NEKOJARASI				= "m38_neko_pop";
	public const string POP_ITEM_ZURA					= "m28_hairpiece_pop";
	public const string POP_ITEM_NATA					= "m58_nata_pop";
	public const string POP_ITEM_KAGUYA					= "m63_kaguya_pop";
	public const string POP_ITEM_TEA					= "m66_tea_pop";
	public const string POP_ITEM_DANGO					= "m67_dango_pop";
	public const string POP_ITEM_WATER					= "m70_water_pop";
	public const string POP_ITEM_BIER					= "m71_beer_pop";
	public const string POP_ITEM_BOOK					= "m177_book_pop";
	public const string POP_ITEM_MOHIKAN				= "m73_mohawk_pop";
	public const string POP_ITEM_CLOTH					= "m79_cloth_pop";
	/// <summary>
	/// POP_ITEM_DEVIL, POP_ITEM_HERO and POP_ITEM_BOSS18 carry a "c" prefix in their values, unlike
	/// the "m" prefix on the other items.
	/// </summary>
	public const string POP_ITEM_DEVIL					= "c44_majin1_pop";
	public const string POP_ITEM_STEP					= "m213_step_pop";
	public const string POP_ITEM_NET					= "m80_net_pop";
	public const string POP_ITEM_FISHINGNET				= "m111_fishing_pop";
	public const string POP_ITEM_SPIDER					= "m81_spider1_pop";
	public const string POP_ITEM_ORANGE					= "m93_orange_pop";
	public const string POP_ITEM_SPOON					= "m97_spoon_pop";
	public const string POP_ITEM_HERO_GLASS				= "m98_glasses_pop";
	public const string POP_ITEM_HERO					= "c50_hero_pop";
	public const string POP_ITEM_BOSS18					= "c55_boss18_pop";
	public const string POP_ITEM_BLUE_LENS				= "m104_lens2_pop";
	public const string POP_ITEM_RED_LENS				= "m103_lens1_pop";
	public const string POP_ITEM_FRAME					= "m102_frame_pop";
	public const string POP_ITEM_3D_GLASS				= "m105_3dglasses_pop";
	public const string POP_ITEM_PUMP					= "m116_pump_pop";
	public const string POP_ITEM_KAME					= "m122_snapping_pop";
	public const string POP_ITEM_FISHBONE				= "m124_bone_pop";
	public const string POP_ITEM_FISHFOOD				= "m123_bait_pop";
	public const string POP_ITEM_ROD					= "m88_rod1_pop";
	public const string POP_ITEM_FISH					= "m125_fish_pop";
	public const string POP_ITEM_RECORD1				= "m128_record1_pop";
	public const string POP_ITEM_RECORD2				= "m129_record2_pop";
	public const string POP_ITEM_RECORD3				= "m130_record3_pop";
	public const string POP_ITEM_RECORD4				= "m131_record4_pop";
	public const string POP_ITEM_COIN10					= "m144_10yen_pop";
	public const string POP_ITEM_COIN50					= "m143_50yen_pop";
	public const string POP_ITEM_JUICE1					= "m147_juice1_pop";
	public const string POP_ITEM_JUICE2					= "m148_juice2_pop";
	public const string POP_ITEM_SCISSOR				= "m155_scissors_pop";
	public const string POP_ITEM_ROPE					= "m154_rope2_pop";
	public const string POP_ITEM_SNOWMAN				= "m161_snowman1_pop";
	public const string POP_ITEM_BUCKET1				= "m164_bucket1_pop";
	public const string POP_ITEM_BUCKET2				= "m165_bucket2_pop";
	public const string POP_ITEM_HAMMER					= "m215_hummer_pop";
	public const string POP_ITEM_TOBACCO				= "m169_tabaco_pop";
	public const string POP_ITEM_BANANA					= "m178_banana_pop";
	public const string POP_ITEM_ZABUTON				= "m176_cushion_pop";
	public const string POP_ITEM_FLOWER					= "m189_flower3_pop";
	public const string POP_ITEM_VASE					= "m186_vase1_pop";
	public const string POP_ITEM_SPACESUIT				= "m196_spacesuit_pop";
	public const string POP_ITEM_ROCKET1				= "m191_rocket1_pop";
	public const string POP_ITEM_ROCKET2				= "m192_rocket2_pop";
	public const string POP_ITEM_ROCKET3				= "m193_rocket3_pop";
	public const string POP_ITEM_ROCKET4				= "m194_rocket4_pop";
	public const string POP_ITEM_ROCKET5				= "m195_rocket5_pop";
	public const string POP_ITEM_DRIVER					= "m203_driver_pop";
	public const string POP_ITEM_IMPORTANT				= "m207_picture_pop";
    /// <summary>
    /// This value ends in uppercase "_POP", unlike the others. Dictionary&lt;string,...&gt; and
    /// string equality compare ordinally and case-sensitively by default, so a lookup built with
    /// "_pop" would not match it.
    /// </summary>
    public const string POP_ITEM_SP_TAISYOKU            = "m115_retirement_POP";

	/// <summary>
	/// Maps 40 of the identifiers above to the numbers 1 through 40; about as many identifiers
	/// above, including POP_ITEM_KEY and POP_ITEM_COIN, have no entry. For an unlisted identifier
	/// the indexer throws KeyNotFoundException, while TryGetValue returns false. The collection
	/// initializer calls Add, so a repeated key would throw while the type initializes, and the
	/// whole class would then fail with TypeInitializationException. The field is an ordinary
	/// mutable dictionary, so a change made by any caller is seen everywhere.
	/// </summary>
	public static Dictionary<string,int> ItemDicToNumber = new Dictionary<string,int>() {
		{POP_ITEM_UMBRELLA	, 1},
		{POP_ITEM_CLUB		, 2},
		{POP_ITEM_HERA		, 3},
		{POP_ITEM_DRINK		, 4},
		{POP_ITEM_NEKOJARASI, 5},
		{POP_ITEM_ONION		, 6},
		{POP_ITEM_NEKOCAN	, 7},
		{POP_ITEM_ZURA		, 8},
		{POP_ITEM_NATA		, 9},
		{POP_ITEM_KAGUYA		, 10},
		{POP_ITEM_TEA		, 11},
		{POP_ITEM_DANGO		, 12},
		{POP_ITEM_WATER		, 13},
		{POP_ITEM_BIER		, 14},
		{POP_ITEM_MOHIKAN	, 15},
		{POP_ITEM_NET		, 16},
		{POP_ITEM_STEP		, 17},
		{POP_ITEM_ORANGE	, 18},
		{POP_ITEM_SPOON		, 19},
		{POP_ITEM_HERO_GLASS, 20},
		{POP_ITEM_3D_GLASS	, 21},
		{POP_ITEM_FISHINGNET, 22},
		{POP_ITEM_PUMP		, 23},
		{POP_ITEM_FISHFOOD	, 24},
		{POP_ITEM_FISHBONE	, 25},
		{POP_ITEM_FISH		, 26},
		{POP_ITEM_ROD		, 27},
		{POP_ITEM_RECORD1	, 28},
		{POP_ITEM_JUICE1	, 29},
		{POP_ITEM_JUICE2	, 30},
		{POP_ITEM_ROPE		, 31},
		{POP_ITEM_SCISSOR	, 32},
		{POP_ITEM_SNOWMAN	, 33},
		{POP_ITEM_BUCKET1	, 34},
		{POP_ITEM_HAMMER	, 35},
		{POP_ITEM_ZABUTON	, 36},
		{POP_ITEM_BOOK		, 37},
		{POP_ITEM_BANANA	, 38},
		{POP_ITEM_ROCKET1	, 39},
		{POP_ITEM_IMPORTANT	, 40},
		};

	/// <summary>
	/// The exact inverse of ItemDicToNumber: each number 1 to 40 maps back to the same identifier,
	/// and the two tables must be edited together or a round trip will break. ItemName and
	/// ItemDetail list their 40 entries in this same order, so number n sits at index n - 1; for
	/// example, 3 is POP_ITEM_HERA here, and index 2 in ItemName. Number 0 or 41 has no entry here
	/// and would be out of range in those arrays. Array.AsReadOnly wraps those two arrays, so
	/// writing through the wrapper throws NotSupportedException.
	/// </summary>
	public static Dictionary<int,string> ItemDicToName = new Dictionary<int,string>() {
		{1 , POP_ITEM_UMBRELLA	},
		{2 , POP_ITEM_CLUB		},
		{3 , POP_ITEM_HERA		},
		{4 , POP_ITEM_DRINK		},
		{5 , POP_ITEM_NEKOJARASI},
		{6 , POP_ITEM_ONION		},
		{7 , POP_ITEM_NEKOCAN	},
		{8 , POP_ITEM_ZURA		},
		{9 , POP_ITEM_NATA		},
		{10, POP_ITEM_KAGUYA	},
		{11, POP_ITEM_TEA		},
		{12, POP_ITEM_DANGO		},
		{13, POP_ITEM_WATER		},
		{14, POP_ITEM_BIER		},
		{15, POP_ITEM_MOHIKAN	},
		{16, POP_ITEM_NET		},
		{17, POP_ITEM_STEP		},
		{18, POP_ITEM_ORANGE	},
		{19, POP_ITEM_SPOON		},
		{20, POP_ITEM_HERO_GLASS},
		{21, POP_ITEM_3D_GLASS	},
		{22, POP_ITEM_FISHINGNET},
		{23, POP_ITEM_PUMP		},
		{24, POP_ITEM_FISHFOOD	},
		{25, POP_ITEM_FISHBONE	},
		{26, POP_ITEM_FISH		},
		{27, POP_ITEM_ROD		},
		{28, POP_ITEM_RECORD1	},
		{29, POP_ITEM_JUICE1	},
		{30, POP_ITEM_JUICE2	},
		{31, POP_ITEM_ROPE		},
		{32, POP_ITEM_SCISSOR	},
		{33, POP_ITEM_SNOWMAN	},
		{34, POP_ITEM_BUCKET1	},
		{35, POP_ITEM_HAMMER	},
		{36, POP_ITEM_ZABUTON	},
		{37, POP_ITEM_BOOK		},
		{38, POP_ITEM_BANANA	},
		{39, POP_ITEM_ROCKET1	},
		{40, POP_ITEM_IMPORTANT	},
	};

	#endregion

    #region pref

    /// <summary>
    /// A value that ends in an underscore is a partial key that needs a suffix appended to it; a
    /// value without one is used as it stands.
    /// </summary>
    public const string ITEM_ = "ITEM_OWN_";
    /// <summary>
    /// A complete key that takes no suffix, unlike ITEM_ above.
    /// </summary>
    public const string ITEM_COUNT = "ITEM_COUNT";

    /// <summary>
    /// A partial key; the trailing underscore separates it from the suffix added to it.
    /// </summary>
    public const string HINT_SHOWED_STAGE_ = "HINT_SHOWED_STAGE_";
    /// <summary>
    /// A complete key, kept separate from the HINT_SHOWED_STAGE_ prefix.
    /// </summary>
    public const string HINT_SHOWED_SP = "HINT_SHOWED_SP";
    /// <summary>
    /// A partial key, like HINT_SHOWED_STAGE_, that needs a suffix.
    /// </summary>
    public const string CLEARED_SCENE_ = "CLEARED_SCENE_";

    #endregion

    #region hint

    /// <summary>
    /// Keys have the form "stage_level": stages 1 through 32 each have "N_1" and "N_2" (64 entries
    /// in all), and the "_2" text spells out the solution more directly than "_1". A key must match
    /// exactly; for stage 5's second hint it is "5_2". A missing key such as "33_1" throws
    /// KeyNotFoundException through the indexer. The text is Korean, and the keys do not refer to
    /// the item numbers in the tables above.
    /// </summary>
    public static Dictionary<string, string> HintDic = new Dictionary<string, string>{
        { "1_1", "숨겨진 열쇠를 찾아 보자!" },
        { "1_2", "서랍 안에 숨겨진 열쇠로 문을 열자!" },
        { "2_1", "서류를 치워 보자." },
        { "2_2", "모든 서류를 치우면 스위치가 출현하니, 그것을 눌러 보자!" },
        { "3_1", "아무래도 상사는 골프를 좋아하는 모양이다……." },
        { "3_2", "골프클럽을 상사 옆에 두고 한 번 이동한 후에 탈출이다!" },
        { "4_1", "열쇠를 받기 위해 상사가 자리를 비우게 하자." },
        { "4_2", "뒤집개를 점원에게 건네주고 선풍기의 스위치를 넣은 후에 열쇠를 얻자!" },
        { "5_1", "이 선풍기, 움직일 것 같아." },
        { "5_2", "리모콘으로 선풍기를 움직인 후, 상사가 물러난 틈에 탈출이다!" },
        { "6_1", "서류를 염소에게 줘 보자." },
        { "6_2", "2개의 서류를 먹인 후에 이동하면, 변에 섞여 열쇠가 나온다구." },
        { "7_1", "100엔을 내면 사격을 할 수 있으니, 여러가지를 쏴 보자!" },
        { "7_2", "오른쪽의 평사원에게 쏘는 것도 가능하다구!" },
        { "8_1", "그릇에 먹이를 넣어 보자." },
        { "8_2", "먹이를 넣은 후에 이동하면 상사가 물러나니, 그 틈에 탈출이다!" },
        { "9_1", "가발이 무언가에 쓸 수 있을 듯 하다……." },
        { "9_2", "가발을 마네킹 위에 놓아 보자!" },
        { "10_1", "손도끼로 대나무를 잘라 보자." },
        { "10_2", "카구야 공주를 창문에서 달에 돌아가게 한 후, 대나무가 있는 곳까지 돌아가 보자!" },
        { "11_1", "할머니에게 여러 번 차를 드려 보자." },
        { "11_2", "답례로 주신 경단을 밥상에 놓고, 한 번 이동해 보자." },
        { "12_1", "어떻게든 꽃에 물을 주고 싶은데……." },
        { "12_2", "상사에게 맥주를 먹인 후라면 물을 입수할 수 있어!" },
        { "13_1", "이 모히칸, 양아치에게 어울릴 것 같구나." },
        { "13_2", "모히칸을 양아치에게 씌워 보자!" },
        { "14_1", "천으로 램프를 닦아 보자!" },
        { "14_2", "가운데 램프를 닦으면 마인이 나오니, 양탄자에 태워 보자!" },
        { "15_1", "방구석에 뒤집어진 거미가 있어." },
        { "15_2", "거미를 집까지 돌려보내 주자." },
        { "16_1", "저 두 사람, 꽤 오랫동안 서 있어서 휴식하고 싶을 거야." },
        { "16_2", "귤과 TV를 준비해서 휴식한 틈에 탈출이다!" },
        { "17_1", "저 괴수를 어떻게든 해치우고 싶어……." },
        { "17_2", "숨어있는 사람에게 안경을 주고, 괴수와 싸우게 하자!" },
        { "18_1", "상사가 자고 있어……. 탭 해 보자!" },
        { "18_2", "오른쪽 방의 의자에 상사를 앉게 하면, 뭔가 일어날거야……!" },
        { "19_1", "연못 안에 뭔가 있는 것 같아……." },
        { "19_2", "거북이를 그물로 잡은 후, 수조에 넣어 주자!" },
        { "20_1", "고래에 여러가지 것들을 줘 보자." },
        { "20_2", "낚시대로 수조의 물고기를 낚아 고래에게 줘 보자." },
        { "21_1", "입수한 레코드판을 턴테이블에 놓아 보자." },
        { "21_2", "D와 J의 색에 맞추어, 레코드판을 놓아 보자." },
        { "22_1", "문 앞의 양아치들, 어떻게든 물러나지 않을까……." },
        { "22_2", "낚시대를 양아치들에게 건네주면, 뭔가 일어날거야!" },
        { "23_1", "대부호가 차가운 음료수를 원하고 있어!" },
        { "23_2", "고참 여직원에게 따뜻한 음료를 준 후, 100엔을 떨어뜨린다!" },
        { "24_1", "벨을 울려, 상사들을 방에서 나가게 하자." },
        { "24_2", "개를 매어 놓은 리드를 가위로 잘라 입수해, 창문으로 탈출이다!" },
        { "25_1", "눈사람을 난로 앞에 놓으면 양동이를 입수할 수 있어, 물을  풀 수 있어!" },
        { "25_2", "난로의 불을 끈 후, 산타가 침대의 양말에 선물을 넣어 준다구!" },
        { "26_1", "상사가 담배를 핀 것처럼 하고 있다." },
        { "26_2", "상사에게 담배를 건네준 후, 골판지 안에 숨어 보자." },
        { "27_1", "상사 아래에 방석을 5장 깔기 위해, 먼저 양아치의 2장을 날치기하자!" },
        { "27_2", "평사원에게 바나나를 주면, 숨겨져 있던 방석을 입수할 수 있어!" },
        { "28_1", "램프의 색을 변화시켜, 버튼으로 답을 맞춰 보자." },
        { "28_2", "넥타이의 색과 램프의 색을 맞춰 보자! 왼쪽부터 파랑・노랑・빨강이다!" },
        { "29_1", "상사 옆에 벌을 불러, 물러나게 하자!" },
        { "29_2", "상사가 물러난 후, 곤충채집망으로 벌을 붙잡고 탈출이다!" },
        { "30_1", "부품을 모아 로켓을 완성시키자!" },
        { "30_2", "완성한 로켓을 발사대에 배치하고, 우주복을 스와이프다!" },
        { "31_1", "어딘가에 열쇠가 숨겨져 있는 듯 하다." },
        { "31_2", "화분 아래가 수상해!" },
        { "32_1", "젊은 사원을 어떻게 해서 퇴근시키자." },
        { "32_2", "드라이버로 배전반을 연 후, 차단기를 내리자!" }

    };
    #endregion

    #region item

    /// <summary>
    /// アイテムの名前
    /// </summary>
    public static readonly ReadOnlyCollection<string> ItemName = Array.AsReadOnly<string>(new string[] {
		"비닐 우산",
		"골프클럽",
		"뒤집개",
		"에너지 드링크",
		"강아지풀",
		"양파",
		"고양이캔",
		"가발",
		"손도끼",
		"공주",
		"녹차",
		"경단",
		"물",
		"맥주",
		"모히칸",
		"곤충채집망",
		"접사다리",
		"귤",
		"숟가락",
		"빨간 안경",
		"3D 안경",
		"낚시 뜰채",
		"펌프",
		"먹이",
		"물고기뼈",
		"물고기",
		"낚시대",
		"레코드",
		"따뜻~한 쥬스",
		"차가~운 쥬스",
		"리드",
		"가위",
		"눈사람",
		"양동이",
		"해머",
		"방석",
		"므흐흐한 책",
		"바나나",
		"로켓트",
		"소중한 것",
	});

    /// <summary>
    /// アイテムの説明
    /// </summary>
    public static readonly ReadOnlyCollection<string> ItemDetail = Array.AsReadOnly<string>(new string[] {
		"생각하고 보니 굉장히 모았네.",
		"상사가 숨기며 가지고 있는 클럽이다. 아무도 없게 된 직장에서 몰래 연습하는 모양이다.",
		"확하고 보니 무기 같구나.",
		"어려운 일도 이것을 마시고 이겨내는 거야!",
		"정식 명칭은 벼과 강아지풀속 강아지풀이라는 듯하다.",
		"개와 고양이에게는 독이 되니 절대로 주지 않도록 하자.",
		"먹음직스럽다고 해서 인간이 먹으면 안된다구!",
		"남자의 그릇이란 모발의 양으로 결정되는 것이 아니다.",
		"여자가 이것을 가지고 있다면 제법 겁먹겠지.",
		"달에 사는 공주라고 하면 듣기 좋지만, 그게 우주인이면……? ",
		"녹차와 우롱차와 홍차가 전부 같은 찻잎이라는 걸 알게 되면 모두 놀라겠지.",
		"먹음직스러운 경단이다. 위에 아무것도 놓여있지 않은 경단을 먹으면 부담없이 극빈생활을 맛볼 수 있어.",
		"술을 시음할 때에는 틈틈이 물을 마셔서 입 안을 리셋하지만, 물을 시음할 때는 어떻게 하지?",
		"캔을 열었을 때의 \"푸슛!\"이라는 소리도 맛 속에 포함되어 있다고 생각해!",
		"이것을 쓰고 군복을 입으면 위험 인물로 인정되니까, 무슨 일이 있어도 선거 연설에는 가지 마!",
		"이것으로 송사리나 가재를 잡으려고 하면, 곧바로 찢어져 버리겠지…….",
		"손쉽게 두근두근을 맛 볼 수 있는 장난감이다.",
		"급식에 나온 귤의 껍질에서 즙을 뿌리던 카토군은 지금도 잘 지낼까?",
		"요술쟁이처럼 필사적으로 구부리려고 했었지.",
		"걸치면 히어로가 될 것 같은 생각이 들어!",
		"\"VR 회사 탈출\"은 어떨까~??",
		"송사리와 가재를 잡고 싶으면 처음부터 이것을 사용하자!",
		"물을 빼내기 위한 펌프이다. Made in Germany.",
		"남은 것은 직원이 맛있게 먹었습니다.",
		"가시가 목에 걸렸을 때에는 밥을 삼키면 좋다는 것 같아.",
		"수족관에서 헤엄치는 물고기. 식탁에 늘어선 물고기. 어느 쪽도 마찬가지.",
		"벼룩시장에 출품해도 별로 좋은 가격으로 팔릴 것 같지 않다.",
		"A면 B면은 이제 옛날 말이지.",
		"추운 몸에 스며드네요.",
		"여름에 흠뻑 땀에 젖은 때에 꿀꺽꿀꺽 마시면 되살아난 듯한 기분이 되지요.",
		"끈은 여러가지 매듭법이 있어 심오한 세계로구나.",
		"자르는 맛이 좋은 가위다. 취급주의.",
		"도시 아이의 동경.",
		"플라스틱제. 뒤집어 뒷면을 스틱으로 두드리면, 탐탐 같은 소리가 난다.",
		"두드리는 대상물에 따라 헤드의 소재를 플라스틱・나이론・고무로 나누어 사용하는 것이 중요하다.",
		"쿠션으로 하거나 2개일 때에는 베개로 하거나, 제법 쓸모가 있겠어.",
		"편의점에서 화장실에 갈 때 라든지, 그만 슬쩍 봐 버리네.",
		"숙성과 썩기 직전의 아슬아슬함을 탓한 바나나.",
		"우주 쓰레기가 되기 전의 모습.",
		"잊지 않도록 하자.",
	});
	#endregion
}
