/*
 * Collection kinds with GLOBAL at zero and FRIENDS at one, the reverse of GCCollectionType.
 */
using UnityEngine;

public enum GPCollectionType  {
	GLOBAL  = 0,
	FRIENDS = 1
}
