/*
 * Two invitation kinds: real time at zero and turn based at one.
 */
using UnityEngine;

public enum GP_InvitationType {
	INVITATION_TYPE_REAL_TIME  = 0,
	INVITATION_TYPE_TURN_BASED = 1
}
