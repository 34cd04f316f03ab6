/*
 * Hands its orb prefabs once to the orbsControl on the parent transform, then removes itself.
 * setTheOrbs fills orbCount's empty slots, rebuilds the orbs with setOrbs, and destroys this
 * component.
 */
using UnityEngine;

[System.Serializable]
public class orbsToUse : MonoBehaviour
{
	public GameObject orb1;
	public GameObject orb2;
	public GameObject orb3;
	public GameObject orb4;

	private orbsControl theControl;

	public virtual void setTheOrbs()
	{
		theControl = (orbsControl)transform.parent.GetComponent("orbsControl");
		theControl.setMainValues();
		// Each of these three checks also requires orbCount.orb1 to be empty. After orb1 is
		// copied, the orb2 and orb3 checks therefore fail. So only the first non-null of orb1–orb3
		// is copied, and only when orbCount had all three slots empty. Example: orb1 and orb2 both
		// set gives only orbCount.orb1.
		if(orb1 != null && theControl.orbCount.orb1 == null && theControl.orbCount.orb2 == null && theControl.orbCount.orb3 == null)
			theControl.orbCount.orb1 = orb1;
		if(orb2 != null && theControl.orbCount.orb1 == null && theControl.orbCount.orb2 == null && theControl.orbCount.orb3 == null)
			theControl.orbCount.orb2 = orb2;
		if(orb3 != null && theControl.orbCount.orb1 == null && theControl.orbCount.orb2 == null && theControl.orbCount.orb3 == null)
			theControl.orbCount.orb3	 = orb3;
		// Slot 4 is handled on its own and is filled only if it is empty.
		if(orb4 != null && theControl.orbCount.orb4 == null)
			theControl.orbCount.orb4 = orb4;
		theControl.setOrbs();
		Destroy(this);
	}

	public virtual void Start ()
	{

	}

	public virtual void Update ()
	{

	}

	public virtual void Main ()
	{

	}
}
