using System;
using UnityEngine;

// The other half of higlightControl: it finds the mouse pointer and the highlight sprites (children "position1",
// "lPosition1" and "rPosition1"), and puts them on the quadrants where the dragged object acts.
public partial class higlightControl
{
	private static string[] _orientations = new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

	public virtual void Start()
	{
		this.mousePosition = GameObject.FindWithTag("GameController").transform;
		foreach (Transform child in base.transform)
		{
			if (child.name == "position1") this._position1 = child.gameObject;
			else if (child.name == "lPosition1") this._lPosition1 = child.gameObject;
			else if (child.name == "rPosition1") this._rPosition1 = child.gameObject;
		}
		this.highlightPosition(10);
	}

	// A defense on one quadrant (1 to 3) of the orientation; any other position (0, 10) hides the highlight.
	public virtual void highlightPosition(int thePosition)
	{
		bool inLevel = thePosition >= 1 && thePosition <= 3;
		this.showAt(this._position1, inLevel, this.orientation, thePosition);
		this.showAt(this._lPosition1, false, this.orientation, thePosition);
		this.showAt(this._rPosition1, false, this.orientation, thePosition);
	}

	// An orb's reach: its orientation up to its range; a catapult (range 4) reaches the outer quadrants beside it too.
	public virtual void highlightRange(int theRange)
	{
		int reach = (theRange > 3) ? 3 : theRange;
		int index = Array.IndexOf(_orientations, this.orientation);
		this.showAt(this._position1, theRange >= 1, this.orientation, reach);
		this.showAt(this._lPosition1, theRange > 3 && index >= 0, _orientations[(index + 7) % 8], reach);
		this.showAt(this._rPosition1, theRange > 3 && index >= 0, _orientations[(index + 1) % 8], reach);
	}

	private void showAt(GameObject theHighlight, bool show, string theOrientation, int thePosition)
	{
		if (theHighlight == null)
		{
			return;
		}
		if (show)
		{
			Vector3 quadrant = LevelQuadrants.getFromQuadrant(theOrientation, thePosition);
			quadrant.z = theHighlight.transform.position.z;
			theHighlight.transform.position = quadrant;
		}
		if (theHighlight.activeInHierarchy != show)
		{
			theHighlight.SetActive(show);
		}
	}
}
