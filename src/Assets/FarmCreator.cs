/*
 * Spawns one FarmObject for each paired Orientations and Positions entry, placed at
 * LevelQuadrants.getFromQuadrant, and hands both values to its BarricadeControl.
 */
using UnityEngine;

[System.Serializable]
public class FarmCreator : MonoBehaviour {

	public GameObject FarmObject;
	public string[] Orientations;
	public int[] Positions;

	private int _maxNumber;

	/// <summary>
	/// Limits the count to the shorter array, so unpaired entries are ignored.
	/// </summary>
	public virtual void SetNumbers()
	{
		_maxNumber = Orientations.Length;
		if ( Positions.Length < _maxNumber ) _maxNumber = Positions.Length;
	}

	public virtual void CreateFarms()
	{
		GameObject the_obj = null;
		Vector3 pos;
		for(int x = 0; x < _maxNumber; x++)
		{
			pos = LevelQuadrants.getFromQuadrant(Orientations[x], Positions[x]);
			the_obj = (GameObject)Instantiate(FarmObject, pos, transform.rotation);
			the_obj.GetComponent<BarricadeControl>().SetOrientation(Orientations[x]);
			the_obj.GetComponent<BarricadeControl>().Position = Positions[x];
		}
	}

	public virtual void Start () 
	{
		SetNumbers();
		CreateFarms();
	}

	public virtual void Update () 
	{
	}

	public virtual void Main () {}
}
