/*
 * Holds the resource names of background music and sound effects as string constants, with BGM
 * first and SE after, so callers can use a name instead of a literal string. Because they are
 * const, each value is inlined at compile time into any code that uses it. Constant names and
 * values often differ in case or spelling, so match against the value.
 */
using UnityEngine;

/// <summary>
/// SEリソース名定義
/// </summary>
public class SEConst
{
	//BGM
	public const string BGM1 = "BGM_take2_192bit";

	//BGM
	public const string BGM_SP = "s_SP_dungeon";

	/// <summary>
	/// Battle and ending music; the value is the resource name and need not match the constant's
	/// name.
	/// </summary>
	public const string BGM_BATTLE = "s_SP_battle";
	public const string BGM_END = "s_end";

	// SE
	public const string s_SP_OK = "s_SP_OK ";
	public const string s_SP_cl = "s_SP_cl ";
	public const string s_SP_cursor = "s_SP_cursor ";
	/// <summary>
	/// The s_SP_ sounds form their own set: s_SP_damage and s_SP_escape are different values from
	/// s_damage and s_escape further down.
	/// </summary>
	public const string s_SP_damage = "s_SP_damage ";
	public const string s_SP_escape = "s_SP_escape ";
	public const string s_SP_start = "s_SP_start ";
	public const string s_SP_hole = "s_SP_hole";

	/// <summary>
	/// Sound effects for objects and events, each value being the resource name it stands for.
	/// </summary>
	public const string s_ban = "s_ban"; 
	public const string s_scream = "s_scream"; 
	public const string s_switch = "s_switch"; 
	public const string s_fan = "s_fan";
	public const string s_bigfan = "s_bigfan";
	public const string s_shredder = "s_shredder";
	public const string s_money = "s_money";
	public const string s_gun = "s_gun";
	public const string s_break = "s_break";
	public const string s_dead = "s_dead";
	public const string s_star = "s_star";
	public const string s_drink = "s_drink";
	public const string s_water = "s_water";
	public const string s_wipe = "s_wipe";
	public const string s_lamp = "s_lamp";
	public const string s_drop = "s_drop";
	public const string s_bike = "s_bike";
	public const string s_BreakDoor = "s_BreakDoor";
	public const string s_transform = "s_transform";
	/// <summary>
	/// s_kaijyu, s_KaijyuFire and s_KaijyuBeam are three distinct names, and the case of each value
	/// is kept exactly.
	/// </summary>
	public const string s_kaijyu = "s_kaijyu";
	public const string s_KaijyuFire = "s_KaijyuFire"; 
	public const string s_KaijyuBeam = "s_KaijyuBeam"; 
	public const string s_punch = "s_punch";
	public const string s_hero = "s_hero";
	public const string s_beam = "s_beam";
	public const string s_pump = "s_pump";
	public const string s_bite = "s_bite";
	public const string s_whale = "s_whale";
	public const string s_squirting = "s_squirting";
	public const string s_dj = "s_dj";
	/// <summary>
	/// s_KeyDrop here and s_key_drop below hold different strings, "s_KeyDrop" and "s_key_drop", so
	/// the two are not interchangeable.
	/// </summary>
	public const string s_KeyDrop = "s_KeyDrop"; 
	public const string s_run = "s_run";
	public const string s_jihanki = "s_jihanki";
	public const string s_scissors = "s_scissors";
	public const string s_buzzer = "s_buzzer";
	public const string s_WaterSupply = "s_WaterSupply"; 
	public const string s_fire = "s_fire"; 
	public const string s_patlamp = "s_patlamp"; 
	public const string s_BigButton = "s_BigButton"; 
	public const string s_booo = "s_booo";
	public const string s_count = "s_count";
	public const string s_rocket = "s_rocket";
	/// <summary>
	/// Numbered variants such as s_typing1 and s_typing2, or s_dj and s_dj2, are separate names.
	/// </summary>
	public const string s_typing1 = "s_typing1";
	public const string s_typing2 = "s_typing2";
	public const string s_dj2 = "s_dj2";

	public const string s_damage = "s_damage"; 
	/// <summary>
	/// The constant name and its value differ: s_exclam holds "s_ex".
	/// </summary>
	public const string s_exclam = "s_ex"; 
	public const string s_x = "s_x";

	// チュートリアル改修SE
	public const string s_set = "s_set";

	/// <summary>
	/// s_STstart holds "s_StageStart", which is longer than its constant name.
	/// </summary>
	public const string s_STstart = "s_StageStart";

	public const string s_thunder = "s_thunder"; 
	public const string s_balloon = "s_balloon"; 
	public const string s_boss = "s_boss"; 
	public const string s_camera = "s_camera"; 
	public const string s_cat = "s_cat"; 
	/// <summary>
	/// The lettered s_cl_ constants hold upper-case "s_CL_" values, while s_cl8 to s_cl12 keep
	/// lower case, so check the value rather than the constant name when matching a resource.
	/// </summary>
	public const string s_cl_a = "s_CL_a"; 
	public const string s_cl_b = "s_CL_b"; 
	public const string s_cl_c = "s_CL_c"; 
	public const string s_cl_d = "s_CL_d"; 
	public const string s_cl_e = "s_CL_e"; 
	public const string s_cl_f = "s_CL_f"; 
	public const string s_cl_g = "s_CL_g"; 
	public const string s_cl_h = "s_CL_h"; 
	public const string s_cl_i = "s_CL_i"; 
	public const string s_cl_j = "s_CL_j"; 
	public const string s_cl_k = "s_CL_k"; 
	public const string s_cl_l = "s_CL_l"; 
	public const string s_cl_m = "s_CL_m"; 
	public const string s_cl8 = "s_cl8"; 
	public const string s_cl9 = "s_cl9";
	public const string s_cl10 = "s_cl10"; 
	public const string s_cl12 = "s_cl12"; 
	public const string s_close = "s_close"; 
	public const string s_dog = "s_dog"; 
	public const string s_dont_open = "s_dont_open"; 
	public const string s_door_open = "s_door_open"; 
	public const string s_escape = "s_escape"; 
	public const string s_get = "s_get"; 
	/// <summary>
	/// Likewise, s_go_a to s_go_h hold "s_GO_" values, while s_go6_8 to s_go11 stay lower case.
	/// </summary>
	public const string s_go_a = "s_GO_a"; 
	public const string s_go_b = "s_GO_b"; 
	public const string s_go_c = "s_GO_c"; 
	public const string s_go_d = "s_GO_d"; 
	public const string s_go_e = "s_GO_e"; 
	public const string s_go_f = "s_GO_f"; 
	public const string s_go_g = "s_GO_g"; 
	public const string s_go_h = "s_GO_h"; 
	public const string s_go6_8 = "s_go6_8"; 
	public const string s_go7 = "s_go7"; 
	public const string s_go9 = "s_go9"; 
	public const string s_go10 = "s_go10"; 
	public const string s_go11 = "s_go11"; 
	public const string s_hummer = "s_hummer"; 
	public const string s_key_drop = "s_key_drop"; 
	public const string s_locker = "s_locker"; 
	public const string s_mat = "s_mat"; 
	public const string s_mouse = "s_mouse"; 
	public const string s_OK = "s_OK"; 
	public const string s_open = "s_open"; 
	public const string s_poster = "s_poster"; 
	public const string s_rain = "s_rain"; 
	public const string s_rock = "s_rock"; 
	public const string s_rod = "s_rod"; 
	/// <summary>
	/// s_a02, s_a05 and s_a06 use the short "s_a" prefix alongside the longer s_ani names.
	/// </summary>
	public const string s_a02 = "s_a02"; 
	public const string s_a05 = "s_a05"; 
	public const string s_a06 = "s_a06"; 
	public const string s_ani10 = "s_ani10"; 
	public const string s_ani1 = "s_ani1"; 
	/// <summary>
	/// s_ani3_4 is the one s_ani constant whose value uses the short form, "s_a03_04".
	/// </summary>
	public const string s_ani3_4 = "s_a03_04";
	public const string s_ani5_6 = "s_ani5_6"; 
	public const string s_ani7 = "s_ani7"; 
	public const string s_ani8 = "s_ani8"; 
	public const string s_ani9 = "s_ani9"; 
	public const string s_guitar = "s_guitar"; 
	public const string s_TV = "s_TV"; 
	public const string s_pond = "s_pond"; 
}
