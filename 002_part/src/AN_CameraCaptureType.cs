/*
 * Lists the two capture modes as fixed integers, thumbnail or full size.
 */
using UnityEngine;

public enum AN_CameraCaptureType {
	Thumbnail      = 0,
	FullSizePhoto  = 1,
}											
