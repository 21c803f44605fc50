/*
 * Achievement states: unlocked is zero, revealed is one, hidden is two.
 */
using UnityEngine;

public enum GPAchievementState  {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN   = 2
}
