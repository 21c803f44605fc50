/*
 * Seven placement values; None is zero, the other six name corners and middles.
 */
using UnityEngine;

public enum Alignments {
	None = 0, 
	LeftTop  = 1, 
	RightTop = 2, 
	LeftBot = 3, 
	RightBot = 4,
	MiddleTop = 5,
	MiddleBot = 6
}
