/*
 * Declares the game's shared identifiers as enums with explicit numbers, plus four delegate types
 * that each take a string. Most enums are in the global namespace, but the render mode, the sound
 * list and the delegates are in the UiParticles, gungame and NetEngine namespaces. Callers of
 * those need the matching using directive. Every member has a written value, so reordering lines
 * keeps each name's number.
 */
using UiParticles;

/// <summary>
/// TagID constants
/// </summary>
public enum TagID
{
	Ammo = 0,
	Coin = 1,
	SpeedUp = 2,
	Obstacle = 3,
	Bird = 4,
	Star = 5
}

/// <summary>
/// LayerID constants
/// </summary>
public enum LayerID
{
	/// <summary>
	/// Layer numbering starts at 8 and runs without gaps to 14.
	/// </summary>
	Gun = 8,
	Attract = 9,
	Prop = 10,
	OverLine = 11,
	ModelShow = 12,
	Bullet = 13,
	Enemy = 14
}

/// <summary>
/// STR constants
/// </summary>
public enum STR
{
	NONE = 0,
	CURRENCY_COIN = 1,
	CURRENCY_GEM = 2,
	CURRENCY_MONEY = 3,
	BUNNY = 4,
	CAT = 5,
	BEAR = 6,
	AMMO = 7,
	WEIGHT = 8,
	FIRE_RATE = 9,
	BEST_SCORE = 10,
	PLAY = 11,
	LOGIN = 12,
	INSUFFICIENT_GOLD = 13,
	NO_ADS = 14,
	START = 15,
	ENTER_YOUR_NAME = 16,
	GUIDE = 17,
	RANKING_TITLE = 18,
	RANKING_RANK = 19,
	RANKING_NAME = 20,
	RANKING_SCORE = 21,
	MY_RANK = 22,
	CONGRATULATION = 23,
	OK = 24,
	USER_PROTOCOL = 25,
	PRTOCOL_TITLE = 26,
	BEST_SCORE_INGAME = 27,
	LAST_SCORE = 28,
	ACTIVITY_DAILY_COINS = 29,
	ACTIVITY_DAILY_JUMP = 30,
	ACTIVITY_DAILY_CANDY = 31,
	ACTIVITY_DAILY_STAR = 32,
	TASK = 33,
	ACHIEVEMENT = 34,
	COIN = 35,
	CANDY = 36,
	JUMP = 37,
	STAR = 38,
	COLLECT = 39,
	UNFINISH = 40,
	CURRENCY_VIDEO = 41,

    /// <summary>
    /// These continue STR's unbroken run, so the entries cover 0 through 43 with no gaps.
    /// </summary>
    INSUFFICIENT_DIAMOND = 42,
    NO_VIDEO = 43,
}

/// <summary>
/// CurrencyID constants
/// </summary>
public enum CurrencyID
{
	Coin = 0,
	Gem = 1,
	Video = 2,
}

/// <summary>
/// ItemType constants
/// </summary>
public enum ItemType
{
	Coin = 0,
	Gem = 1,
	/// <summary>
	/// Each animal has four items after Coin and Gem, in the order Bunny, Cat, Bear. For example,
	/// Cat3 = 2 + 1*4 + 2 = 8.
	/// </summary>
	Bunny1 = 2,
	Bunny2 = 3,
	Bunny3 = 4,
	Bunny4 = 5,
	Cat1 = 6,
	Cat2 = 7,
	Cat3 = 8,
	Cat4 = 9,
	Bear1 = 10,
	Bear2 = 11,
	Bear3 = 12,
	Bear4 = 13
}
namespace UiParticles
{
	/// <summary>
	/// UiParticleRenderMode constants
	/// </summary>
	public enum UiParticleRenderMode
	{
		Billboard = 0,
		StreachedBillboard = 1
	}
}
namespace gungame
{
	/// <summary>
	/// SoundType constants
	/// </summary>
	public enum SoundType
	{
		Gold = 0,
		Star = 1,
		SpeedUp = 2,
		Click = 3,
		NoAmmo = 4,
		ShitLaugh = 5,
		Bird = 6,
		Candy = 7,
		Cry = 8,
		GetItem = 9
	}
}

/// <summary>
/// GunID constants
/// </summary>
public enum GunID
{
	Bunny = 0,
	Cat = 1,
	Bear = 2,
	/// <summary>
	/// Count equals the number of entries above it, 3. A new gun inserted before it pushes Count up
	/// by one.
	/// </summary>
	Count = 3,
}
/// <summary>
/// ActivityID constants
/// </summary>
public enum ActivityID
{
	/// <summary>
	/// Numbering starts at 7, so a cast of 0 to ActivityID gives no named member.
	/// </summary>
	DailyCoins = 7,
	DailyJump = 8,
	DailyCandy = 9,
	DailyStar = 10
}

/// <summary>
/// PropType constants
/// </summary>
public enum PropType
{
	Coin = 0,
	SpeedUp = 1,
	Ammo = 2,
	Obstacle = 3,
	Random = 4,
	Bird = 5,
	Star = 6
}

/// <summary>
/// PropColumn constants
/// </summary>
public enum PropColumn
{
	/// <summary>
	/// The five columns are numbered 0 to 4 from left to right.
	/// </summary>
	Left = 0,
	LeftMiddle = 1,
	Middle = 2,
	RightMiddle = 3,
	Right = 4
}

/// <summary>
/// RequireID constants
/// </summary>
public enum RequireID
{
	/// <summary>
	/// None takes 0, so each currency here is one higher than in CurrencyID. For example, Gem is 2
	/// here but 1 there.
	/// </summary>
	None = 0,
	Coin = 1,
	Gem = 2,
	Video = 3
}
namespace NetEngine
{
	/// <summary>
	/// The success and fail types share a signature but are separate delegate types, so one can't
	/// be assigned to the other without wrapping.
	/// </summary>
	public delegate void DelegateHeartDataSuccessCallBack(string data);
	public delegate void DelegateHeartDataFailCallBack(string data);
	public delegate void DelegateGameDataSuccessCallBack(string data);
	public delegate void DelegateGameDataFailCallBack(string data);
}

/// <summary>
/// SkinID constants
/// </summary>
public enum SkinID
{
	/// <summary>
	/// There are fifteen skins per animal in the order Bunny, Bear, Cat, unlike GunID's Bunny, Cat,
	/// Bear. Each skin's number is the block start plus its suffix.
	/// </summary>
	Bunny00 = 0,
	Bunny01 = 1,
	Bunny02 = 2,
	Bunny03 = 3,
	Bunny04 = 4,
	Bunny05 = 5,
	Bunny06 = 6,
	Bunny07 = 7,
	Bunny08 = 8,
	Bunny09 = 9,
	Bunny10 = 10,
	Bunny11 = 11,
	Bunny12 = 12,
	Bunny13 = 13,
	Bunny14 = 14,
	/// <summary>
	/// The Bear block starts at 15, so Bear03 = 15 + 3 = 18.
	/// </summary>
	Bear00 = 15,
	Bear01 = 16,
	Bear02 = 17,
	Bear03 = 18,
	Bear04 = 19,
	Bear05 = 20,
	Bear06 = 21,
	Bear07 = 22,
	Bear08 = 23,
	Bear09 = 24,
	Bear10 = 25,
	Bear11 = 26,
	Bear12 = 27,
	Bear13 = 28,
	Bear14 = 29,
	/// <summary>
	/// The Cat block starts at 30, so Cat14 = 44, the last value.
	/// </summary>
	Cat00 = 30,
	Cat01 = 31,
	Cat02 = 32,
	Cat03 = 33,
	Cat04 = 34,
	Cat05 = 35,
	Cat06 = 36,
	Cat07 = 37,
	Cat08 = 38,
	Cat09 = 39,
	Cat10 = 40,
	Cat11 = 41,
	Cat12 = 42,
	Cat13 = 43,
	Cat14 = 44,
}
