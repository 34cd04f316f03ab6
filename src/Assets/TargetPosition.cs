/*
 * A projectile moves along its local up axis each frame until it is a set distance from
 * originPosition. It then hides its projectile child, shows its explosion child and applies damage
 * to its target once, and destroys itself five seconds later. If a target is set before Start, the
 * travel distance becomes the gap to the target collider point. Without a target, it looks for the
 * closest object in the orientation of the nearest quadrant and adopts the first one found. What
 * damage is done depends on the target's tag, and a failed hit changes the launcher's state.
 */
using UnityEngine;

[System.Serializable]
public class monsterProjectile : MonoBehaviour{//2D
	public Vector3 originPosition;
	public float attackPoints;
	public float distance;
	public float speed;
	private WeaponOrbs theOrientation;
	private bool isDead;

	private GameObject theProjectile;
	private GameObject theExplotion;

	private GameObject monsterTarget;
	private Vector3 _monsterTargetCollider;
	private float timeToDie;
	private float startTime;
	private GameObject MonsterLauncher;
	private GUIControl guiControl;

	public monsterProjectile(){
		// Seconds the explosion stays visible, counted from the moment of impact in moveForward.
		timeToDie = 5;
	}


	//interface methods
	public virtual void setTarget(GameObject newTarget){
		monsterTarget = newTarget;
	}

	//setTargetCollider
	public virtual void SetTargetCollider(Vector3 newTarget){
		_monsterTargetCollider = newTarget;
	}

	public virtual void SetLauncher(GameObject theMonster){
		MonsterLauncher = theMonster;
	}

	public virtual void setDamage(){
		// Castles take the full attackPoints. When castleControl.setDamage returns false, the
		// launcher gets state 0 or DontMove. If GUIControl.LastMonster is empty, a copy of the
		// launcher is spawned and stored there.
		if (monsterTarget.tag == "castle") {
			if (!monsterTarget.GetComponent<castleControl>().setDamage(attackPoints))
			{
				if(MonsterLauncher.GetComponent<monsterControl>())
				{
					MonsterLauncher.GetComponent<monsterControl>().setMonsterState(0);
				}
				else if(MonsterLauncher.GetComponent<BansheeState1>())
				{
					MonsterLauncher.GetComponent<BansheeState1>().DontMove();
				}
				if(GUIControl.LastMonster == null)
				{
					GameObject newMonsterObject = (GameObject)Instantiate(MonsterLauncher,MonsterLauncher.transform.position,MonsterLauncher.transform.rotation);
					GUIControl.LastMonster = newMonsterObject;
					if(MonsterLauncher.GetComponent<BansheeState1>())
					{
						newMonsterObject.GetComponent<BansheeState1>().DontMove();
					}
				}
			}
		}else if(monsterTarget.tag == "summon"){
			// Summons take half damage, truncated to an int: attackPoints 7 gives 3.
			int damage = (int)(attackPoints / 2);
			if(monsterTarget.GetComponent<SummonMonster>()){
				if(!monsterTarget.GetComponent<SummonMonster>().SetDamage(damage)){
					if(MonsterLauncher.GetComponent<monsterControl>())
					{
						MonsterLauncher.GetComponent<monsterControl>().setMonsterState(1);
					}
				}
			}else if(monsterTarget.GetComponent<DragonSummonControl>()){
				if(!monsterTarget.GetComponent<DragonSummonControl>().SetDamage(damage)){
					if(MonsterLauncher.GetComponent<monsterControl>())
					{
						MonsterLauncher.GetComponent<monsterControl>().setMonsterState(1);
					}
				}
			}
        }else{
            // Any other tag is treated as a barricade and takes the full attackPoints.
            if(!monsterTarget.GetComponent<BarricadeControl>().SetDamage(attackPoints)){
				if(MonsterLauncher.GetComponent<monsterControl>())
				{
					MonsterLauncher.GetComponent<monsterControl>().setMonsterState(1);
				}
			}
        }
	}
	public virtual void rotateToOrientation(string newOrientation){
		// The angle is flipped by 180 degrees, so 90 becomes 270 and 200 becomes 20.
		float angle = WeaponOrbs.getPositionAngle(newOrientation);
		if (angle >= 180) {
			angle -= 180;
		} else {
			angle += 180;
		}
		
		float angleZ = angle;
		
		Vector3 newAngles = transform.localEulerAngles;
		newAngles.z = angleZ;
		transform.localEulerAngles = newAngles;
	}

	public virtual void moveForward(){
		if (Vector3.Distance (originPosition, transform.position) < distance) {
			transform.Translate(0, Time.deltaTime*speed, 0);
		}else{
			// Update keeps calling this method after the limit is passed, so the flag limits the
			// explosion and damage to a single time.
			if(!isDead){
				isDead = true;
				startTime = Time.time;
				theProjectile.SetActive(false);
				theExplotion.SetActive(true);
				setDamage();
			}
		}
	}
	
	//when the distance slot to close center and attack what ever

	public virtual void MoveToCenterAndAttackWhatever(){
		if (Vector3.Distance (originPosition, transform.position) < distance) {
			transform.Translate(0, Time.deltaTime*speed, 0);
		}

		Vector3 closeQuadrant = LevelQuadrants.getClosestQuadrant (transform.position);
		string orientation = LevelQuadrants.getOrientation (closeQuadrant);

		// Once a target is found, Update switches to moveForward from the next frame on. The new
		// distance is measured from the current position, while moveForward measures from
		// originPosition.
		GameObject newTarget = ObjectsInLevel.GetRawClosestObjectFrom(transform.position,orientation);

		if (newTarget != null) {
			monsterTarget = newTarget;
			_monsterTargetCollider = ObjectsInLevel.GetPositionFromObject(monsterTarget,orientation);
			//recalculate distance
			distance = Vector3.Distance(transform.position,_monsterTargetCollider);
		}

	}

	public virtual void Start() {
		// Children are matched by name substring. The explosion starts hidden until impact.
		foreach(Transform o in  transform){
			if(o.name.Contains("projectile")){
				theProjectile = o.gameObject;
			}else if(o.name.Contains("explotion")){
				theExplotion = o.gameObject;
				theExplotion.SetActive(false);
			}
		}
		// Without a target, the distance set from outside is kept.
		if (monsterTarget != null) {
			distance = Vector3.Distance(transform.position,_monsterTargetCollider);
		}
	}

	public virtual void Update() {
			if(monsterTarget != null){
				moveForward();
			}else{
				MoveToCenterAndAttackWhatever();
			}
		//destroy last seconds
		if (isDead) {
			if((Time.time - startTime) > timeToDie){
				Destroy(gameObject);
			}
		}
	}
}
