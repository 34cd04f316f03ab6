/*
 * Slides a talking character sideways from just past one screen edge to a resting x position set
 * by the GUI camera's visible width. Start computes both x values through SetPositions and places
 * the object at the start, then Update interpolates toward the end each frame until start is
 * overwritten with end.
 */
using UnityEngine;

[System.Serializable]
public class CharacterTalkPosition : MonoBehaviour
{
	public CharacterTalkPosition()
	{
		IsLeft = true;	
	}
	
	public virtual void SetPositions()
	{
		//set the world height for all
		Vector3 screenBorderL = GUICamera.camera.ViewportToWorldPoint(new Vector3(0,0,0));
		Vector3 screenBorderR = GUICamera.camera.ViewportToWorldPoint(new Vector3(1,1,0));
		
		// Despite its name this is the visible world width: with corners at x -5 and 5 it is 10,
		// giving a rest x of -3.5 and an appearing start of -9, or 3.5 and 9 on the right.
		float height = screenBorderR.x - screenBorderL.x;
		
		// end position of the object
		float halfHeight = height / -2;
		_endPosition = (height / -2) * 0.7f;
		
		if(IsAppearing)
			_startPosition = halfHeight - 4;
		else
			_startPosition = _endPosition;
		
		if(IsLeft == false)
		{
			_startPosition *= -1;
			_endPosition *= -1;
		}
		
	}
	
	public virtual void MoveToEndPosition()
	{
		// _moveIndex grows by frame time, so the slide lasts about one second, after which start
		// equals end and Update returns early.
		if(_moveIndex > 1)
		{	
			_startPosition = _endPosition;
			return;	
		}
		
		_moveIndex += Time.deltaTime;	
		Vector3 mover = Vector3.Lerp(new Vector3(_startPosition, 0,0), new Vector3(_endPosition, 0, 0), _moveIndex);
		
		Vector3 newPos = transform.position;
		newPos.x = mover.x;
		transform.position = newPos;
	}
	
	public virtual void Start()
	{
		SetPositions();
		
		float slideX = _startPosition;
		
		Vector3 newX = transform.position;
		newX.x = slideX;	
		transform.position = newX;
		
	}
	
	//Update is called once per frame
	
	public virtual void Update ()
	{
		if(_startPosition == _endPosition)
			return;
		
		//Slide the character aboard
		MoveToEndPosition();
	}
	
	public bool IsAppearing;
	public bool IsLeft;
	
	public Transform GUICamera;
	
	private float _startPosition;
	private float _endPosition;
	private float _moveIndex;
	
}
