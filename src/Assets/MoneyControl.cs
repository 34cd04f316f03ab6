using UnityEngine;

//	- Script for handling amount of money difference in various scenarios

public abstract class MoneyControl
{
   //class to access anywhere, but one instnace of it
	[System.NonSerialized] static private int totalMoney = 100;
	
	public static void addMoney(int amount)
	{
		totalMoney += amount;
	}
	
	public static bool spendMoney(int amount)
	{
		totalMoney -= amount;
		if(totalMoney < 0)
		{
			totalMoney += amount;
			return false;
		}
		
		return true;
	}
	
	public static int getMoney()
	{
		return totalMoney;
	}
	
	public static void setMoney(int newValue)
	{
		totalMoney = newValue;
	}
}
