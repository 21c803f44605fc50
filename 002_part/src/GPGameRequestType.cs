/*
 * Two request kinds numbered one and two, so the default value zero matches neither.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
