/*
 * Bobs the object up and down around its starting height. Each frame, y moves 2% of the way toward
 * a point MaxDistance above or below the start. Because those steps never quite reach the target,
 * the direction flips once the object is within 0.1 of it; with the default 0.2, that happens 0.1
 * from the start.
 */
using UnityEngine;

[System.Serializable]
public class floatingKingdom : MonoBehaviour
{
	public float MaxDistance = 0.2f;

	private bool _goingUp;

	private float _startPositionY;

	public virtual void MoveUpAndDown()
	{
		int direction = -1;

		if( _goingUp ) direction = 1;

		float newY = Vector3.Lerp( transform.position, new Vector3(0,(_startPositionY + (MaxDistance*direction)), 0 ), 0.02f ).y; 

		Vector3 newPosition = transform.position;

		newPosition.y = newY;

		transform.position = newPosition;

		CheckDistance();
	}

	public virtual void CheckDistance()
	{
		float newDistance = _startPositionY - transform.position.y;

		if( newDistance < 0 ) newDistance *= -1;

		if( newDistance >= MaxDistance - 0.1f ) 
		{
			_goingUp = !_goingUp;
		}
	}

	void Start()
	{
		_startPositionY = transform.position.y;
	}

	void Update()
	{
		MoveUpAndDown();
	}
}
