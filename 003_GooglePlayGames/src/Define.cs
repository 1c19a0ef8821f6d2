/*
 * Holds shared constants and small enums for the game: limits, timers, percentages, effect ids,
 * material and scroll ids, and achievement id strings. Several values are built from earlier ones,
 * so editing a base value moves every value derived from it. Members of the enums here that have
 * no explicit value number upward from the member before them.
 */
using UnityEngine;

//===================================
// 코드 가독성 향상을 위한 상수 선언
//===================================
public static class Define
{
	/// <summary>
	/// Sentinel meaning no valid index; -1 lies below any zero-based position.
	/// </summary>
	public const int INVALIID_INDEX = -1;

	public const string MY_COUPON	= "ITEM";
	public const string MY_COUPON2 = "ITEM_COUPON";

	public const string MASTER_COUPON = "YOUR_MASTER_COUPON";

	public const int AD_TIME = 20;
	/// <summary>
	/// Written as 60 * 24, which evaluates to 1440.
	/// </summary>
	public const int AD_ITEM = 60 * 24;
	public const int AD_BUFF_TIME = 10;
	
	/// <summary>
	/// These terms are float constants written as whole numbers, so expressions that use them
	/// compute in float.
	/// </summary>
	public const float RANKING_CHARGE_TERM = 20;
	public const float STAGE_WINNING_CLEAR_TERM = 150;
	public const float STAGE_BOSS_CLEAR_TERM = 90;
	public const float STAGE_BOSS_FAILED_TERM = 5;
	public const float STAGE_DRAGON_TERM = 90;

	public const float DRAGON_STAGE_LIMIT_TIME = 60;
	public const float LEGEND_BOSS_LIMIT_TIME = 120;

	public const int STAGE_UNDEAD_START_INDEX = 5;
	public const int STAGE_FOREST_START_INDEX	= 10;
	
	/// <summary>
	/// 3 * 24 * 60 evaluates to 4320.
	/// </summary>
	public const float DATA_LOAD_TERM= 3 * 24 * 60;
	public const float EVENT_TERM	= 120;
	public const float MAX_EVENT_TIME = 201.9f;

	public const int MAX_DRAGON_LV = 3;
	public const int MAX_DRAGON_ENTER = 5;
	public const int MAX_DRAGON_TIME_TERM = 5;

	public const int MAX_LEGEND_BOSS_ENTER = 3;
	public const int CHECK_AD_BOX_LV = 10;

	public const int MAX_INVEN 			= 110;
	public const int MAX_PET_LV			= 10;
	public const int MAX_ITEM_LV			= 10;
	/// <summary>
	/// Derived as MAX_ITEM_LV - 1, so it is 9 now and follows any change to MAX_ITEM_LV.
	/// </summary>
	public const int MAX_ITEM_LV_BASIC 	= MAX_ITEM_LV - 1;
	public const int MAX_ITEM_SET			= 6;
	public const int MAX_SYNTHESIS_COUNT	= 3;
	public const int MAX_EVENT_ENTER		= 3;

	public const int EXP_START = 50;
	public const float EXP_MULTI = 1.24f;
	public const int EXP_MAX_LV	= 80;
	public const int LV_ADD_POINT = 5;

	public const int STAGE_SELECT_TERM = 1;
	public const int ADD_BATTLE_ENTER_TIME = 5;
	public const int MAX_BATTLE_ENTER	= 10;
	public const int UPDATE_DB_TIME	= 1 * 60;
	/// <summary>
	/// 60 * 24 * 7 evaluates to 10080, seven times AD_ITEM.
	/// </summary>
	public const int PACKAGE_RE_BUY_TIME	= 60 * 24 * 7;
	public const int ADD_RANK_SCORE	= 2;
	/// <summary>
	/// Negative, unlike ADD_RANK_SCORE, so adding it lowers a score by 10.
	/// </summary>
	public const int AD_PANELITY_RANK_SCORE = -10;

	/// <summary>
	/// 10 * 60 evaluates to 600.
	/// </summary>
	public const int CHECK_GOLD_HACK_TIME	= 10 * 60;

	public const int ADD_AWAKING_VALUE	= 15;
	public const float ROUND3_ADD_EXP	= 0.5f;

	public const int MAX_TOWER_FAILED = 25;
	public const int MAX_TOWER_ENTER = 10;

	public const int MAX_INFINITY_ENTER = 3;

	public const int PVP_RANK_TERM = 10;

	public const int ADD_RELICS_PERCENT = 2;

	public const int STAGE_DROP_MATERIAL_TERM = 4;

	public const int LEGEND_PERCENT = 3;

	public const int PET_GETCHA_PERCENT = 25;
}

public enum LanguageType
{
	KOREAN = 0,
	ENGLISH,
	JAPANESE,
}

public enum SpritesType
{
	SPRITES = 0,
	BG,
	ITEM,
	ATT_TEXT,
}

/// <summary>
/// Integer ids chained by offsets from HIT, which work out to HIT 0, CRITICAL 1, ATT_TEXT_IMAGE 2,
/// GET_CHA 3, STUN 5, ConfettiBlast 10, ATT_TEXT 12, UPGRADE 13, ITEM_GET 17, DROP_GOLD 19, then
/// 20, 21 and 22. Offsets larger than 1 leave unnamed values between ids, and changing any one
/// offset shifts every id after it.
/// </summary>
internal static class EffDefine
{
	public const int HIT				= 0;
	public const int CRITICAL 		= HIT + 1;
	public const int ATT_TEXT_IMAGE	= CRITICAL + 1;
	public const int GET_CHA			= ATT_TEXT_IMAGE + 1;
	public const int STUN				= GET_CHA + 2;
	public const int ConfettiBlast	= STUN + 5;
	public const int ATT_TEXT			= ConfettiBlast + 2;

	public const int UPGRADE			= ATT_TEXT + 1;
	
	public const int ITEM_GET			= UPGRADE + 4;
	public const int DROP_GOLD 		= ITEM_GET + 2;

	public const int CRITICAL_AWAKENING = DROP_GOLD + 1;
	public const int CRITICAL_AWAKENING_LEGEND = CRITICAL_AWAKENING + 1;
	public const int FAILED = CRITICAL_AWAKENING_LEGEND + 1;
}

public enum MaterialType
{
	/// <summary>
	/// Starts at 25 rather than 0, so the chained members are 26, 27 and 28.
	/// </summary>
	SOUL				= 25,
	EVENT_POCKET		= SOUL + 1,
	INFINITY_BOX		= EVENT_POCKET + 1,
	LEGENDARY_STONE		= INFINITY_BOX + 1,
}

public enum MakingItemType
{
	/// <summary>
	/// Chained from 0, so the scrolls run WEAPON_SCROLL 0 to LEGENDARY_SCROLL 4.
	/// </summary>
	WEAPON_SCROLL		= 0,
	HELMET_SCROLL		= WEAPON_SCROLL	+ 1,
	ARMOR_SCROLL		= HELMET_SCROLL + 1,
	ACCESSORIES_SCROLL	= ARMOR_SCROLL + 1,
	LEGENDARY_SCROLL	= ACCESSORIES_SCROLL + 1,
}

public enum TimerType
{
	HMS = 0,
}

/// <summary>
/// Marked as flags but numbered in sequence, SoundEffect 1, BGM 2, All 3, so All equals SoundEffect
/// | BGM and a bitwise test against All matches either flag.
/// </summary>
[System.FlagsAttribute]
public enum EVolumeOff
{
	None = 0,

	SoundEffect,
	BGM,
	All,
}

public static class GPGSIds
{
	public const string achievement_5000m = "YOUR_ACHIEVEMENT_ID_5000M";
	public const string achievement_50000m = "YOUR_ACHIEVEMENT_ID_50000M";
	public const string achievement_100m = "YOUR_ACHIEVEMENT_ID_100M";
	public const string achievement_500m = "YOUR_ACHIEVEMENT_ID_500M";
	public const string achievement_1m = "YOUR_ACHIEVEMENT_ID_1M";
	public const string achievement_1000m = "YOUR_ACHIEVEMENT_ID_1000M";
	public const string achievement_10000m = "YOUR_ACHIEVEMENT_ID_10000M";
}
