/*
 * Trigger on a monster's child object that picks what the monster attacks. It keeps up to two
 * candidate targets, barricade or summon colliders, ordered so the first is nearer the parent, and
 * passes the chosen object to the parent's monsterControl through setAttackTarget. Every half
 * second, Update shifts the trigger sideways by 0.1, alternating direction, and then CheckClosest
 * hands over the held second candidate if the parent has no target. The parent must carry a
 * monsterControl component, since each lookup casts and uses it directly.
 */
using System;

[System.Serializable]
public class monsterAttackCollider : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// Current preferred target; it is nearer to the parent than _secondObjectTouched when both are
    /// set.
    /// </summary>
    private UnityEngine.GameObject _firstObjectTouched;
    private UnityEngine.GameObject _firstObjectCollider;

    /// <summary>
    /// Backup target; a third candidate entering overwrites it without being compared against it.
    /// </summary>
    private UnityEngine.GameObject _secondObjectTouched;
    private UnityEngine.GameObject _secondObjectCollider;

    private UnityEngine.GameObject _summonTouched;

    private float _timer;
    private bool _reCheck;

    private bool _goLeft;


    public virtual void Update()
    {
        _timer += UnityEngine.Time.deltaTime;

        if (_timer > 0.5f)
        {
            _reCheck = true;
            _timer = 0;
            // The offset alternates sign, so the trigger moves between two positions 0.1 apart
            // instead of drifting.
            if (_goLeft)
            {
                var x = this.transform.localPosition.x + 0.1f;
                var theTransformLocalPosition = this.transform.localPosition;
                theTransformLocalPosition.x = x;
                this.transform.localPosition = theTransformLocalPosition;
            }
            else
            {
                var x2 = this.transform.localPosition.x - 0.1f;
                var theTransformLocalPositionAgain = this.transform.localPosition;
                theTransformLocalPositionAgain.x = x2;
                this.transform.localPosition = theTransformLocalPositionAgain;
            }

            _goLeft = !_goLeft;

            CheckClosest();

        }
    }

    public virtual void CheckClosest()
    {
        if (_secondObjectTouched != null)
        {
            // Only fills an empty target; the old first candidate is replaced by the second, not
            // kept.
            if (((monsterControl)this.transform.parent.gameObject.GetComponent(typeof(monsterControl))).monsterTarget == null)
            {
                ((monsterControl)this.transform.parent.gameObject.GetComponent(typeof(monsterControl))).setAttackTarget(_secondObjectTouched);

                _firstObjectTouched = _secondObjectTouched;
                _secondObjectTouched = null;
            }
        }
    }

    public virtual void CheckAgain()
    {
        if (_firstObjectTouched != null)
        {
            ((monsterControl)this.transform.parent.GetComponent(typeof(monsterControl))).setAttackTarget(_firstObjectTouched);

            // Shifts the backup forward after re-sending the first as the target; with no backup,
            // first becomes null.
            _firstObjectTouched = _secondObjectTouched;
            _secondObjectTouched = null;
        }
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider touchedCollider)
    {
        var objectTouched = touchedCollider.transform.gameObject;
        bool attack = true;
        if (objectTouched.name == "barricadeCollider" || objectTouched.name == "BarricadeCollider")
        {
            // The bool cast is Unity's existence test, so a parent without defenseControl does not
            // block the attack. A barricade being dragged is neither attacked nor stored.
            if ((bool)objectTouched.transform.parent.GetComponent(typeof(defenseControl)) && ((defenseControl)objectTouched.transform.parent.GetComponent(typeof(defenseControl))).isDragging)
                attack = false;
            else
            {
                if (_firstObjectTouched == null)
                    _firstObjectTouched = objectTouched;
                else
                {
                    _secondObjectTouched = objectTouched;

                    var firstDistance = float.MinValue;
                    var secondDistance = float.MinValue;
                    firstDistance = UnityEngine.Vector3.Distance(this.transform.parent.transform.position, _firstObjectTouched.transform.position);
                    secondDistance = UnityEngine.Vector3.Distance(this.transform.parent.transform.position, _secondObjectTouched.transform.position);

                    // Keeps the nearer object first: if the held first is 3 units from the parent
                    // and the newcomer is 2, they swap.
                    if (secondDistance < firstDistance)
                    {
                        _secondObjectTouched = _firstObjectTouched;
                        _firstObjectTouched = objectTouched;
                    }
                }
            }
        }
        // Summon colliders go through the same two-slot ordering, with no dragging check.
        if (objectTouched.name == "SummonCollider")
        {
            if (_firstObjectTouched == null)
                _firstObjectTouched = objectTouched;
            else
            {
                _secondObjectTouched = objectTouched;

                var firstDistance = float.MinValue;
                var secondDistance = float.MinValue;
                firstDistance = UnityEngine.Vector3.Distance(this.transform.parent.transform.position, _firstObjectTouched.transform.position);
                secondDistance = UnityEngine.Vector3.Distance(this.transform.parent.transform.position, _secondObjectTouched.transform.position);

                if (secondDistance < firstDistance)
                {
                    _secondObjectTouched = _firstObjectTouched;
                    _firstObjectTouched = objectTouched;
                }
            }
        }

        if (attack)
        {
            // With no stored candidate, the entering object is targeted whatever its name.
            if (_firstObjectTouched == null)
            {
                ((monsterControl)this.transform.parent.GetComponent(typeof(monsterControl))).setAttackTarget(objectTouched);
            }
            else
                ((monsterControl)this.transform.parent.GetComponent(typeof(monsterControl))).setAttackTarget(_firstObjectTouched);
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider touchedCollider)
    {
        var objectTouched = touchedCollider.transform.gameObject;

        // If the first leaves while a backup is present, the backup is promoted and retargeted. If
        // the first leaves alone, the slot is only cleared and the parent's target does not
        // change.
        if (_firstObjectTouched == objectTouched && _secondObjectTouched != null)
        {
            _firstObjectTouched = _secondObjectTouched;
            _secondObjectTouched = null;
            ((monsterControl)this.transform.parent.GetComponent(typeof(monsterControl))).setAttackTarget(_firstObjectTouched);
        }
        else if (_firstObjectTouched == objectTouched)
            _firstObjectTouched = null;
        else if (_secondObjectTouched == objectTouched)
            _secondObjectTouched = null;
    }
}
