using UnityEngine;

[System.Serializable]
public class DraggableTrayButton : MonoBehaviour
{
	public int Cost;
	public float Cooldown;

	private GameObject _mousePointer;
	private bool _isDragging;
	private float _cooldownTimer;
	private bool _canBeUsed;
	
	private LevelQuadrants levelQuadrants;
	private GameObject _moneyControlConnection;
	
	public DraggableTrayButton()
	{
		_canBeUsed = true;
	}
	
	
	public virtual void SetTheMoneyController(GameObject theObject) {_moneyControlConnection = theObject;}
	public virtual void SetMousePointer(GameObject newMousePointer) {_mousePointer = newMousePointer;}
	public virtual void SetDraggingState(bool newState) {_isDragging = newState;}
	
	// Count down the cooldown timer to assist the buttons ability to be used
	public virtual void ManageCooldown()
	{
		_cooldownTimer += Time.deltaTime;
		// Cooldown complete so button can now be used
		if(_cooldownTimer>Cooldown)
			_canBeUsed = true;
	}
	
	// Is the cooldown of the object done so it can now be used
	public virtual bool CooldownDone()
	{
		return _canBeUsed;
	}
	
	public virtual void Update()
	{
		// Activate the cooldown timer only if the cooldown object is being used
		if(Cooldown>0)
			ManageCooldown();
		
		// Implement tray
		if(_isDragging)
		{
			// mouse button moving around so object can bve moved around
			if(Input.GetMouseButton(0))
			{
				transform.position = _mousePointer.transform.position;
			}
			// When mouse button is released
			if(Input.GetMouseButtonUp(0))
			{
				if(_moneyControlConnection != null)
					((DefenseMoneyControl)_moneyControlConnection.GetComponent(typeof(DefenseMoneyControl))).ManageChargeValues();
				// Quit dragging the tray button
				SetDraggingState(false);
				
				// Activate the cooldown to prevent overuse
				if(Cooldown>0)
				{
					// Turn the button off so it cannot be used
					_canBeUsed = false;
					// Make the cooldown timer 0
					_cooldownTimer = 0;
				}
			}
		}
	}
	
	public virtual void Main () 
	{
	}
}
