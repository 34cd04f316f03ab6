/*
 * Lets the mouse grab a weapon orb. When the mouse-control collider enters this child's trigger,
 * the parent's weaponOrb is made draggable, deactivated and given the mouse object.
 */
using System;
using UnityEngine;

[Serializable]
public class weaponOrbCollider : MonoBehaviour
{
    GameObject theParent;
    public string mouseControlTag = "GameController";
	public void Start ()
	{
		this.theParent = this.transform.parent.gameObject;
	}
	public void Update ()
	{
	}
	public void OnTriggerEnter (Collider theCollider)
	{
		GameObject go = theCollider.transform.gameObject;
		// Both the left button being held and a tag equal to mouseControlTag are required;
		// otherwise the entry is ignored.
		if (Input.GetMouseButton (0) && theCollider.tag == this.mouseControlTag) {
			((weaponOrb)this.theParent.GetComponent (typeof(weaponOrb))).makeDraggable (true);
			((weaponOrb)this.theParent.GetComponent (typeof(weaponOrb))).makeActive (false);
			((weaponOrb)this.theParent.GetComponent (typeof(weaponOrb))).setMouseObject (go);
		}
	}
	public virtual void Main ()
	{
	}
}
