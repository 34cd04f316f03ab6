/*
 * Plays the AnimationList clip at a given index on the legacy animation component, skipping
 * indices past the end.
 */
using UnityEngine;

[System.Serializable]
public class AnimationIndex : MonoBehaviour{
	public AnimationClip[] AnimationList;
	
	public AnimationIndex(){}
	
	public virtual void PlayAnimationNumber(int index) {
		int length = AnimationList.Length;
		if(length > 0 && index < length){
			animation.Play(AnimationList[index].name);
		}
	}
}
