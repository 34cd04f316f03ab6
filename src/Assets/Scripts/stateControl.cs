/*
 * Drives a sprite from a texture atlas. It picks a frame by tile index, swaps between two atlas
 * materials, flashes a red emission colour, and mirrors the sprite horizontally. Start computes
 * the tile size. Each Update clears an expired red flash and applies newIndex whenever it differs
 * from the last index applied.
 */
using UnityEngine;

[System.Serializable]
public class stateControl : MonoBehaviour
{
	public Material atlas1;
	public Material atlas2;
	public int atlasTileX = 3;
	public int atlasTileY = 3;
	public int newIndex;
	/// <summary>
	/// Starts at -1, so the first Update always applies newIndex even when it is 0.
	/// </summary>
	private int lastIndex = -1;
	private Vector2 size;
	private int usingMaterial;
	private bool _isRed;
	private float _redTimer;

	public virtual void changeState (int theIndex)
	{
		// Tiles are counted left to right, then top to bottom. V is measured from the top because
		// texture V starts at the bottom. Example on a 3×3 atlas with index 5: x=2, y=1, offset
		// (0.667, 1-0.333-0.333=0.333). size is set in Start, so a call before Start gives a
		// zero-sized frame.
		var x = theIndex % atlasTileX;
		var y = theIndex / (atlasTileX);
		var offset = new Vector2(x * size.x, 1.0f-size.y - y * size.y);
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);

	}

	/// <summary>
	/// usingMaterial starts at 0, so the first request for 1 or 2 always switches material.
	/// Repeated requests and any other value do nothing.
	/// </summary>
	public virtual void changeMaterial(int newMaterial){
		if(newMaterial == 1 && newMaterial != usingMaterial){
			renderer.material = atlas1;
			usingMaterial = newMaterial;
		}else if(newMaterial == 2 && newMaterial != usingMaterial){
			renderer.material = atlas2;
			usingMaterial = newMaterial;
		}
	}

	public virtual void MakeRed (){
		_isRed = true;
		renderer.material.SetColor("_Emission", new Color(0.85f, 0.2f, 0.2f));
	}

	/// <summary>
	/// Called from Update. It returns the emission to grey on the first frame after more than 0.2 s
	/// of red. Calling MakeRed again during a flash does not reset the timer.
	/// </summary>
	public virtual void ChangeToRedColor (){
		if(_isRed == true){
			_redTimer += Time.deltaTime;
			if(_redTimer > 0.2f){
				_redTimer = 0;
				_isRed = false;
				renderer.material.SetColor("_Emission", Color.grey);
			}
		}
	}

	/// <summary>
	/// Only the sign of x scale changes: negative when invert is true, positive otherwise. Repeated
	/// calls with the same value have no further effect.
	/// </summary>
	public virtual void invertMaterial (bool invert)
	{
		if(invert == true){
			if(transform.localScale.x > 0){
				var newScale = transform.localScale;
				newScale.x = transform.localScale.x*-1;
				transform.localScale = newScale;
			}
		}else{
			if(transform.localScale.x < 0){
				var newScale = transform.localScale;
				newScale.x = transform.localScale.x*-1;
				transform.localScale = newScale;
			}
		}
	}

	public virtual void Start ()
	{
		size = new Vector2(1.0f / atlasTileX, 1.0f / atlasTileY);

	}

	public virtual void Update ()
	{
		ChangeToRedColor();
		if(newIndex != lastIndex){
			changeState(newIndex);
			lastIndex = newIndex;
		}
	}

	public virtual void Main ()
	{

	}
}
