/*
 * Moves a ragdoll by writing one force vector into the ConstantForce of this object and of ten
 * limb objects. Start stores the screen size, sets a downward force of -30 and calibrates the gyro
 * through AttachGyro. Each Update then handles pointer input. While the user drags the body, the
 * distance moved each frame sets the whole force. Otherwise the device's tilt sets the horizontal
 * part and _forceY sets the vertical part. DetachGyro stops Update entirely.
 */
using UnityEngine;

public class RagdollControl : MonoBehaviour{

	public GameObject StemBase, StemTip, LeftArmBase, LeftArmTip, RightArmBase, RightArmTip, LeftLegBase, LeftLegTip, RightLegBase, RightLegTip;
	
	private bool _gyroEnabled = true;
	private float _lowPassFilterFactor = 0.2f;


	
	// the attitude of the phone when the app starts.
	private Quaternion _baseIdentity = Quaternion.Euler(90, 0, 0);
	// rotations for all fix types.
	private Quaternion _landscapeRight = Quaternion.Euler(0, 0, 90);
	private Quaternion _landscapeLeft = Quaternion.Euler(0, 0, -90);
	private Quaternion _upsideDown = Quaternion.Euler(0, 0, 180);

	/// <summary>
	/// Both start as identity and are replaced in AttachGyro.
	/// </summary>
	private Quaternion _cameraBase = Quaternion.identity; 
	private Quaternion _calibration = Quaternion.identity; 
	// the device attitude when the app starts
	private Quaternion _baseOrientation = Quaternion.Euler(90, 0, 0);
	// the rotation to fix the base orientation rotation.
	private Quaternion _baseOrientationRotationFix = Quaternion.identity;
	// our reference rotation, or source of rotation.
	private Quaternion _referenceRotation= Quaternion.identity;
	private int _screenWidth, _screenHeight;
	/// <summary>
	/// Vertical force used while not dragging; MakeDownerForce moves it toward -30.
	/// </summary>
	private float _forceY;
	private bool _dragging;
	/// <summary>
	/// Holds the pointer position at press time, then is updated each frame of a drag so
	/// CalculateForce sees movement per frame.
	/// </summary>
	private Vector3 _startPosition;

	
	public virtual void AttachGyro() { 
		_gyroEnabled = true; 
		// Order matters: the base orientation fix must exist before UpdateCalibration reads it,
		// and RecalculateReferenceRotation combines the base orientation and calibration made by
		// the earlier calls.
		ResetBaseOrientation(); 
		UpdateCalibration(true); 
		UpdateCameraBaseRotation(true);  
		RecalculateReferenceRotation();
	} 
	public virtual void DetachGyro() { 
		_gyroEnabled = false; 
	}
	
	public virtual void UpdateCalibration(bool onlyHorizontal) {
		if (onlyHorizontal) {
			// The device's backward axis in the gyro frame, flattened by dropping z; if nothing is
			// left, FromToRotation would have no direction, so identity is used.
			var fw = (Input.gyro.attitude) * (-Vector3.forward);
			fw.z = 0;
			if (fw == Vector3.zero) {
				_calibration = Quaternion.identity;
			} else {
				_calibration = (Quaternion.FromToRotation ((_baseOrientationRotationFix) * (Vector3.up), fw));
			}
		} else {
			_calibration = Input.gyro.attitude;
		}
	}
	
	public virtual void UpdateCameraBaseRotation(bool onlyHorizontal) {
		if (onlyHorizontal) {
			// Flattens the object's forward axis the same way onto the horizontal XZ plane.
			var fw = transform.forward;
			fw.y = 0;
			if (fw == Vector3.zero) {
				_cameraBase = Quaternion.identity;
			} else {
				_cameraBase = (Quaternion.FromToRotation (Vector3.forward, fw));
			}
		} else {
			_cameraBase = transform.rotation;
		}
	}
	
	public virtual Quaternion ConvertRotation(Quaternion theRotation) {
		// Since q and -q describe the same rotation, this equals (-x, -y, z, w): the rotation axis
		// is mirrored in x and y while the angle is kept.
		return (new Quaternion (theRotation.x, theRotation.y, -theRotation.z, -theRotation.w));	
	}
	
	public virtual Quaternion GetRotFix() {
		// Returns identity, so _baseOrientation equals _baseIdentity (Euler 90, 0, 0) and the last
		// multiply in Update changes nothing.
		return (Quaternion.identity);
	}
	
	public virtual void ResetBaseOrientation() {
		_baseOrientationRotationFix = GetRotFix();
		_baseOrientation = _baseOrientationRotationFix * _baseIdentity;
	}
	
	public virtual void RecalculateReferenceRotation () {
		// Update multiplies this in before the live attitude, so each reading has the calibration
		// and base orientation removed.
		_referenceRotation = Quaternion.Inverse(_baseOrientation)*Quaternion.Inverse(_calibration);
	}
	
	public virtual void SetForce(Quaternion consoleRotation){
		Vector3 theForce = new Vector3 ();
		
		// Only the raw z component is used, in bands of 0.1: z = -0.25 gives +45 on x and z = 0.35
		// gives -60, so negative z pushes toward positive x. Values beyond ±0.5 are clamped and
		// fall into the ±75 band.
		if (consoleRotation.z < 0) {
			if (consoleRotation.z < -0.5f){
				consoleRotation.z = -0.5f;	
			}
			if (consoleRotation.z < -0.4f){
				theForce.x = 75f;
			} else if (consoleRotation.z < -0.3f){
				theForce.x = 60f;
			} else if (consoleRotation.z < -0.2f){
				theForce.x = 45f;
			} else if (consoleRotation.z < -0.1f){
				// Everything from -0.1 up to 0 ends at 15, since the last two branches give the
				// same value.
				theForce.x = 30f;
			} else if (consoleRotation.z <= -0.1f){
				theForce.x = 15f;
			} else if (consoleRotation.z <= 0){
				theForce.x = 15f;
			}
							
		} else if (consoleRotation.z > 0) {
			if (consoleRotation.z > 0.5f){
				consoleRotation.z = 0.5f;	
			}
			
			if (consoleRotation.z <= 0.1f){
				theForce.x = -15f;
			} else if (consoleRotation.z <= 0.2f){
				theForce.x = -30f;
			} else if (consoleRotation.z <= 0.3f){
				theForce.x = -45f;
			} else if (consoleRotation.z <= 0.4f){
				theForce.x = -60f;
			} else {
				theForce.x = -75f;
			}
							
		} else {
			
			// Exactly zero gives no sideways force.
			theForce.x = 0;
		}
		
		theForce.y = _forceY;
		
		SetForceValues (theForce);
	}
	
	public virtual void SetForceValues(Vector3 theForce){
		((ConstantForce)GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)StemBase.GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)StemTip.GetComponent (typeof(ConstantForce))).force = theForce;
		
		((ConstantForce)LeftArmBase.GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)LeftArmTip.GetComponent (typeof(ConstantForce))).force = theForce;
		
		((ConstantForce)RightArmBase.GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)RightArmTip.GetComponent (typeof(ConstantForce))).force = theForce;
		
		((ConstantForce)LeftLegBase.GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)LeftLegTip.GetComponent (typeof(ConstantForce))).force = theForce;
		
		((ConstantForce)RightLegBase.GetComponent (typeof(ConstantForce))).force = theForce;
		((ConstantForce)RightLegTip.GetComponent (typeof(ConstantForce))).force = theForce;
	}
	
	public virtual void ManageClicks(){
		
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = (Camera.main).ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit();
		
			// The ray reaches 20 units; only a hit on this object's own collider, not on a limb,
			// starts a drag.
			if (Physics.Raycast (ray.origin,ray.direction,out hit,20)){
				if (hit.collider.gameObject == gameObject){
					_dragging = true;
					_startPosition = Input.mousePosition;
				}
			}
		}
		
		if (Input.GetMouseButtonUp (0)) {
			_dragging = false;
		}
		
		// Only one writer runs per frame: CalculateForce while dragging, SetForce from Update
		// otherwise.
		if (_dragging){
			CalculateForce ();
		} else {
			MakeDownerForce ();
		}
	}
	
	public virtual void MakeDownerForce(){
		if (_forceY > -30f) {
			// Lowers it by 3 per second and clamps it at -30, so starting from -24 takes two
			// seconds.
			_forceY -= Time.deltaTime * 3;
		}
		
		if (_forceY < -30) {
			_forceY = -30f;	
		}
	}
	
	public virtual void CalculateForce(){
		
		Vector3 newPosition = Input.mousePosition;
		float distance = Vector3.Distance (_startPosition, newPosition);
		// Movement since the previous frame as a fraction of the screen size.
		float _orderX = (newPosition.x - _startPosition.x) / _screenWidth;
		float _orderY = (newPosition.y - _startPosition.y) / _screenHeight; 
		
		Vector3 theNewForce = new Vector3 ();
		
		// Each 0.05 of screen fraction adds one step of 150, up to 8 steps. Moving 0.12 of the
		// width to the right gives 3 × 150 = 450 on x, and 0.35 or more gives 1200. An axis with
		// no movement stays at 0, so a held but still pointer removes the downward pull.
		float theAddition = 150;
		
		if (_orderX > 0) {

			if (_orderX < 0.05f){
				theNewForce.x = theAddition * 1f;	
			} else if (_orderX < 0.1f){
				theNewForce.x = theAddition * 2f;	
			} else 	if (_orderX < 0.15f){
				theNewForce.x = theAddition * 3f;	
			} else  if (_orderX < 0.2f){
				theNewForce.x = theAddition * 4f;	
			} else  if (_orderX < 0.25f){
				theNewForce.x = theAddition * 5f;	
			} else  if (_orderX < 0.3f){
				theNewForce.x = theAddition * 6f;	
			} else  if (_orderX < 0.35f){
				theNewForce.x = theAddition * 7f;	
			} else {
				theNewForce.x = theAddition * 8f;	
			}
		} else if (_orderX < 0) {
			
			if (_orderX > -0.05f){
				theNewForce.x = theAddition * -1f;	
			} else if (_orderX > -0.1f){
				theNewForce.x = theAddition * -2f;	
			} else 	if (_orderX > -0.15f){
				theNewForce.x = theAddition * -3f;	
			} else  if (_orderX > -0.2f){
				theNewForce.x = theAddition * -4f;	
			} else  if (_orderX > -0.25f){
				theNewForce.x = theAddition * -5f;	
			} else  if (_orderX > -0.3f){
				theNewForce.x = theAddition * -6f;	
			} else  if (_orderX > -0.35f){
				theNewForce.x = theAddition * -7f;	
			} else {
				theNewForce.x = theAddition * -8f;	
			}
		}
		
		if (_orderY > 0) {
			
			if (_orderY < 0.05f){
				theNewForce.y = theAddition * 1;	
			} else if (_orderY < 0.1f){
				theNewForce.y = theAddition * 2;	
			} else 	if (_orderY < 0.15f){
				theNewForce.y = theAddition * 3;	
			} else  if (_orderY < 0.2f){
				theNewForce.y = theAddition * 4;	
			} else  if (_orderY < 0.25f){
				theNewForce.y = theAddition * 5;	
			} else  if (_orderY < 0.3f){
				theNewForce.y = theAddition * 6;	
			} else  if (_orderY < 0.35f){
				theNewForce.y = theAddition * 7;	
			} else {
				theNewForce.y = theAddition * 8;	
			}
		} else if (_orderY < 0) {
	
			
			if (_orderY > -0.05f){
				theNewForce.y = theAddition * -1;	
			} else if (_orderY > -0.1f){
				theNewForce.y = theAddition * -2;	
			} else 	if (_orderY > -0.15f){
				theNewForce.y = theAddition * -3;	
			} else  if (_orderY > -0.2f){
				theNewForce.y = theAddition * -4;	
			} else  if (_orderY > -0.25f){
				theNewForce.y = theAddition * -5;	
			} else  if (_orderY > -0.3f){
				theNewForce.y = theAddition * -6;	
			} else  if (_orderY > -0.35f){
				theNewForce.y = theAddition * -7;	
			} else {
				theNewForce.y = theAddition * -8;	
			}
		}
		
		SetForceValues (theNewForce);
		// Resetting the start point makes the next frame measure only new movement.
		_startPosition = newPosition;
	}
	
	public virtual void Start() {
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		
		_forceY = -30f;
		
		AttachGyro ();
	}
	
	public virtual void Update () {
		// After DetachGyro, clicks are ignored too and each ConstantForce keeps the force last
		// written.
		if (!_gyroEnabled) {
			return;
		}
		
		ManageClicks();
		
		// SetForce reads only z of this result.
		Quaternion _currentRotation = _cameraBase * (ConvertRotation (_referenceRotation * Input.gyro.attitude) * GetRotFix()); 
		if (!_dragging) {
			SetForce (_currentRotation);
		}
	}
	
}
