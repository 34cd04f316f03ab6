/*
 * Moves a meteor toward a target each frame, then spawns impact effects, damages what it hit,
 * detaches its trail and destroys itself. Start picks castle mode when Orientation is empty or
 * Position is zero, then sets the destination and spawns the trail. After that, Update drives the
 * movement, which on arrival calls one of the two attack methods.
 */
using UnityEngine;

	[System.Serializable]
public class MeteoritaControl : MonoBehaviour
{
	// Public
	public GameObject TrailParticles;
	public GameObject ImpactParticles;
	public int Attack;
	public float Speed;
	public string Orientation;
	public int Position;
	
	// Private
	private Vector3 _destLocation;
	private bool _attackingTheCastle;
	
	public virtual void SetDestination ()
	{
	    if (!_attackingTheCastle) {
	        _destLocation = LevelQuadrants.getFromQuadrant (Orientation, Position);
	        // The z is forced to -8 because arrival is an exact position match, so z must match as
	        // well.
	        _destLocation.z = -8;
	    } else {
	        _destLocation = new Vector3 (0, 0, -8);
	    }
	}
	
	public virtual void SetStartValues ()
	{
	    // Replaces the prefab reference with the spawned instance, so the arrival code detaches
	    // and times out this instance rather than the prefab.
	    TrailParticles = (GameObject)GameObject.Instantiate (TrailParticles, this.transform.position, TrailParticles.transform.rotation);
	    TrailParticles.transform.parent = this.transform;
	}
	
	public virtual void MoveToDestination ()
	{
	    // MoveTowards never overshoots, so the position ends up exactly equal to the destination
	    // and the else branch runs once.
	    if (this.transform.position != _destLocation) {
	        this.transform.position = Vector3.MoveTowards (this.transform.position, _destLocation, Speed * Time.deltaTime);
	    } else {
	        var i = (GameObject)GameObject.Instantiate (ImpactParticles, this.transform.position, ImpactParticles.transform.rotation);
	        i.AddComponent (typeof (DestroyAfterTime));
	        ((DestroyAfterTime)i.GetComponent (typeof (DestroyAfterTime))).SecondsToDestroy = 3.5f;
	        if (_attackingTheCastle) {
	            AttackTheCastle ();
	        } else {
	            AttackDefensesIfAny ();
	        }
	        // Unparenting the trail keeps it alive after the meteor is destroyed; it is removed
	        // after 5 seconds.
	        TrailParticles.transform.parent = null;
	        TrailParticles.AddComponent (typeof (DestroyAfterTime));
	        ((DestroyAfterTime)TrailParticles.GetComponent (typeof (DestroyAfterTime))).SecondsToDestroy = 5;
	        Destroy (this.gameObject);
	    }
	}
	
	public virtual void AttackTheCastle ()
	{
	    var castle = ObjectsInLevel.GetCastle ();
	    // Caps damage so the castle keeps at least 1 HP. For example, with currentHP 10 and Attack
	    // 15, Attack is overwritten to 9.
	    if (((castleControl)castle.GetComponent (typeof (castleControl))).currentHP <= Attack) {
	        Attack = (int)(((castleControl)castle.GetComponent (typeof (castleControl))).currentHP - 1);
	    }
	    ((castleControl)castle.GetComponent (typeof (castleControl))).setDamage (Attack);
	}
	
	public virtual void AttackDefensesIfAny ()
	{
	    var target = ObjectsInLevel.GetRawClosestObjectFrom (this.transform.position, Orientation);

	    // Only targets with healthControl and without ThornsOfNature are hit, and only summons or
	    // barricades take damage.
	    if (target != null && (healthControl)target.GetComponent (typeof (healthControl)) != null && !(ThornsOfNature)target.GetComponent (typeof (ThornsOfNature))) {
	        if (target.tag == "summon") {
	            if ((SummonMonster)target.GetComponent (typeof (SummonMonster))) {
	                ((SummonMonster)target.GetComponent (typeof (SummonMonster))).SetDamage (Attack);
	            } else if ((DragonSummonControl)target.GetComponent (typeof (DragonSummonControl))) {
	                ((DragonSummonControl)target.GetComponent (typeof (DragonSummonControl))).SetDamage (Attack);
	            }
	        } else if ((BarricadeControl)target.GetComponent (typeof (BarricadeControl))){
	            ((BarricadeControl)target.GetComponent (typeof (BarricadeControl))).SetDamage (Attack);
	        }
	    }
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	    if (Orientation == string.Empty || Position == 0) {
	        _attackingTheCastle = true;
	    }
	    SetDestination ();
	    SetStartValues ();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	    MoveToDestination ();
	}
}
