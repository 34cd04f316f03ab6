/*
 * Counts seconds and, once the count passes SecondsToDestroy, destroys the object or, with
 * HideInstead set, deactivates it; RestartTime zeroes the count.
 */
using UnityEngine;

[System.Serializable]
public class DestroyAfterTime : MonoBehaviour{
	//public
	public bool HideInstead;
	public float SecondsToDestroy;

	//private
	private float _secondCounter;
	
	public DestroyAfterTime() {}
	
	public virtual void DestroySelf() {
		Destroy(gameObject);
	}

	public virtual void HideSelf() {
		if (gameObject.activeInHierarchy) {
			gameObject.SetActive(false);
		}
	}
	
	public virtual void RestartTime() {
		_secondCounter = 0;
	}

	public virtual void Start() {
	}

	public virtual void Update() {
		if(GUIControl.currentState != 1){
            return;
        }
		// Time is only counted while GUIControl.currentState is 1, so other states stretch the
		// lifetime.
		_secondCounter += Time.deltaTime;
		
		if(!HideInstead){
			if(_secondCounter > SecondsToDestroy){
				DestroySelf();
			}
		}else{
			if(_secondCounter > SecondsToDestroy){
				HideSelf();
			}
		}
	}
}
