/*
 * Trigger on a monster's child object that reacts to terrain by tag. The tag names are public
 * fields with defaults from the constructor, and OnTriggerEnter compares the entered object's tag
 * only with mountainTag, calling mountainReaction on the parent's monsterControl.
 */
using System;

[System.Serializable]
public class monsterCollider : UnityEngine.MonoBehaviour
{

    public string mountainTag;
    public string woodsTag;
    public string waterLowTag;
    public string waterDeepTag;
    public string frozenWaterTag;

    public string hellSpikesTag;

    public string swampTag;

    public monsterCollider()
    {
        mountainTag = "mountain";
        woodsTag = "woods";
        waterLowTag = "waterLow";
        waterDeepTag = "waterDeep";
        frozenWaterTag = "frozenWater";
        hellSpikesTag = "hellSpikes";
        swampTag = "swamp";
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void OnTriggerEnter(UnityEngine.Collider touchedCollider)
    {
        var objectTouched = touchedCollider.transform.gameObject;

        // The parent must have monsterControl, or GetComponent yields null and the call throws.
        if (objectTouched.tag == mountainTag)
            ((monsterControl)this.transform.parent.GetComponent(typeof(monsterControl))).mountainReaction();
    }
}
