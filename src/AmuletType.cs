/*
 * Enumerates amulet kinds with explicit numbers; amulet206, amulet405, amulet505 and amulet605
 * take 30 to 33 at the end, so name order and numeric order differ.
 */
using UnityEngine;

public enum AmuletType
{
	none = 0,
	amulet001 = 1,
	amulet002 = 2,
	amulet003 = 3,
	amulet004 = 4,
	amulet101 = 5,
	amulet102 = 6,
	amulet103 = 7,
	amulet104 = 8,
	amulet201 = 9,
	amulet202 = 10,
	amulet203 = 11,
	amulet204 = 12,
	amulet205 = 13,
	amulet301 = 14,
	amulet302 = 15,
	amulet303 = 16,
	amulet304 = 17,
	amulet401 = 18,
	amulet402 = 19,
	amulet403 = 20,
	amulet404 = 21,
	amulet501 = 22,
	amulet502 = 23,
	amulet503 = 24,
	amulet504 = 25,
	amulet601 = 26,
	amulet602 = 27,
	amulet603 = 28,
	amulet604 = 29,
	amulet206 = 30,
	amulet405 = 31,
	amulet505 = 32,
	amulet605 = 33
}
