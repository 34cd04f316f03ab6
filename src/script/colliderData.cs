/*
 * An empty MonoBehaviour whose only method, Main, does nothing.
 */
using UnityEngine;

[System.Serializable]
public class colliderData : MonoBehaviour {
	public virtual void Main() {
	}
}
