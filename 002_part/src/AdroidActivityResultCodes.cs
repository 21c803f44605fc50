/*
 * Result codes where OK is -1 and canceled is 0, as in Android activities.
 */
using UnityEngine;

public enum AdroidActivityResultCodes {
	RESULT_OK       = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER= 1
}
