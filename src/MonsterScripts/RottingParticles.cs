using UnityEngine;

[System.Serializable]
public class RottingParticles : MonoBehaviour
{
    public int Damage;
    public float DamageDelay;
   
    private float _attackTimer;
    private string _orientation;
    private int _position;
    
    public RottingParticles() : base() {
    }
    
    public virtual void SetLocations() {
        _orientation = LevelQuadrants.getOrientation(transform.position);
        _position = LevelQuadrants.getPosition(transform.position);
    }
    
    public virtual void AttackMonstersLoop() {
        _attackTimer += Time.deltaTime;
        if ((_attackTimer >= DamageDelay)) {
            _attackTimer = 0f;
            GameObject[] monstersInLeverQuadrant = ObjectsInLevel.GetAllObjectsFrom(_orientation, _position);
            int monstersCount = monstersInLeverQuadrant.Length;
            for (int i = 0; (i < monstersCount); (i)++) {
                if ((monstersInLeverQuadrant[i] != null)) {
                    this.AttackDefensesInQuadrant(monstersInLeverQuadrant[i]);
                }
            }
            GameObject thorn = ThornsInLevel.GetThornsFrom(_orientation, (_position - 1));
            if ((thorn != null)) {
                this.AttackDefensesInQuadrant(thorn);
            }
        }
    }
    
    public virtual void AttackDefensesInQuadrant(GameObject monsterTarget) {
        if (((monsterTarget != null) 
                    && (monsterTarget.GetComponent(typeof(healthControl)) != null))) {
            if ((monsterTarget.tag == "summon")
                        && (monsterTarget.GetComponent(typeof(SummonMonster)))) {
                ((SummonMonster)(monsterTarget.GetComponent(typeof(SummonMonster)))).SetDamage(Damage);
            } else {
                if (monsterTarget.GetComponent(typeof(BarricadeControl))) {
                    ((BarricadeControl)(monsterTarget.GetComponent(typeof(BarricadeControl)))).SetDamage(Damage);
                }
            }
        } else {
            if (((monsterTarget != null) 
                        && monsterTarget.GetComponent(typeof(ThornsOfNature)))) {
                ((ThornsOfNature)(monsterTarget.GetComponent(typeof(ThornsOfNature)))).MakeDie();
            }
        }
    }
    
    public virtual void Start() {
		SetLocations();
	}

	public virtual void Update() {
		AttackMonstersLoop();
	}

	public virtual void Main() {
	}
}
