/*
 * Declares the game's shared enumerations: scenes, item parts and ratings, rewards, game modes,
 * quests, animation names, character slots, abilities, buffs and states. Members without explicit
 * values number from 0, or from the previous member, in declaration order. Inserting or reordering
 * members therefore changes the integer of every later one, which matters wherever these values
 * are cast to int or stored. The two enums ending in Max use that final member as the count of the
 * names before it.
 */
using UnityEngine;

// Top Menu : Scene
public enum SceneType
{
	INTRO = 0,
	MAIN,
	LOADING,
	INGAME,
}

/// <summary>
/// Chained so WEAPON is 0 and RING is 4, forming a contiguous run from zero.
/// </summary>
public enum ItemParts
{
	WEAPON		= 0,
	HELMET		= WEAPON + 1,
	ARMOR		= HELMET + 1,
	NECK		= ARMOR	+ 1,
	RING		= NECK + 1,
}

/// <summary>
/// RATING_6 is 0 and RATING_1 is 5, so the integer value runs opposite to the number in the name.
/// </summary>
public enum ItemRating
{
	RATING_6 = 0,
	RATING_5,
	RATING_4,
	RATING_3,
	RATING_2,
	RATING_1,
}

public enum ItemSetType
{
	ABILITY = 0,
	BUFF,
}

/// <summary>
/// Chained from GOLD at 0, giving DIA 1 through TOWER_ENTER 13 in steps of one.
/// </summary>
public enum RewardType
{
	GOLD			= 0,
	DIA				= GOLD + 1,
	TIKET			= DIA + 1,
	MATERIAL		= TIKET + 1,
	ITEM			= MATERIAL + 1,
	REINFORCEMENT	= ITEM + 1,	// 강화
	MAKING_ITEM		= REINFORCEMENT + 1,
	DRAGON_POINT	= MAKING_ITEM + 1,
	PET				= DRAGON_POINT + 1,
	SCROLL			= PET + 1,
	TOWER_RESET		= SCROLL + 1,
	RELICS			= TOWER_RESET + 1,
	MAKING_RELICS	= RELICS + 1,
	TOWER_ENTER		= MAKING_RELICS + 1,
}

public enum GameModeType
{
	NORMAL,
	DRAGON,
	PVP,
	BOSS,
	WINNING,		// 토벌전
	EVENT,
	TOWER,
	INFINITY,
	LEGEND_BOSS,
}

public enum MaterialUIType
{
	MATERIAL,
	ITEM,
	RELICS,
}

public enum QuestType
{
	WEAPON_GETCHA	= 0,
	HELMET_GETCHA	,
	ARMOR_GETCHA	,
	ACCESSORIES_GETCHA,

	ITEM_UPGRADE,
	ITEM_MAKING,
	ITEM_SYNTHESIS,
	
	STAGE_10,

	RANKING,
}

public enum ItemAwakeningType
{
	NORMAL = 0,
	AWAKENING,
	LEGEND,
}

public enum StageRepeatType
{
	NONE,	// 다음 스테이지 데이터 없음
	CURR,	// 클리어한 게임모드
	NEXT,	// 다음 게임모드
}

public enum DialogType
{
	Alert = 0,
	Confirm,
	Ranking,
}

public enum FadeType
{
	FADE_IN = 0,
	FADE_OUT,
}

public enum MsgType
{
	NONE = 0,
	ITEM,
	PET,
}

public enum SkillProgressType
{
	AWAKE = 0,
	TIMER,
	CHECKHP,
}

public enum EAnimationEvent
{
	None = 0,
	AnimationStart,
	AttackStart,
	AttackFinish,
	AnimationFinish,
}

/// <summary>
/// Max evaluates to 47, the number of animation names before it, and grows by one for each name
/// added ahead of it.
/// </summary>
public enum ECEAnimationName
{
	idle = 0,
	walk,
	run,
	jump,
	attack1,
	attack2,
	attack3,
	attack4,
	attack5,
	behit,
	casting,
	casting_idle,
	dead,
	dead2,
	defense,
	deffense_idle,
	victory,
	victory2,
	victory3,
	lose,
	lose_idle,
	lose2,
	zombie_idle1,
	zombie_idle2,
	zombie_idle3,
	zombie_run,
	zombie_discover1,
	zombie_discover2,
	zombie_walk,
	zombie_attack1,
	zombie_attack2,
	zombie_attack3,
	zombie_attack4,
	zombie_behit,
	zombie_dead1,
	zombie_dead2,
	zombie_dead3,
	orc_idle,
	orc_walk,
	orc_run,
	orc_victory,
	orc_attack1,
	orc_attack2,
	orc_attack3,
	orc_behit,
	orc_dead,
	orc_dead2,
	Max,
}

/// <summary>
/// Max evaluates to 39, the count of slots before it; adding a slot above it raises Max by one.
/// </summary>
public enum ECharacterSlot
{
	Head = 0,
	Eyes,
	Eyeball,
	Mouse,
	Mouse_Zombie,
	Body,
	Body_ArmU_L,
	Body_ArmU_R,
	Body_ArmD_L,
	Body_ArmD_R,
	Body_LegU_L,
	Body_LegU_R,
	Body_LegD_L,
	Body_LegD_R,
	Hair,
	Hair_Side,
	Hair_Back,
	Eyebrows,
	Beard,
	Accessory,
	Accessory2,
	Neck,
	Armor,
	Armor_ArmU_L,
	Armor_ArmU_R,
	Armor_ArmD_L,
	Armor_ArmD_R,
	Armor_LegU_L,
	Armor_LegU_R,
	Armor_LegD_L,
	Armor_LegD_R,
	Cloak,
	Weapon,
	Shield,
	Quiver,
	Arrow,
	TeethD,
	TeethU,
	Viscera,
	Max,
}

public enum ELogWriter
{
	Bribetor = 0,
	TALNOVO,
}

public enum EMissionPatternName
{
	Line = 0,
	Rotate_Circle,
	Circle,
	Sprial,
	Rotate_Model,
	Rotate,
}

public enum EPHPName
{
	Get = 0,
	Get_OrInsert,
	Get_Range,
	Get_RandomKey,
	Update_Set_ID,
	Update_Set_ID_DoubleKey,
	Update_Set_Custom,
	Update_Add,
	Update_Set_ServerTime,
	Check_Value,
	Check_Count,
	Check_Time,
	CheckCount_AndUpdateAdd,
	CheckValue_AndUpdateSet,
	DeleteInfo,
	Insert,
}

public enum EStateInsertType
{
	Change = 0,
	Interrupt,
	Waiting,
}

public enum EStateTouch
{
	None = 0,
	Dragging,
	Pinching,
}

public enum EUIImage
{
	box_scroll = 0,
	box_scroll2,
}

public enum AbilityType
{
	ATT = 0,
	ATT_PER,
	DEF,
	DEF_PER,
	CRI,
	CRI_CHANCE,
	PENETRATE,
	GOLD,
	AVOID,
	HP_PER,
	HP,
	ATT_SPD,
	DOUBLE,
	COUNTER,
	DEX,
	MAX_DAMAGE,
	STUN_TOLERANCE,
}

public enum BuffType
{
	ATT_SPD = 0,
	VOMITING,
	DEF,
	ATT,
	DOT,
	STUN,
	CRI_CHANCE,
	MY_CHAR_LV_ATT_PERCENT_DOT,
	INVICIBLE,
	AVOID,
	PENETRATE,
	CRIT,
	PLAYER_ATT,
	HEAL_HP,
	RECOVER_SKILL,
	PLAYER_HP,
	STUN_DEF,
	CONTINUE_DOT,
	EVERY_CONTINUE_DOT,
}

public enum BuffTarget
{
	MYTEAM = 0,
	ENEMYTEAM,
}

public enum CharState
{
	ATTACK = 0,
	DAMAGE,
	STUN,
	DEAD,
}

public enum CharType
{
	PLAYER = 0,
	NPC,
}

public enum AdBuffType
{
	GOLD = 0,
	EXP,
	MATERIAL,
}
