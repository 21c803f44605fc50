/*
 * Time spans whose values run from TODAY at zero to ALL_TIME at two.
 */
using UnityEngine;

public enum GCBoardTimeSpan  {
	ALL_TIME = 2,
	WEEK     = 1,
	TODAY    = 0
}
