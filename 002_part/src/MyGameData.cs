/*
 * Adds amount to the saved Coins total; a missing key counts as zero.
 */
using UnityEngine;

public class MyGameData{
	
	public static void AddCoins(int amount){
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + amount);
	}
	
}
