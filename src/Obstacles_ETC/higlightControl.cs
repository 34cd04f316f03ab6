/*
 * On each frame of a left-button drag, snaps the tracked mouse transform to the nearest
 * LevelQuadrants point and turns the parent to that point's compass direction. It then highlights
 * either the point's ring or a range read from the mouseControl on the same transform. Releasing
 * the button calls highlightPosition with 10. LevelQuadrants.assignQuadrantValues must have run
 * first.
 */
using System;
using UnityEngine;

[Serializable]
public partial class higlightControl : MonoBehaviour
{
	public LevelQuadrants levelQuadrants;
	
	private Transform mousePosition;
	
	private string orientation;
	
	private int position;
	
	private int range;

	private GameObject _position1;

	private GameObject _lPosition1;

	private GameObject _rPosition1;

	/// <summary>
	/// Changes only the parent's local z angle. N is 0 and each clockwise compass step lowers it by
	/// 45, so E is 270 and NW is 45. An unknown name leaves the rotation unchanged.
	/// </summary>
	public virtual void turnToOrientation(string theOrientation)
	{
		if (theOrientation == "N")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 0f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "NE")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 315f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "E")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 270f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "SE")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 225f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "S")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 180f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "SW")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 135f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "W")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 90f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
		else if (theOrientation == "NW")
		{
			Vector3 parentAngles = base.transform.parent.localEulerAngles;
			parentAngles.z = 45f;
			base.transform.parent.localEulerAngles = parentAngles;
		}
	}

	/// <summary>
	/// The parent turns whatever range is returned. Range 0 highlights the snapped ring, which is 1
	/// to 3 because getClosestQuadrant returns a stored point. Other values below 10, negatives
	/// included, go to highlightRange, and 10 or more call highlightPosition with 0.
	/// </summary>
	public virtual void findClosestQuadrantAndPosition()
	{
		Vector3 theCoordinates = LevelQuadrants.getClosestQuadrant(this.mousePosition.position);
		this.orientation = LevelQuadrants.getOrientation(theCoordinates);
		this.turnToOrientation(this.orientation);
		this.range = this.mousePosition.GetComponent<mouseControl>().dragging();
		if (this.range == 0)
		{
			this.position = LevelQuadrants.getPosition(theCoordinates);
			this.highlightPosition(this.position);
		}
		else if (this.range < 10)
		{
			this.highlightRange(this.range);
		}
		else
		{
			this.highlightPosition(0);
		}
	}

	public virtual void Update()
	{
		if (Input.GetMouseButton(0) && this.mousePosition.GetComponent<mouseControl>().isDragging())
		{
			this.findClosestQuadrantAndPosition();
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.highlightPosition(10);
		}
	}

	public virtual void Main()
	{
	}
}
