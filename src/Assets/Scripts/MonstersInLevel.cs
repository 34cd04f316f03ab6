/*
 * Groups five minion GameObject slots into one serializable record for a level.
 */
using UnityEngine;


[System.Serializable]
public class MonstersInLevel{
	
	public GameObject minion1;
	public GameObject minion2;
	public GameObject minion3;
	public GameObject minion4;
	public GameObject minion5;
}
