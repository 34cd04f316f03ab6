/*
 * Damages defenses in the quadrant where this object stands, on a fixed interval. Start caches the
 * quadrant's orientation and position, then each frame's Update adds elapsed time. Once the timer
 * reaches DamageDelay, every object from that quadrant and one thorn are passed to
 * AttackDefensesInQuadrant.
 */
using UnityEngine;

[System.Serializable]
public class RottingParticles : MonoBehaviour
{
    public int Damage;
    public float DamageDelay;
   
    /// <summary>
    /// Reset to zero on each pulse, so any time past DamageDelay is dropped rather than carried
    /// over.
    /// </summary>
    private float _attackTimer;
    private string _orientation;
    private int _position;
    
    public RottingParticles() : base() {
    }
    
    /// <summary>
    /// Called once from Start, so later movement doesn't change the quadrant being attacked.
    /// </summary>
    public virtual void SetLocations() {
        _orientation = LevelQuadrants.getOrientation(transform.position);
        _position = LevelQuadrants.getPosition(transform.position);
    }
    
    public virtual void AttackDefensesLoop() {
        _attackTimer += Time.deltaTime;
        if ((_attackTimer >= DamageDelay)) {
            _attackTimer = 0f;
            GameObject[] defensesInQuadrant = ObjectsInLevel.GetAllObjectsFrom(_orientation, _position);
            int defensesCount = defensesInQuadrant.Length;
            for (int i = 0; (i < defensesCount); (i)++) {
                if ((defensesInQuadrant[i] != null)) {
                    this.AttackDefensesInQuadrant(defensesInQuadrant[i]);
                }
            }
            // The thorn is looked up one position below this object's own position.
            GameObject thorn = ThornsInLevel.GetThornsFrom(_orientation, (_position - 1));
            if ((thorn != null)) {
                this.AttackDefensesInQuadrant(thorn);
            }
        }
    }
    
    public virtual void AttackDefensesInQuadrant(GameObject target) {
        if (((target != null) 
                    && (target.GetComponent(typeof(healthControl)) != null))) {
            // A target with healthControl that is neither a tagged summon nor a barricade takes no
            // damage.
            if ((target.tag == "summon")
                        && (target.GetComponent(typeof(SummonMonster)))) {
                ((SummonMonster)(target.GetComponent(typeof(SummonMonster)))).SetDamage(Damage);
            } else {
                if (target.GetComponent(typeof(BarricadeControl))) {
                    ((BarricadeControl)(target.GetComponent(typeof(BarricadeControl)))).SetDamage(Damage);
                }
            }
        } else {
            // Thorns have no healthControl and are killed outright instead of damaged.
            if (((target != null) 
                        && target.GetComponent(typeof(ThornsOfNature)))) {
                ((ThornsOfNature)(target.GetComponent(typeof(ThornsOfNature)))).MakeDie();
            }
        }
    }
    
    public virtual void Start() {
		SetLocations();
	}

	public virtual void Update() {
		AttackDefensesLoop();
	}

	public virtual void Main() {
	}
}
