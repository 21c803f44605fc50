using UnityEngine;

/// <summary>
/// Two collection kinds, where FRIENDS is zero and GLOBAL is one.
/// </summary>
public enum GCCollectionType {
	GLOBAL  = 1,
	FRIENDS = 0
}
