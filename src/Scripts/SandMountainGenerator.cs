/*
 * Runs a repeating sandstorm cycle that swaps sets of mountains. A random layout table is picked
 * and rotated, and a random wait and mountain count are rolled. Update then steps a three-state
 * machine: halfway through the wait the current mountains sink, at its end the storm plays, and a
 * second later new mountains are drawn from the table without repeats and rise. After
 * ChangeDuration a new table and new values are rolled. SetStartValues must run first, since the
 * later steps use the lists, tables and storm copy it sets up.
 */
using UnityEngine;

public class SandMountainGenerator : MonoBehaviour {
	
	public GameObject MountainObject;
	public GameObject SandStormParticles;
	
	public int MinMountains;
	public int MaxMountains;
	
	public float MinTimeToChange;
	public float MaxTimeToChange;
	
	public float ChangeDuration;
	
	public bool StartWithMountains;
	
	private float _nextChangeTime;
	private int _nextMountains;
	
	private int _mapSize;
	
	/// <summary>
	/// These lists are sized to MaxMountains and filled from index 0 each cycle by
	/// ArrangeMountains.
	/// </summary>
	private string[] _usedOrientations;
	private int[] _usedPositions;
	
	private string[] _usedMapO;
	private int[] _usedMapP;
	
	private GameObject[] _activeMountainList;
	
	private int _mountainState;
	private float _timer;
	private bool _justHid;
	
	/// <summary>
	/// Three layout tables of orientation and ring pairs, read in parallel; A and C hold 12 spots,
	/// B holds 11.
	/// </summary>
	private string[] _mapOrientationA;
	private int[] _mapPositionA;
	private string[] _mapOrientationB;
	private int[] _mapPositionB;
	private string[] _mapOrientationC;
	private int[] _mapPositionC;

	public void EmptyLists(){
		_usedOrientations = new string[MaxMountains];
		_usedPositions = new int[MaxMountains];
		_activeMountainList = new GameObject[MaxMountains];
	}
	
	public string[] SetFullOrientations(){
		string[] list = new string[] {
			"N","NE","E","SE","S","SW","W","NW"
		};
		
		return list;
	}
	
	/// <summary>
	/// Numbers the compass 0 to 7 clockwise from N, adds theRotation and wraps once; for example,
	/// SW (5) + 4 = 9, and 9 - 8 = 1 gives NE. An unknown string counts as N.
	/// </summary>
	public string RotateOrientation(string theValue, int theRotation){
		var theInt = 0;
		
		if(theValue == "N") theInt = 0;
		else if(theValue == "NE") theInt = 1;
		else if(theValue == "E") theInt = 2;
		else if(theValue == "SE") theInt = 3;
		else if(theValue == "S") theInt = 4;
		else if(theValue == "SW") theInt = 5;
		else if(theValue == "W") theInt = 6;
		else if(theValue == "NW") theInt = 7;
		
		theInt += theRotation;
		
		if(theInt > 7) theInt -= 8;
		
		if(theInt==0) theValue = "N";
		else if(theInt==1) theValue = "NE";
		else if(theInt==2) theValue = "E";
		else if(theInt==3) theValue = "SE";
		else if(theInt==4) theValue = "S";
		else if(theInt==5) theValue = "SW";
		else if(theInt==6) theValue = "W";
		else if(theInt==7) theValue = "NW";
		
		return theValue;
	}
	
	/// <summary>
	/// Returns a copy one shorter with the element at theIndex left out; for example, {N, S, E} at
	/// 1 gives {N, E}.
	/// </summary>
	public string[] TakeFromStringArray(string[] theArray, int theIndex){
		var newArray = new string[theArray.Length - 1];
		var j = 0;
		
		for(var i = 0; i < theArray.Length; i++){
			if(i != theIndex){
				newArray[j] = theArray[i];
				j++;
			}
		}
		
		return newArray;
	}
	
	public int[] TakeFromIntArray(int[] theArray, int theIndex){
		var newArray = new int[theArray.Length - 1];
		var j = 0;
		
		for(var i = 0; i < theArray.Length; i++){
			if(i != theIndex){
				newArray[j] = theArray[i];
				j++;
			}
		}
		
		return newArray;
	}
	
	/// <summary>
	/// Clamps the counts so at most 11 mountains are drawn, which even the 11-spot table B can
	/// supply, and so no random range has its max below its min.
	/// </summary>
	public void SetStartValues(){
		if(MinMountains < 0) MinMountains = 0;
		if(MaxMountains > 11) MaxMountains = 11;
		
		if(MaxMountains < MinMountains) MaxMountains = MinMountains;
		if(MaxTimeToChange < MinTimeToChange) MaxTimeToChange = MinTimeToChange;
		
		// The field is replaced by an inactive scene copy, so all later toggling acts on that
		// copy.
		var newSandStorm = Instantiate(SandStormParticles,SandStormParticles.transform.position,SandStormParticles.transform.rotation) as GameObject;
		SandStormParticles = newSandStorm;
		if(SandStormParticles.activeInHierarchy)
			SandStormParticles.SetActive(false);
		
		EmptyLists();
		SetMaps();
	}
	
	public void SetMaps(){
		_mapOrientationA = new string[] {"N","S","N", "NE","SE","S","SW","NW","NE","SE","SW","NW"};
		_mapPositionA = new int[] {3,3,2,2,2,2,2,2,1,1,1,1};
		_mapOrientationB = new string[] {"N","SE","W","N","NE","SW","W","NE","E","S","SW"};
		_mapPositionB = new int[] {3,3,3,2,2,2,2,1,1,1,1};
		_mapOrientationC = new string[] {"N","NE","S","SW","N","SE","S","NW","N","SE","S","NW"};
		_mapPositionC = new int[] {3,3,3,3,2,2,2,2,1,1,1,1};
	}
	
	public void SetNewMap() {
		var randMap = Random.Range(0,3);
		// Random.Range with ints excludes the top, so randMap is 0 to 2 and randRotation is 0 to 6
		// steps of 45 degrees.
		var randRotation = Random.Range(0,7); //Number of iterations.
		
		if(randMap == 0){
			_usedMapO = _mapOrientationA;
			_usedMapP = _mapPositionA;
		}
		else if(randMap == 1){
			_usedMapO = _mapOrientationB;
			_usedMapP = _mapPositionB;
		}
		else if(randMap == 2){
			_usedMapO = _mapOrientationC;
			_usedMapP = _mapPositionC;
		}
		
		// The rotation is written into the stored table itself, so it adds to any rotation left
		// there by earlier calls.
		if(randRotation != 0)
			for(var i = 0; i < _usedMapO.Length; i++)
				_usedMapO[i] = RotateOrientation(_usedMapO[i],randRotation);
	}
	
	public void ChangeValues(){
		// The float overload includes both ends, so the wait is MinTimeToChange to MaxTimeToChange
		// + 1 seconds; the int one excludes the top, so the count is MinMountains to MaxMountains.
		_nextChangeTime = Random.Range(MinTimeToChange,MaxTimeToChange + 1);
		_nextMountains = Random.Range(MinMountains,MaxMountains+ 1);
	}
	
	public void ActivateSandstorm(){
		// Switching off first makes an already active storm go through a fresh enable.
		if(SandStormParticles.activeInHierarchy) SandStormParticles.SetActive(false);
			SandStormParticles.SetActive(true);
	}
	
	public void HideMountains(){
		for(var i = 0; i < _activeMountainList.Length; i++)
			if(_activeMountainList[i] != null){
				(_activeMountainList[i].GetComponent(typeof(MountainControl)) as MountainControl).AnimateDie(ChangeDuration);
				_activeMountainList[i].AddComponent(typeof(DestroyAfterTime));
				(_activeMountainList[i].GetComponent(typeof(DestroyAfterTime)) as DestroyAfterTime).SecondsToDestroy = ChangeDuration + 1;
			}
	}
	
	public void ArrangeMountains(){
		if(_nextMountains == 0) return;
			
		var maxValue = 0;
		var randPos = 0;
		
		for(var i = 0; i < _nextMountains; i++){
			// Each pick removes its spot from _usedMapO and _usedMapP, so no spot repeats; the
			// shorter copies replace the references and leave the stored tables whole.
			maxValue = _usedMapO.Length;
			randPos = Random.Range(0,maxValue);
			
			_usedOrientations[i] = _usedMapO[randPos];
			_usedPositions[i] = _usedMapP[randPos];
			
			_usedMapO = TakeFromStringArray(_usedMapO,randPos);
			_usedMapP = TakeFromIntArray(_usedMapP,randPos);
			
			// OrderMountain comes before AnimateAppear so the quadrant model or wall exists before
			// the rise begins.
			_activeMountainList[i] = Instantiate(MountainObject,new Vector3(0,0,0), MountainObject.transform.rotation) as GameObject;
			(_activeMountainList[i].GetComponent(typeof(MountainControl)) as MountainControl).Orientation = _usedOrientations[i];
			(_activeMountainList[i].GetComponent(typeof(MountainControl)) as MountainControl).Position = _usedPositions[i];
			(_activeMountainList[i].GetComponent(typeof(MountainControl)) as MountainControl).OrderMountain();
			(_activeMountainList[i].GetComponent(typeof(MountainControl)) as MountainControl).AnimateAppear(ChangeDuration);
		}
	}
	
	// Use this for initialization
	public void Start () {
		SetStartValues();
		SetNewMap();
		ChangeValues();
		
		// A zero wait makes the first running frame start the storm at once.
		if(StartWithMountains) _nextChangeTime = 0;
	}
	
	// Update is called once per frame
	public void Update () {
		if(GUIControl.currentState != 1) return;
		_timer += Time.deltaTime;
		
		if(_mountainState == 0){
			// _justHid keeps the sink from firing every frame; it is cleared when the new
			// mountains are placed.
			if(_timer > _nextChangeTime / 2 && !_justHid){
				HideMountains();
				_justHid=true;
			}
			
			if(_timer > _nextChangeTime){
				_timer = 0;
				ActivateSandstorm();
				_mountainState = 1;
			}
		}
		else if(_mountainState == 1){
			// One second of storm passes before new mountains rise; EmptyLists drops the
			// references to the sunk ones, which DestroyAfterTime removes.
			if(_timer > 1){
				_justHid = false;
				_timer = 0;
				EmptyLists();
				ArrangeMountains();
				_mountainState = 2;
			}
		}
		else if(_mountainState == 2){
			// After the rise has had ChangeDuration, a new table, wait and count are rolled and
			// the cycle restarts.
			if(_timer > ChangeDuration) {
				_timer = 0;
				SetNewMap();
				ChangeValues();
				_mountainState = 0;
			}
		}
		
	}
}
