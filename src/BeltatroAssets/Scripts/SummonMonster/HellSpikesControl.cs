/*
 * Heals every monster standing in one quadrant once per second of in-game time. Start reports the
 * quadrant to UsedDefenses, and Update drives RegenMonstersHPLoop. That method fetches the
 * monsters at Orientation and Position and passes MonsterRegenPerSecond to the HealMonster of
 * whichever health component each monster carries.
 */
using UnityEngine;
using System;

[Serializable]
public class HellSpikesControl : MonoBehaviour {
	
	public string Orientation;
	public int Position;
	
	public int MonsterRegenPerSecond;
	float _healTimer;
	
	bool _isAppearing;
	
	public virtual void MakeAppear () {
		_isAppearing = true;
		Debug.Log ("This is called once to allow appear animation of hellspikes");
	}
	
	public virtual bool RegenMonstersHPLoop () {
		_healTimer += Time.deltaTime;
		
		if (_healTimer >= 1) {
			// The timer is reset to zero rather than reduced by one, so the overshoot is dropped:
			// a frame ending at 1.03 s starts the next second from 0.
			_healTimer = 0;
			
			UnityScript.Lang.Array monstersArray = MonsterPosition.getMonstersFrom (Orientation, Position);
			
			if ((monstersArray == null) || monstersArray.length == 0)
				return false;	
			
			GameObject[] monster = new GameObject[monstersArray.length];
			
			for (int i = 0; i < monstersArray.length; i++)
				monster [i] = monstersArray [i] as GameObject;
			
			GameObject myMonster = null;
			
			for (int i = 0; i < monster.Length; i++) {
				myMonster = monster [i] as GameObject; 
				
				if (myMonster != null) {			
				
				// Checked in this order; a monster is healed through the first matching component
				// only, and one with none of the four is skipped.
				if (myMonster.GetComponent(typeof(monsterControl))) 
					(myMonster.GetComponent(typeof(monsterControl)) as monsterControl).HealMonster(MonsterRegenPerSecond);
				else if (myMonster.GetComponent(typeof(SandGolemControl))) 
					(myMonster.GetComponent(typeof(SandGolemControl)) as SandGolemControl).HealMonster(MonsterRegenPerSecond);
				else if (myMonster.GetComponent(typeof(IceBearControl))) 
					(myMonster.GetComponent(typeof(IceBearControl)) as IceBearControl).HealMonster(MonsterRegenPerSecond);
				else if (myMonster.GetComponent(typeof(BansheeHealthControl))) 
					(myMonster.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).HealMonster(MonsterRegenPerSecond);
				}
			}
		}
		
		return false;
	}
	
	public virtual void Start () {
		UsedDefenses.UseQuadrant (Orientation, Position - 1, 3);
	}
	
	public virtual void Update () {
		if (GUIControl.currentState != States.IN_GAME)
			return;
		
		RegenMonstersHPLoop();
	}
}
