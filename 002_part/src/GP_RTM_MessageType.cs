/*
 * Two message delivery kinds: reliable at zero and unreliable at one.
 */
using UnityEngine;

public enum GP_RTM_MessageType {
	Reliable   = 0,
	Unreliable = 1
}
