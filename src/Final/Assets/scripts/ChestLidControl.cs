/*
 * Fades out and lifts a chest lid shortly after the object starts. Update waits 0.3 seconds in
 * state 0, then switches to DISSAPEAR, puts TransparentMaterial on the lid and calls DissapearLid
 * every frame. DissapearLid lowers the material alpha and raises the lid by the same per-frame
 * amount, clamping alpha at zero and changing state when it runs out.
 */
using UnityEngine;

[System.Serializable]
public class ChestLidControl : MonoBehaviour
{
	//Start is called once when the game is loaded
	public virtual void Start ()
	{
		_appearState = 0;
	}
	//Update is called once per frame
	public virtual void Update ()
	{
		if(_appearState == 0)
		{
			_doTimer += Time.deltaTime;
			
			if(_doTimer > 0.3f)
			{
				_doTimer = 0;
		
				_appearState = (int) States.DISSAPEAR;	
			}
		}
		else if(_appearState == (int) States.DISSAPEAR)
		{
			// The material is swapped before fading so the alpha changes below act on the
			// transparent material.
			if(ChestLid.renderer.material != TransparentMaterial)
			{
				Debug.Log("Doing Chest Lid material");
				ChestLid.renderer.material = TransparentMaterial;
			}
			
			Debug.Log("Should be dissapearing");
			DissapearLid();
		}
		
	}
	
	public virtual void DissapearLid()
	{
		// At 3 per second an alpha of 1 reaches 0 in about a third of a second, and over that time
		// the lid rises about one unit.
		float amountToDecrease = Time.deltaTime * 3;
		float newAlpha = ChestLid.renderer.material.color.a - amountToDecrease;
		
		if(newAlpha < 0)
		{
			newAlpha = 0;
			_appearState = (int) States.OFF;
		}
		
		Debug.Log("Color from: " + ChestLid.renderer.material.color.a + " to: " + newAlpha);
		
		Color update = ChestLid.renderer.material.color;
		update.a = newAlpha;
		ChestLid.renderer.material.color = update;
		
		float newYPos = ChestLid.transform.position.y + amountToDecrease;
		
		Vector3 updatePos = ChestLid.transform.position;
		updatePos.y = newYPos;
		ChestLid.transform.position = updatePos;
	}
	
	//declare the possible appearing states
	public enum States : int
	{
		OFF = 0,
		ON = 1,
		DISSAPEAR = 2
	}//END STATE ENUM
	
	public GameObject ChestLid;
	public Material NormalMaterial;
	public Material TransparentMaterial;
	
	private int _appearState;
	
	private float _doTimer;
}
