/*
 * Lists achievement kinds as an enum, with none as 0 and the others numbered 1 to 17.
 */
using UnityEngine;

public enum AchievType
{
	none = 0,
	ach0101 = 1,
	ach0201 = 2,
	ach0301 = 3,
	ach0401 = 4,
	ach0501 = 5,
	ach0601 = 6,
	ach0701 = 7,
	ach0801 = 8,
	ach0901 = 9,
	ach1001 = 10,
	ach2001 = 11,
	ach2101 = 12,
	ach3001 = 13,
	ach3101 = 14,
	ach3201 = 15,
	ach9001 = 16,
	ach9002 = 17
}
