/*
 * Log levels from VERBOSE at zero to ERROR at three.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE = 0,
	INFO    = 1,
	WARNING = 2,
	ERROR   = 3
}
