/*
 * Names three annotation styles with fixed integer values starting at zero.
 */
using UnityEngine;

public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE  = 0,
	ANNOTATION_BUBBLE  = 1,
	ANNOTATION_INLINE = 2,
}
