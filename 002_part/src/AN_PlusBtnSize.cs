/*
 * Names four size options as the integers zero through three.
 */
using UnityEngine;

public enum AN_PlusBtnSize {
	SIZE_SMALL  = 0,
	SIZE_MEDIUM  = 1,
	SIZE_TALL  = 2,
	SIZE_STANDARD = 3,
}
