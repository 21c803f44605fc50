/*
 * Two achievement kinds: standard at zero and incremental at one.
 */
using UnityEngine;

public enum GPAchievementType  {
	TYPE_STANDARD    = 0,
	TYPE_INCREMENTAL = 1
}
