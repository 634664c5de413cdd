/*
 * Holds the static lookup data for the game's collectible items and hints. It defines string
 * identifiers for items that can pop up and the key names used to store progress. Two dictionaries
 * translate 40 of those identifiers to the numbers 1 to 40 and back, and two lists hold a display
 * name and a description for each number. The number links the tables: an identifier gives its
 * number through ItemDicToNumber, and that number minus one indexes ItemName and ItemDetail.
 * HintDic is keyed by scene number and hint order joined by an underscore, from "1_1" to "32_2",
 * giving two hints for each of 32 scenes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// The two dictionaries and the two lists keep the same 1-to-40 order. Adding an item therefore
/// takes a constant, a pair in each dictionary, and a name and a detail at the matching position in
/// both lists.
/// </summary>
public class ConstZh_CN
{
	// 特殊剧情道具 
	public const string POP_ITEM_KEY = "m05_key_pop";				// 电梯钥匙 
	public const string POP_ITEM_UMBRELLA = "m13_umbrella_pop";		// 塑料伞 
	public const string POP_ITEM_CLUB = "m14_club_pop";				// 高尔夫杆 *上司*
	public const string POP_ITEM_REMOCON = "m20_remocon_pop";		// 遥控器1
	/// <summary>
	/// Neither remote-control constant appears in the dictionaries, so neither has a name or detail
	/// entry.
	/// </summary>
	public const string POP_ITEM_REMOCON2 = "m96_remocon2_pop";		// 遥控器2
	public const string POP_ITEM_HERA = "m19_hera_pop";				// 刮刀 *店员*
	public const string POP_ITEM_DRINK = "m15_drink_pop";			// 地牛小酒馆 营养饮料 *滚落的空瓶子*
	/// <summary>
	/// Neither paper constant has a number, so lookups must allow for a missing key.
	/// </summary>
	public const string POP_ITEM_PAPER1 = "m10_paper2_pop";			// 文件① *山羊吃的东西第一位*
	public const string POP_ITEM_PAPER2 = "m10_paper3_pop";			// 文件② *山羊吃的东西第二位*
	/// <summary>
	/// The 100-yen coin has no number, nor do the 10-yen and 50-yen coins further down.
	/// </summary>
	public const string POP_ITEM_COIN = "m36_100yen_pop";			// 100 日元 *射击*
	public const string POP_ITEM_ONION = "m45_onion_pop";			// 洋葱
	public const string POP_ITEM_NEKOCAN = "m46_feed_pop";			// 猫罐头
	public const string POP_ITEM_NEKOJARASI = "m38_neko_pop";		// 猫草
	public const string POP_ITEM_ZURA = "m28_hairpiece_pop";		// 假发
	public const string POP_ITEM_NATA = "m58_nata_pop";				// 柴刀
	public const string POP_ITEM_KAGUYA = "m63_kaguya_pop";			// 公主
	public const string POP_ITEM_TEA = "m66_tea_pop";				// 绿茶
	public const string POP_ITEM_DANGO = "m67_dango_pop";			// 团子
	public const string POP_ITEM_WATER = "m70_water_pop";			// 水桶
	public const string POP_ITEM_BIER = "m71_beer_pop";				// 啤酒
	public const string POP_ITEM_BOOK = "m177_book_pop";			// 书
	public const string POP_ITEM_MOHIKAN = "m73_mohawk_pop";		// 莫西干头
	public const string POP_ITEM_CLOTH = "m79_cloth_pop";			// !65 *接待员卖剩下的衬衫* 		
	public const string POP_ITEM_DEVIL = "c44_majin1_pop";			// 魔神
	public const string POP_ITEM_STEP = "m213_step_pop";			// 小凳子
	public const string POP_ITEM_NET = "m80_net_pop";				// 网 *捕捉乌龟用*
	public const string POP_ITEM_FISHINGNET = "m111_fishing_pop";	// 捕鱼网
	public const string POP_ITEM_SPIDER = "m81_spider1_pop";		// !!81 蜘蛛
	public const string POP_ITEM_ORANGE = "m93_orange_pop";			// 橘子
	public const string POP_ITEM_SPOON = "m97_spoon_pop";			// 勺子
	public const string POP_ITEM_HERO_GLASS = "m98_glasses_pop";	// 眼镜
	/// <summary>
	/// Like POP_ITEM_DEVIL, these two use a c prefix instead of m and have no number.
	/// </summary>
	public const string POP_ITEM_HERO = "c50_hero_pop";				// *英雄* 
	public const string POP_ITEM_BOSS18 = "c55_boss18_pop";			// *领导
	/// <summary>
	/// Of the four glasses parts, only POP_ITEM_3D_GLASS has a number (21). The two lenses and the
	/// frame are in neither dictionary.
	/// </summary>
	public const string POP_ITEM_BLUE_LENS = "m104_lens2_pop";		// !170 分离的眼镜
	public const string POP_ITEM_RED_LENS = "m103_lens1_pop";		// !170 分离的眼镜
	public const string POP_ITEM_FRAME = "m102_frame_pop";			// !170 分离的眼镜
	public const string POP_ITEM_3D_GLASS = "m105_3dglasses_pop";	// !170 分离的眼镜
	public const string POP_ITEM_PUMP = "m116_pump_pop";			// 水泵
	public const string POP_ITEM_KAME = "m122_snapping_pop";		// 乌龟
	public const string POP_ITEM_FISHBONE = "m124_bone_pop";		// 鱼骨头
	public const string POP_ITEM_FISHFOOD = "m123_bait_pop";		// 饵料
	public const string POP_ITEM_ROD = "m88_rod1_pop";				// 钓竿
	public const string POP_ITEM_FISH = "m125_fish_pop";			// 鱼
	/// <summary>
	/// Only RECORD1 has a number, 28. Its name at index 27 is the plain 唱片, with nothing to mark
	/// which record it is.
	/// </summary>
	public const string POP_ITEM_RECORD1 = "m128_record1_pop";		// 唱片
	public const string POP_ITEM_RECORD2 = "m129_record2_pop";		// 唱片
	public const string POP_ITEM_RECORD3 = "m130_record3_pop";		// 唱片
	public const string POP_ITEM_RECORD4 = "m131_record4_pop";		// 唱片
	public const string POP_ITEM_COIN10 = "m144_10yen_pop";			// 10 日元
	public const string POP_ITEM_COIN50 = "m143_50yen_pop";			// 50 日元
	/// <summary>
	/// Both juices are numbered, 29 and 30. Their names at indices 28 and 29 tell them apart as the
	/// warm and the chilled juice.
	/// </summary>
	public const string POP_ITEM_JUICE1 = "m147_juice1_pop";		// 营养果汁
	public const string POP_ITEM_JUICE2 = "m148_juice2_pop";		// 营养果汁
	public const string POP_ITEM_SCISSOR = "m155_scissors_pop";		// 剪刀
	public const string POP_ITEM_ROPE = "m154_rope2_pop";			// 绳子
	public const string POP_ITEM_SNOWMAN = "m161_snowman1_pop";		// 雪人
	/// <summary>
	/// BUCKET1 maps to 34 and BUCKET2 has no entry.
	/// </summary>
	public const string POP_ITEM_BUCKET1 = "m164_bucket1_pop";		// 黄桶
	public const string POP_ITEM_BUCKET2 = "m165_bucket2_pop";		// 黄桶
	public const string POP_ITEM_HAMMER = "m215_hummer_pop";		// 锤子
	public const string POP_ITEM_TOBACCO = "m169_tabaco_pop";		// 香烟盒
	public const string POP_ITEM_BANANA = "m178_banana_pop";		// 香蕉皮
	public const string POP_ITEM_ZABUTON = "m176_cushion_pop";		// 坐垫
	public const string POP_ITEM_FLOWER = "m189_flower3_pop";		// 鲜花
	public const string POP_ITEM_VASE = "m186_vase1_pop";			// !186 *主的鉴定道具* 
	public const string POP_ITEM_SPACESUIT = "m196_spacesuit_pop";	// 宇航服
	/// <summary>
	/// Of the five rocket parts, only ROCKET1 is numbered (39). ItemName[38] names it as the whole
	/// rocket, 火箭.
	/// </summary>
	public const string POP_ITEM_ROCKET1 = "m191_rocket1_pop";		// 火箭部件
	public const string POP_ITEM_ROCKET2 = "m192_rocket2_pop";		// 火箭部件
	public const string POP_ITEM_ROCKET3 = "m193_rocket3_pop";		// 火箭部件
	public const string POP_ITEM_ROCKET4 = "m194_rocket4_pop";		// 火箭部件
	public const string POP_ITEM_ROCKET5 = "m195_rocket5_pop";		// 火箭部件
	public const string POP_ITEM_DRIVER = "m203_driver_pop";		// 螺丝刀
	/// <summary>
	/// This is the highest number, 40, so its name and detail are the last elements, at index 39.
	/// </summary>
	public const string POP_ITEM_IMPORTANT = "m207_picture_pop";	// 重要的东西
	/// <summary>
	/// Unlike the others, this value ends in uppercase _POP, so any exact comparison has to match
	/// that casing. It has no number.
	/// </summary>
	public const string POP_ITEM_SP_TAISYOKU = "m115_retirement_POP";	// 退社届 
	
	// 以键存储游戏数据
	public const string ITEM_ = "ITEM_OWN_";	// 已拥有的道具
	/// <summary>
	/// ITEM_COUNT and HINT_SHOWED_SP are complete key names. ITEM_, HINT_SHOWED_STAGE_ and
	/// CLEARED_SCENE_ end in an underscore and serve as prefixes that get something appended.
	/// </summary>
	public const string ITEM_COUNT = "ITEM_COUNT";	// 已获得道具数量
	/// <summary>
	/// As a prefix, this yields a separate key for each value appended to it.
	/// </summary>
	public const string HINT_SHOWED_STAGE_ = "HINT_SHOWED_STAGE_";
	public const string HINT_SHOWED_SP = "HINT_SHOWED_SP";
	/// <summary>
	/// Also a prefix: each appended value produces its own key.
	/// </summary>
	public const string CLEARED_SCENE_ = "CLEARED_SCENE_";

	// 道具对应的编号 
	public static Dictionary<string, int> ItemDicToNumber = new Dictionary<string, int> {
		{POP_ITEM_UMBRELLA, 1},{POP_ITEM_CLUB, 2},{POP_ITEM_HERA, 3},{POP_ITEM_DRINK, 4},{POP_ITEM_NEKOJARASI, 5},{POP_ITEM_ONION, 6},
		{POP_ITEM_NEKOCAN, 7},{POP_ITEM_ZURA, 8},{POP_ITEM_NATA, 9},{POP_ITEM_KAGUYA, 10},{POP_ITEM_TEA, 11},{POP_ITEM_DANGO, 12},
		{POP_ITEM_WATER, 13},{POP_ITEM_BIER, 14},{POP_ITEM_MOHIKAN, 15},{POP_ITEM_NET, 16},{POP_ITEM_STEP, 17},{POP_ITEM_ORANGE, 18},
		{POP_ITEM_SPOON, 19},{POP_ITEM_HERO_GLASS, 20},{POP_ITEM_3D_GLASS, 21},{POP_ITEM_FISHINGNET, 22},{POP_ITEM_PUMP, 23},
		{POP_ITEM_FISHFOOD, 24},{POP_ITEM_FISHBONE, 25},{POP_ITEM_FISH, 26},{POP_ITEM_ROD, 27},{POP_ITEM_RECORD1, 28},{POP_ITEM_JUICE1, 29},
		{POP_ITEM_JUICE2, 30},{POP_ITEM_ROPE, 31},{POP_ITEM_SCISSOR, 32},{POP_ITEM_SNOWMAN, 33},{POP_ITEM_BUCKET1, 34},{POP_ITEM_HAMMER, 35},
		{POP_ITEM_ZABUTON, 36},{POP_ITEM_BOOK, 37},{POP_ITEM_BANANA, 38},{POP_ITEM_ROCKET1, 39},{POP_ITEM_IMPORTANT, 40}
	};
	// 编号对应的道具 
	public static Dictionary<int, string> ItemDicToName = new Dictionary<int, string> {
		{1, POP_ITEM_UMBRELLA},{2, POP_ITEM_CLUB},{3, POP_ITEM_HERA},{4, POP_ITEM_DRINK},{5, POP_ITEM_NEKOJARASI},{6, POP_ITEM_ONION},
		{7, POP_ITEM_NEKOCAN},{8, POP_ITEM_ZURA},{9, POP_ITEM_NATA},{10, POP_ITEM_KAGUYA},{11, POP_ITEM_TEA},{12, POP_ITEM_DANGO},
		{13, POP_ITEM_WATER},{14, POP_ITEM_BIER},{15, POP_ITEM_MOHIKAN},{16, POP_ITEM_NET},{17, POP_ITEM_STEP},{18, POP_ITEM_ORANGE},
		{19, POP_ITEM_SPOON},{20, POP_ITEM_HERO_GLASS},{21, POP_ITEM_3D_GLASS},{22, POP_ITEM_FISHINGNET},{23, POP_ITEM_PUMP},
		{24, POP_ITEM_FISHFOOD},{25, POP_ITEM_FISHBONE},{26, POP_ITEM_FISH},{27, POP_ITEM_ROD},{28, POP_ITEM_RECORD1},{29, POP_ITEM_JUICE1},
		{30, POP_ITEM_JUICE2},{31, POP_ITEM_ROPE},{32, POP_ITEM_SCISSOR},{33, POP_ITEM_SNOWMAN},{34, POP_ITEM_BUCKET1},{35, POP_ITEM_HAMMER},
		{36, POP_ITEM_ZABUTON},{37, POP_ITEM_BOOK},{38, POP_ITEM_BANANA},{39, POP_ITEM_ROCKET1},{40, POP_ITEM_IMPORTANT}
	};
	
	// 存储提示的字典，键是[场景编号_提示序号]，值是提示文本
	public static Dictionary<string, string> HintDic = new Dictionary<string, string> {
		// 电梯 
		{"1_1", "找找看被藏起来的钥匙吧！"},
		{"1_2", "用藏在抽屉里的钥匙试试看把门打开吧！"},
		// 办公区
		{"2_1", "试试看收拾下文件吧。"},
		{"2_2", "将所有文件都收拾好以后就会有开关出现，按一下那个试试吧！"},
		// 上司1 
		{"3_1", "貌似上司挺喜欢高尔夫的……。"},
		{"3_2", "将高尔夫球杆放在上司的旁边，然后移动一次后逃走！"},
		// 销售部小卖部 
		{"4_1", "为了取得钥匙就让上司离席一下吧。"},
		{"4_2", "把刮刀交给店员然后打开电风扇开关来取得钥匙吧！"},		
		// 销售部小卖部2
		{"5_1", "这台电风扇，貌似可以动起来呢。"},
		{"5_2", "用遥控器让电风扇动起来以后，趁着上司离开的空隙逃出去！"},		
		// 山羊
		{"6_1", "试试看把文件交给山羊吧。"},
		{"6_2", "将2份文件让它吃掉后再移动一下，钥匙就会夹杂在粪便里排出来哦。"},		
		// 射击游戏
		{"7_1", "付100日元就能玩射击游戏，试试看射击各种东西吧！"},
		{"7_2", "右边的普通职员也可以射击哦！"},		
		// 普通3
		{"8_1", "试试看在碗里放入饵料吧。"},
		{"8_2", "放入饵料后移动一下上司就会离开，趁着那个空隙逃出去吧！"},		
		// 女孩人偶
		{"9_1", "假发貌似可以用在什么上……。"},
		{"9_2", "将假发放在假人模特上看看吧！"},		
		// 森林
		{"10_1", "试试看用柴刀来砍竹子吧。"},
		{"10_2", "将竹取姬从窗户送回月亮后，再返回竹子的地方去看看吧！"},		
		// 茶水间
		{"11_1", "试试看多给老奶奶送几次茶看看吧。"},
		{"11_2", "将作为谢礼送的团子放在餐桌上，然后移动一下看看吧。"},		
		// 阳台
		{"12_1", "真希望想想办法给花浇些水哦……。"},
		{"12_2", "如果让上司喝啤酒的话，之后可以获得水哦！"},		
		// 巡查员
		{"13_1", "这个莫西干头，貌似很适合小混混呢。"},
		{"13_2", "试试看把莫西干头给小混混戴上吧！"},		
		// 魔神
		{"14_1", "用布擦一下油灯看看吧！"},
		{"14_2", "擦一下正当中的油灯就会有魔人从里面跑出来，让其乘上毛毯看看吧！"},		
		// 蜘蛛
		{"15_1", "房间的角落里有只翻倒过来的蜘蛛哦。"},
		{"15_2", "帮蜘蛛回到它的巢穴吧。"},		
		// 普通2
		{"16_1", "那两个人，都站了很长时间了，应该会想要休息一下了。"},
		{"16_2", "给他们准备一下橘子和电视，然后趁着他们休息的空隙逃出去！"},		
		// 领导1
		{"17_1", "要想想办法把那头怪兽给收拾掉啊……。"},
		{"17_2", "将眼镜交给藏起来的人，试试看让其去与怪兽战斗吧！"},		
		// 领导
		{"18_1", "上司正在睡觉……。点击一下看看吧！"},
		{"18_2", "如果让上司坐到右边房间的椅子上，就会有什么发生哦……！"},		
		// 乌龟
		{"19_1", "池子里貌似有什么东西哦……。"},
		{"19_2", "用网捉住乌龟后，给它放到水槽里吧！"},		
		// 鲸鱼
		{"20_1", "给鲸鱼各种各样的东西试试看吧。"},
		{"20_2", "试着用钓竿在水槽里钓鱼，然后给鲸鱼吧。"},		
		// 音乐
		{"21_1", "将获得的唱片放到唱机转盘上看看吧。"},
		{"21_2", "将D和J的颜色对起来放置唱片看看吧。"},		
		// 巡查员3
		{"22_1", "门前的小混混们，能不能想想办法让他们退下呢……。"},
		{"22_2", "将钓竿交给小混混们，就会发生什么哦！"},		
		// 普通1 
		{"23_1", "大富豪看起来想喝冰的饮料哦！"},
		{"23_2", "将温暖的饮料给女大佬职员后，就会掉落100日元哦！"},		
		// 巡查员2
		{"24_1", "试试看把铃声弄响，让上司们离开房间吧。"},
		{"24_2", "试试看用剪刀剪下拴在狗身上的绳子，然后用这个从窗户逃走！"},		
		// 雪人
		{"25_1", "将雪人放到暖炉前就能获得水桶，可以用它来打水哦！"},
		{"25_2", "将暖炉的火熄灭后，圣诞老人就会在床上的袜子里放入礼物哦！"},		
		// 吸烟室
		{"26_1", "上司看起来很想抽烟呢。"},
		{"26_2", "把香烟给上司后，就躲在纸箱里看看吧。"},		
		// 巡查员1
		{"27_1", "为了在上司的下面铺上5张坐垫，首先去把小混混的两张搞来吧。"},
		{"27_2", "给普通职员香蕉后，就能获得隐藏的坐垫哦！"},		
		// 密室
		{"28_1", "让油灯的颜色变化后，按下按钮作出相应的应答看看吧。"},
		{"28_2", "让领带的颜色对应油灯的颜色吧！从左开始青、黄、红！"},	
		// 混混们2
		{"29_1", "将蜜蜂引到上司的旁边，让其离开吧！"},
		{"29_2", "在上司离开后，用捉虫网捉住蜜蜂，然后逃出去！"},	
		// 火箭
		{"30_1", "收集部件来组装完成火箭吧！"},
		{"30_2", "将完成后的火箭配置在发射台，然后滑动太空服！"},		
		// 花盆
		{"31_1", "感觉有什么地方藏着钥匙呢。"},
		{"31_2", "花盆的下面有点奇怪哦！"},		
		// 年轻能干的人前辈
		{"32_1", "想办法让年轻能干的社员辞职吧。"},
		{"32_2", "用螺丝刀打开配电盘后拉下电闸吧！"},		
	};

	/// <summary>
	/// Display names indexed from 0, so the name for item number n sits at n − 1. For example,
	/// number 1 (POP_ITEM_UMBRELLA) gives index 0, 塑料伞, and number 40 gives index 39. The wording
	/// can differ from a constant's comment: number 20 is 红色眼镜 here. ReadOnlyCollection rejects
	/// changes made through it, and an index outside 0 to 39 throws ArgumentOutOfRangeException.
	/// </summary>
	public static readonly ReadOnlyCollection<string> ItemName = new ReadOnlyCollection<string>(new[]{
		"塑料伞",
		"高尔夫球杆",
		"刮刀",
		"营养饮品",
		"逗猫草",
		"洋葱",
		"猫罐头",
		"假发",
		"柴刀",
		"公主",
		"绿茶",
		"团子",
		"水",
		"啤酒",
		"莫西干头",
		"捉虫网",
		"脚凳",
		"橘子",
		"汤匙",
		"红色眼镜",
		"３Ｄ眼镜",
		"捕鱼网",
		"水泵",
		"饵料",
		"鱼骨头",
		"鱼",
		"钓竿",
		"唱片",
		"温暖的果汁",
		"冰镇果汁",
		"狗绳",
		"剪刀",
		"雪人",
		"水桶",
		"锤子",
		"坐垫",
		"令人痴笑的本子",
		"香蕉",
		"火箭",
		"重要的东西"
	});
	/// <summary>
	/// Descriptions follow the order of ItemName, so ItemDetail[i] describes ItemName[i]. Both
	/// lists have exactly 40 entries, matching the numbers 1 to 40 in the dictionaries, and both
	/// use the same n − 1 indexing.
	/// </summary>
	public static readonly ReadOnlyCollection<string> ItemDetail = new ReadOnlyCollection<string>(new[]{
		"等注意到时已经累积了不少了呢。",
		"是上司偷偷藏有的球杆。据说他会在人走完后的职场里偷偷练习哦。",
		"乍一看就像武器一样呢。",
		"就算是困难的工作也要喝下这个挺过去！",
		"正式的名称据说是禾本科狗尾草属狗尾草哦。",
		"对猫狗是有毒的，可绝对不能给它们吃。",
		"就算看起来很快好吃，人也不可以去吃哦！",
		"所谓男人的才干可不是靠毛发的量来决定的。",
		"女孩子要是拿着这个的话可是很吓人的哦。",
		"说起住在月亮上的公主，虽然听起来很好，但那不是宇宙人了吗……？",
		"当知道绿茶、乌龙茶和红茶用的都是一样的茶叶时大家都会很吃惊吧。",
		"看起来很好吃的团子。吃着上面什么也没撒的团子可以轻松品味赤贫的生活哦。",
		"品尝酒时可以在间隙喝水重置口内味觉，但在品尝水时该怎么办呢？",
		"我觉得在开罐时那声“噗嗤！”声也是包含在其美味当中的！",
		"如果戴上这个再穿上军服的话会被认定为危险人物，即便不是那样的也不要去参加选举演说哦！",
		"拿这个去抓青鳉鱼或者是小龙虾的话，应该很快就会被弄破的吧……。",
		"是个可以轻易体验到心跳加速快感的玩具。",
		"拿伙食里配给的橘子皮挤水的加藤君不知道现在过得可好？",
		"那人就像魔术师一样要拼命把它弄弯吧。",
		"戴上后有种可以成为英雄的感觉哦！",
		"“VR 逃离公司”这个怎么样呢？？",
		"如果想要抓到青鳉鱼或者小龙虾的话就从一开始使用这个吧！",
		"用来抽水的泵。Made in Germany。",
		"剩下的就由员工们来津津有味地消受了。",
		"据说如果喉咙被小骨头卡住时吞下一坨饭就好了哦。",
		"在水族馆里游来游去的鱼。被盛放在餐桌上的鱼。两个都是一样的。",
		"即便是在自由应用市场出品也貌似卖不了太好的价钱。",
		"A面B面这已经是死语了吧。",
		"能够滋润寒冷的身体吧。",
		"在夏天满身是汗时咕咚咕咚地喝下去就会有重新活过来的感觉吧。",
		"绳子有各种各样打结的方式，是个很深奥的世界呢。",
		"非常锋利的剪刀。使用时要注意。",
		"都市的孩子向往的东西。",
		"塑料制。把它倒过来用棒子敲击底部，会发出像铜锣一样的声音哦。",
		"重要的是根据敲击对象物体的不同，使用的头部材料可分为塑料、尼龙、橡胶等。",
		"可以作为垫子，可以折叠起来当作枕头，挺有用的呢。",
		"比如在便利店里要上厕所之类的时候，会下意识地瞄上一眼吧。",
		"已经熟透接近要开始腐烂的香蕉。",
		"在变成太空垃圾前的模样。",
		"要努力不去忘记它。"
	});
}
