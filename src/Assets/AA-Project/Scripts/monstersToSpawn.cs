using UnityEngine;

[System.Serializable]
public class monstersToSpawn : MonoBehaviour {

	//When a monstersToSpawn is wave, it means that all monsters going to be 
	//spaw, will be spawned rapidly during a short period of time.
	public bool IsWave;
	public bool isLastWave;

	//Seconds after last wave to spawn these monstesr (!IsWave)
	public float seconds;

	//Monsters that are going to be spawned
	public int[] monsters;
	
	//Position where monsters should be spawned
	public string[] orientation;

	//Duration of wave
	public float WaveDuration;

	//Wave Style Spawn is a burst that spawn at done different seconds
	//where each burst be spawn EachBurstSpawn
	public float WaveSpawnEach;

	//GUIControl
	public GUIControl guiControl;

	private monsterSpawner spawning;

	private float currentTime;
	private int maxNumber;

	private float _nextSpawnTime;
	private float _timeToDie;

	// Use this for initialization
	void Start () {
		maxNumber = monsters.Length;
		if(orientation.Length < maxNumber){
			maxNumber = orientation.Length;
		}
		spawning =  transform.parent.GetComponent<monsterSpawner>();

		_nextSpawnTime = seconds;
		_timeToDie = seconds + WaveDuration;

	}
	
	// Update is called once per frame
	void Update () {

		if(GUIControl.currentState == 1){
			currentTime += Time.deltaTime;
		}

		int i;
		//Check what type of monsterToSpawn it is;
		if(!IsWave){
			//1.  Instantenous monster
			if(currentTime > (seconds - 0.2f)){
				spawning.spawnData.spawnMonster = new int[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnMonster[i] = monsters[i];
				}

				spawning.spawnData.spawnSecond = new float[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnSecond[i] = seconds;
				}

				spawning.spawnData.spawnDirection = new string[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnDirection[i] = orientation[i];
				}

				spawning.reloadSpawning();
				if(isLastWave){
					ManageLevel.isLastWave = true;
				}
				Destroy(this);
			}
		}else{
			//2. Wave style monster
			if(currentTime > (_nextSpawnTime-0.2f)){
				spawning.spawnData.spawnMonster = new int[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnMonster[i] = monsters[i];
				}

				spawning.spawnData.spawnSecond = new float[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnSecond[i] = _nextSpawnTime;
				}

				spawning.spawnData.spawnDirection = new string[maxNumber];
				for(i = 0; i < maxNumber; i++){
					spawning.spawnData.spawnDirection[i] = orientation[i];
				}
				
				spawning.reloadSpawning();
				_nextSpawnTime += WaveSpawnEach;
				if((_nextSpawnTime > _timeToDie) && isLastWave){
					ManageLevel.isLastWave = true;
				}
			}
			if(currentTime > (_timeToDie)){
				Destroy(this);
			}
		}
	}
}
