/*
 * Send kinds: reliable at zero and unreliable at one.
 */
using UnityEngine;

public enum GameCenterDataSendType  {
	RELIABLE    = 0,
	UNRELIABLE  = 1
}
