/*
 * Declares shared enums for bonus items, chests, coupons, characters, quests, store offers, social
 * and server settings, and holds no logic. Several of these types reuse the same names with
 * different numbers. A value therefore converts from one type to another only by name or through a
 * per-range offset, not by a plain cast.
 */
using UnityEngine;

/// <summary>
/// Shares names such as dynamite, bomb and hammer with MainPlayerItem and PlayerBonus but not their
/// numbers: dynamite is 1 here, 10 in MainPlayerItem and 9 in PlayerBonus.
/// </summary>
public enum ChestIdType
{
	none = 0,
	dynamite = 1,
	multicolor = 2,
	bomb = 3,
	fan = 4,
	lightning = 5,
	hard = 6,
	soft2 = 7,
	soft1 = 8,
	linehor = 9,
	linevert = 10,
	hammer = 11,
	hand = 12,
	pers = 13
}

/// <summary>
/// normal is 0, so a default Complexity value is normal rather than one of the easier settings.
/// </summary>
public enum Complexity
{
	normal = 0,
	easy = 1,
	weryeasy = 2,
	weryeasy2 = 3
}

public enum CouponActType
{
	none = 0,
	hard = 1,
	soft1 = 2,
	soft2 = 3,
	playerbonus = 4,
	pers = 5,
	portal = 6
}

public enum CouponType
{
	none = 0,
	coupon1 = 1
}

public enum DTDBuildType
{
	none = 0,
	basic1_greystoneZodiac = 1,
	basic1_woodenLow = 2,
	basic1_classicCastle = 3,
	quest1_catCastle = 4,
	basic1_simpleRocks = 5,
	basic1_woodenHorseRedRoof = 6,
	quest1_stoneRedCarpetHigh = 7,
	quest1_stoneRedCarpet = 8,
	quest1_violetIce = 9
}

public enum DTDPointType
{
	none = 0,
	portal = 1,
	bridge = 2,
	castle = 3,
	road = 4,
	tavern = 5
}

/// <summary>
/// None and Empty are separate members; None is 0 and is what a default FountanState holds.
/// </summary>
public enum FountanState
{
	None = 0,
	Empty = 1,
	Active = 2,
	Ready = 3
}

public enum ItemType
{
	none = 0,
	bonus = 1,
	soft = 2,
	hard = 3,
	amulet = 4,
	pers = 5,
	pantheonbuild = 6
}

/// <summary>
/// Puts bonuses, soft and hard entries, amulets, characters and builds into one numbering. linehor
/// to infinitelife (1 to 11) sit one above the same names in PlayerBonus, e.g. bomb is 3 here and 2
/// there.
/// </summary>
public enum MainPlayerItem
{
	none = 0,
	linehor = 1,
	linevert = 2,
	bomb = 3,
	multicolor = 4,
	lightning = 5,
	moves = 6,
	hammer = 7,
	hand = 8,
	fan = 9,
	dynamite = 10,
	infinitelife = 11,
	moves1 = 12,
	soft1 = 13,
	soft2 = 14,
	hard = 15,
	/// <summary>
	/// Amulets here follow name order, so amulet001 to amulet205 are 15 above AmuletType
	/// (amulet205: 28 against 13). From amulet206 on that gap breaks: amulet206 is 29 here and 30
	/// in AmuletType.
	/// </summary>
	amulet001 = 16,
	amulet002 = 17,
	amulet003 = 18,
	amulet004 = 19,
	amulet101 = 20,
	amulet102 = 21,
	amulet103 = 22,
	amulet104 = 23,
	amulet201 = 24,
	amulet202 = 25,
	amulet203 = 26,
	amulet204 = 27,
	amulet205 = 28,
	amulet206 = 29,
	amulet301 = 30,
	amulet302 = 31,
	amulet303 = 32,
	amulet304 = 33,
	amulet401 = 34,
	amulet402 = 35,
	amulet403 = 36,
	amulet404 = 37,
	amulet405 = 38,
	amulet501 = 39,
	amulet502 = 40,
	amulet503 = 41,
	amulet504 = 42,
	amulet505 = 43,
	amulet601 = 44,
	amulet602 = 45,
	amulet603 = 46,
	amulet604 = 47,
	amulet605 = 48,
	/// <summary>
	/// pers00 to pers43 are 48 above the same names in PersType (pers00: 49 against 1); pers29 is
	/// the exception, 175 here and 43 there.
	/// </summary>
	pers00 = 49,
	pers16 = 50,
	pers05 = 51,
	pers19 = 52,
	pers18 = 53,
	pers09 = 54,
	pers14 = 55,
	pers17 = 56,
	pers13 = 57,
	pers01 = 58,
	pers12 = 59,
	pers15 = 60,
	pers02 = 61,
	pers06 = 62,
	pers07 = 63,
	pers03 = 64,
	pers04 = 65,
	pers08 = 66,
	pers10 = 67,
	pers11 = 68,
	pers20 = 69,
	pers21 = 70,
	pers22 = 71,
	pers23 = 72,
	pers24 = 73,
	pers25 = 74,
	pers26 = 75,
	pers27 = 76,
	pers28 = 77,
	pers31 = 78,
	pers32 = 79,
	pers33 = 80,
	pers34 = 81,
	pers35 = 82,
	pers36 = 83,
	pers37 = 84,
	pers38 = 85,
	pers39 = 86,
	pers40 = 87,
	pers41 = 88,
	pers42 = 89,
	pers43 = 90,
	/// <summary>
	/// Seven group numbers for each leading digit 1 to 3, each with suffixes _1 to _4, give 84
	/// entries filling 91 to 174.
	/// </summary>
	Build100100_1 = 91,
	Build100100_2 = 92,
	Build100100_3 = 93,
	Build100100_4 = 94,
	Build100200_1 = 95,
	Build100200_2 = 96,
	Build100200_3 = 97,
	Build100200_4 = 98,
	Build100300_1 = 99,
	Build100300_2 = 100,
	Build100300_3 = 101,
	Build100300_4 = 102,
	Build100400_1 = 103,
	Build100400_2 = 104,
	Build100400_3 = 105,
	Build100400_4 = 106,
	Build100500_1 = 107,
	Build100500_2 = 108,
	Build100500_3 = 109,
	Build100500_4 = 110,
	Build100600_1 = 111,
	Build100600_2 = 112,
	Build100600_3 = 113,
	Build100600_4 = 114,
	Build100700_1 = 115,
	Build100700_2 = 116,
	Build100700_3 = 117,
	Build100700_4 = 118,
	Build200100_1 = 119,
	Build200100_2 = 120,
	Build200100_3 = 121,
	Build200100_4 = 122,
	Build200200_1 = 123,
	Build200200_2 = 124,
	Build200200_3 = 125,
	Build200200_4 = 126,
	Build200300_1 = 127,
	Build200300_2 = 128,
	Build200300_3 = 129,
	Build200300_4 = 130,
	Build200400_1 = 131,
	Build200400_2 = 132,
	Build200400_3 = 133,
	Build200400_4 = 134,
	Build200500_1 = 135,
	Build200500_2 = 136,
	Build200500_3 = 137,
	Build200500_4 = 138,
	Build200600_1 = 139,
	Build200600_2 = 140,
	Build200600_3 = 141,
	Build200600_4 = 142,
	Build200700_1 = 143,
	Build200700_2 = 144,
	Build200700_3 = 145,
	Build200700_4 = 146,
	Build300100_1 = 147,
	Build300100_2 = 148,
	Build300100_3 = 149,
	Build300100_4 = 150,
	Build300200_1 = 151,
	Build300200_2 = 152,
	Build300200_3 = 153,
	Build300200_4 = 154,
	Build300300_1 = 155,
	Build300300_2 = 156,
	Build300300_3 = 157,
	Build300300_4 = 158,
	Build300400_1 = 159,
	Build300400_2 = 160,
	Build300400_3 = 161,
	Build300400_4 = 162,
	Build300500_1 = 163,
	Build300500_2 = 164,
	Build300500_3 = 165,
	Build300500_4 = 166,
	Build300600_1 = 167,
	Build300600_2 = 168,
	Build300600_3 = 169,
	Build300600_4 = 170,
	Build300700_1 = 171,
	Build300700_2 = 172,
	Build300700_3 = 173,
	Build300700_4 = 174,
	pers29 = 175
}

/// <summary>
/// There is no none member: 0 is marathonlinehor, which is also what a default MarathonType holds.
/// </summary>
public enum MarathonType
{
	marathonlinehor = 0,
	marathonlinevert = 1,
	marathonlightning = 2,
	marathonmulticolor = 3,
	marathonbomb = 4,
	marathonion = 5
}

public enum MetaQuestType
{
	none = 0,
	uselineverthor = 1,
	usemulticolor = 2,
	usebomba = 3,
	winlevels = 4,
	winlevel3star = 5,
	winlevel3starnumber = 6,
	playdayscount = 7,
	reachlevel = 8,
	inviteplayers = 9,
	getperscount = 10
}

public enum MimicType
{
	Normal = 0,
	Scary = 1,
	Joy = 2,
	Sad = 3,
	Sleep = 4
}

public enum OrientType
{
	auto = 0,
	portrait = 1,
	landscape = 2
}

public enum PantheonPlayerType
{
	top = 0,
	friend = 1
}

/// <summary>
/// Characters follow the same order as the pers range of MainPlayerItem, with pers29 last at 43.
/// </summary>
public enum PersType
{
	none = 0,
	pers00 = 1,
	pers16 = 2,
	pers05 = 3,
	pers19 = 4,
	pers18 = 5,
	pers09 = 6,
	pers14 = 7,
	pers17 = 8,
	pers13 = 9,
	pers01 = 10,
	pers12 = 11,
	pers15 = 12,
	pers02 = 13,
	pers06 = 14,
	pers07 = 15,
	pers03 = 16,
	pers04 = 17,
	pers08 = 18,
	pers10 = 19,
	pers11 = 20,
	pers20 = 21,
	pers21 = 22,
	pers22 = 23,
	pers23 = 24,
	pers24 = 25,
	pers25 = 26,
	pers26 = 27,
	pers27 = 28,
	pers28 = 29,
	pers31 = 30,
	pers32 = 31,
	pers33 = 32,
	pers34 = 33,
	pers35 = 34,
	pers36 = 35,
	pers37 = 36,
	pers38 = 37,
	pers39 = 38,
	pers40 = 39,
	pers41 = 40,
	pers42 = 41,
	pers43 = 42,
	pers29 = 43
}

/// <summary>
/// none is -1, so linehor is 0 and a default PlayerBonus is linehor, not none; a test for no bonus
/// has to compare against -1.
/// </summary>
public enum PlayerBonus
{
	none = -1,
	linehor = 0,
	linevert = 1,
	bomb = 2,
	multicolor = 3,
	lightning = 4,
	moves = 5,
	hammer = 6,
	hand = 7,
	fan = 8,
	dynamite = 9,
	infinitelife = 10
}

public enum PlayerSkill
{
	none = 0,
	addmove = 1,
	addsoft2 = 2,
	addscore = 3,
	acceleratelife = 4,
	acceleratesoft1 = 5,
	acceleratesoft2 = 6,
	reduceteleportcost = 7
}

/// <summary>
/// point18 is 22, placed after point38, so numbers do not follow name order; there is no none and 0
/// is point11.
/// </summary>
public enum PointType
{
	point11 = 0,
	point12 = 1,
	point13 = 2,
	point14 = 3,
	point15 = 4,
	point16 = 5,
	point17 = 6,
	point21 = 7,
	point22 = 8,
	point23 = 9,
	point24 = 10,
	point25 = 11,
	point26 = 12,
	point27 = 13,
	point31 = 14,
	point32 = 15,
	point33 = 16,
	point34 = 17,
	point35 = 18,
	point36 = 19,
	point37 = 20,
	point38 = 21,
	point18 = 22
}

public enum SaleLangType
{
	EN = 0,
	RU = 1,
	FR = 2,
	DE = 3,
	ES = 4,
	CH = 5
}

public enum SaleOSType
{
	iOS = 0,
	Android = 1
}

public enum ServerResult
{
	localdata = 0,
	datafromserver = 1,
	noserverconnect = 2
}

public enum SocialPlatform
{
	none = 0,
	VK = 1,
	OK = 2,
	FB = 3
}

public enum SocialServer
{
	none = 0,
	local = 1,
	sm4_galbeto_com = 2
}

public enum SocialStage
{
	none = 0,
	prod = 1,
	dev = 2,
	test = 3
}

public enum SoftResult
{
	none = 0,
	normal = 1,
	dable = 2,
	triple = 3,
	amulet = 4
}

public enum SoftType
{
	none = 0,
	soft1 = 1,
	soft2 = 2
}

public enum SpecialOfferType
{
	starter = 0,
	progress = 1,
	baza = 2
}

public enum StoreType
{
	none = 0,
	store = 1,
	special = 2,
	progress = 3
}

public enum SurpriceType
{
	none = 0,
	surprice = 1,
	gotcha = 2
}
