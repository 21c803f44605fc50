using UnityEngine;

public class MyGameData{
	
	public static void AddCoins(int amount){
		
	}
	
}
