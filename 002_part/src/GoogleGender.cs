/*
 * Gender values with Unknown at zero, so the default value reads as Unknown.
 */
using UnityEngine;

public enum GoogleGender {
	Unknown = 0,
	Male    = 1,
	Female  = 2
}
