/*
 * Serializable spawn settings: monster, second and direction arrays, with the distance defaulting
 * to 25.
 */
using UnityEngine;

[System.Serializable]
public class SpawnData{
//	variables
	public float spawnDistance;
	public int[] spawnMonster;
	public float[] spawnSecond;
	public string[] spawnDirection;
	
	public SpawnData(){
		spawnDistance = 25.0f;
	}
}
