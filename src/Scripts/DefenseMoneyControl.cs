/*
 * Handles the cost of placing a defense that is dragged from a tray. Start reads the defense type
 * and cost, registers this object with its barricade or thorn creator, and adds the cost back to
 * the money total. When the creator later calls ManageChargeValues, the placement check decides
 * the outcome: an allowed spot spends the cost again and shows a floating "-cost" label, while a
 * blocked spot only plays a sound. In both cases this component then removes itself.
 */
using UnityEngine;

public class DefenseMoneyControl : MonoBehaviour{
	
	public GameObject MoneyObject, MoneyText;
	public AudioClip BlockSound;
	
	/// <summary>
	/// Holds the cost read in Start. The same amount is added back, spent and shown.
	/// </summary>
	int _theMoneyToRefund;
	int _screenWidth, _screenHeight;
	/// <summary>
	/// This is 0 when no DefensesCostControl is present, which makes the object count as a
	/// barricade.
	/// </summary>
	int _defenseType;
	
	/// <summary>
	/// Destroy(this) removes only this component, not its game object.
	/// </summary>
	public virtual void ManageChargeValues(){
		if (CheckIfCanPlace()) {
			SpendMoney();
			ShowMoney ();
			Destroy (this);
		} else {
			AudioSource.PlayClipAtPoint (BlockSound, transform.position);
			Destroy (this);
		}
	}
	
	public virtual void SetStartValues(){
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		if (GetComponent (typeof(DefensesCostControl))) {
			_defenseType = ((DefensesCostControl)GetComponent (typeof(DefensesCostControl))).GetTheDefenseType ();
		} else {
			_defenseType = 0;	
		}
	}
	
	public virtual void RefundMoney(){
		MoneyControl.addMoney (_theMoneyToRefund);
	}
	
	public virtual void SpendMoney(){
		MoneyControl.spendMoney (_theMoneyToRefund);
	}
	
	public virtual bool CheckIfCanPlace(){
		bool canPlace = true;
		
		// For example, on a 1920x1080 screen a mouse at (1400, 100) gives 0.73 and 0.09, which
		// falls in the bottom-right area where placement is refused.
		float theRelationalMouseX = (Input.mousePosition.x / _screenWidth);
		float theRelationalMouseY = (Input.mousePosition.y / _screenHeight);
		
		if (theRelationalMouseX > 0.65f && theRelationalMouseY < 0.2f) {
			canPlace = false;
			return (canPlace);	
		}
		
		// SetStartValues must run first so the screen size is filled in before the division above.
		Vector3 worldMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		Vector3 theClosestQuadrant =  LevelQuadrants.getClosestQuadrant(worldMouse);
		string orientation = LevelQuadrants.getOrientation(theClosestQuadrant);
		int position = LevelQuadrants.getPosition (theClosestQuadrant);
		
		int quadrantToUse = 0;
		
		// Types 0, 4, 5 and 7 use slot 1, and types 2 and 3 use slot 2. Any other type is allowed
		// without a quadrant check.
		if (_defenseType == 0 || _defenseType == 4 || _defenseType == 5 || _defenseType == 7) { //It is a barricade
			quadrantToUse = 1;	
		} else if (_defenseType == 2 || _defenseType == 3) {
			quadrantToUse = 2;
		} else {
			canPlace = true;	
			return (canPlace);
		}
		
		// The ring number is 1-based, so it is reduced by one for UsedDefenses. If UseQuadrant
		// returns false, placement is refused; otherwise KillFromQuadrant is called with the same
		// arguments.
		if (!UsedDefenses.UseQuadrant (orientation, position - 1, quadrantToUse)) {
			canPlace = false;	
		} else {
			UsedDefenses.KillFromQuadrant (orientation, position - 1, quadrantToUse);
		}
		
		return (canPlace);
	}

	
	public virtual void ShowMoney(){
		GameObject theContainer = (GameObject)Instantiate (MoneyObject, transform.position, MoneyObject.transform.rotation);
		GameObject theText;
		Vector3 containerPosition = theContainer.transform.position;
		// The container is moved one unit lower on Z than the defense. The text is then placed at
		// the container's position, offset 0.95 on X, and parented to it, so a cost of 50 shows
		// "-50".
		containerPosition.z = containerPosition.z - 1;
		theContainer.transform.position = containerPosition;
		theText = (GameObject)Instantiate (MoneyText, theContainer.transform.position , MoneyText.transform.rotation);
		Vector3 textPosition = theText.transform.position;
		textPosition.x = textPosition.x + 0.95f;
		theText.transform.position = textPosition;
		theText.transform.parent = theContainer.transform;	
		
		((TextMesh)theText.GetComponent(typeof(TextMesh))).text = "-" + _theMoneyToRefund;
	}
	
	/// <summary>
	/// SetStartValues runs first so the defense type is known before a creator is chosen. Without
	/// DefensesCostControl, a DraggableTrayButton must supply the cost.
	/// </summary>
	public virtual void Start(){
		SetStartValues();
		
		if (GetComponent (typeof(DefensesCostControl))) {
			_theMoneyToRefund = ((DefensesCostControl)GetComponent (typeof(DefensesCostControl))).GetLevelCost ();
		} else {
			_theMoneyToRefund = ((DraggableTrayButton)GetComponent (typeof(DraggableTrayButton))).Cost;	
		}
		
		if (_defenseType == 0) {
			((BarricadeCreator)GetComponent (typeof(BarricadeCreator))).SetTheMoneyController(gameObject);
		}else if (_defenseType == 2 || _defenseType == 3) {
			((ThornCreator)GetComponent (typeof(ThornCreator))).SetTheMoneyController(gameObject);
		}
		RefundMoney ();
	}
}
