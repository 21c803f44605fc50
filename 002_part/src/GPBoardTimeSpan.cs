/*
 * Same numbering as GCBoardTimeSpan, from TODAY at zero to ALL_TIME at two.
 */
using UnityEngine;

public enum GPBoardTimeSpan  {
	ALL_TIME = 2,
	WEEK     = 1,
	TODAY    = 0
}
