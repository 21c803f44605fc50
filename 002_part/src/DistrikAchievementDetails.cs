using UnityEngine;

/// <summary>
/// Serializable so Unity can persist the array; element types must be too.
/// </summary>
[System.Serializable]
public class DistrikAchievementDetails {
	public AchievementDetails[] achievementDetails;
}
