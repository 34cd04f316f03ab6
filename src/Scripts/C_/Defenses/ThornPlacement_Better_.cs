/*
 * ThornCreator snaps to the nearest level quadrant, then turns that quadrant into a thorn object.
 * GoToClosestQuadrant stores the ring number and compass orientation, and must run before
 * CreateThorns. CreateThorns picks the inner, middle or outer prefab by ring and applies the
 * rotation. It passes the orientation to ThornsOfNature and notifies the money controller if one
 * was set. Finally it destroys this creator object.
 */
using UnityEngine;
using System;

[Serializable]
public class ThornCreator : MonoBehaviour
{
	public GameObject InnerThorn;
	public GameObject MiddleThorn;
	public GameObject OuterThorn;
	private bool _isDragging;
	private int _position;
	private string _orientation;
	private Vector3 _theRotation;
	private LevelQuadrants levelQuadrants;
	private GameObject _moneyController;
	public ThornCreator()
	{
		_theRotation = new Vector3(0, 0, 0);
	}
	public virtual void SetTheMoneyController(GameObject theObject)
	{
		_moneyController = theObject;
	}
	public virtual void GoToClosestQuadrant()
	{
		var newPlace = LevelQuadrants.getClosestQuadrant(transform.position);
		_position = LevelQuadrants.getPosition(newPlace);
		_orientation = LevelQuadrants.getOrientation(newPlace);
		var nextRotation = default(float);
		// Each compass step is 45° around z, counted anticlockwise from N, so "E" gives 270 and
		// "NW" gives 45. An unmatched string keeps 0.
		if (_orientation == "N")
		{
			nextRotation = 0;
		}
		else if (_orientation == "NE")
		{
			nextRotation = 315;
		}
		else if (_orientation == "E")
		{
			nextRotation = 270;
		}
		else if (_orientation == "SE")
		{
			nextRotation = 225;
		}
		else if (_orientation == "S")
		{
			nextRotation = 180;
		}
		else if (_orientation == "SW")
		{
			nextRotation = 135;
		}
		else if (_orientation == "W")
		{
			nextRotation = 90;
		}
		else if (_orientation == "NW")
		{
			nextRotation = 45;
		}
		_theRotation.z = nextRotation;
	}
	public virtual void CreateThorns()
	{
		var theProperObject = default(GameObject);
		if (_position == 1)
		{
			theProperObject = InnerThorn;
		}
		else if (_position == 2)
		{
			theProperObject = MiddleThorn;
		}
		else if (_position == 3)
		{
			theProperObject = OuterThorn;
		}
		// Spawned at the origin; the prefab rotation is then overwritten by the stored z rotation.
		var theThorns = (GameObject)Instantiate(theProperObject, new Vector3(0, 0, 0), theProperObject.transform.rotation);
		theThorns.transform.localEulerAngles = _theRotation;
		((ThornsOfNature)(theThorns.GetComponent(typeof(ThornsOfNature)))).SetOrientation(_orientation);
		// The money controller is optional; without one, no charge values are updated.
		if (_moneyController != null)
		{
			((DefenseMoneyControl)(_moneyController.GetComponent(typeof(DefenseMoneyControl)))).ManageChargeValues();
		}
		Debug.Log("This is applied, it seems");
		Destroy(gameObject);
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
