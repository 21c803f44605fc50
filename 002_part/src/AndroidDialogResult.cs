/*
 * Six dialog outcomes, numbered zero to five and starting with YES.
 */
using UnityEngine;

public enum AndroidDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}
