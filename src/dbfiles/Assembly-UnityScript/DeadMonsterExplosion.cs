/*
 * Polls a monster's health every half second while GUIControl.currentState is 1, and at zero or
 * below spawns the monster's explosion effect, hides the optional shadow and blood objects,
 * deactivates this object and removes this component. Start must run first, since it caches the
 * monsterControl and its effect prefab that CheckHealth uses.
 */
using System;
using UnityEngine;

[Serializable]
public class DeadMonsterExplosion : MonoBehaviour
{
    public GameObject TheMonsterControl;
    public GameObject TheShadow;
    public GameObject TheBlood;

    // Spawns the explosion effect once the monster has no health left
    public virtual bool CheckHealth()
    {
        var breaking = false;
        // HP is truncated to int, so 0.7 becomes 0 and already counts as dead.
        int count = (int)_theMonster.GetHP();
        if (count <= 0)
        {
            breaking = true;

            {
                GameObject explosionEffect = (GameObject)(Instantiate(_theExplosionEffects, transform.position, _theExplosionEffects.transform.rotation));
                // The effect becomes a sibling rather than a child, so it stays active when this
                // object is deactivated.
                explosionEffect.transform.parent = transform.parent;
            }
        }
        return breaking;
    }

    private GameObject _theExplosionEffects;
    private monsterControl _theMonster;
    private float _checkTimer = 0;

    // Use this for initialization
    public virtual void Start()
    {
        _theMonster = (monsterControl)TheMonsterControl.GetComponent(typeof(monsterControl));
        _theExplosionEffects = _theMonster.monsterData.ExplosionEffect;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (GUIControl.currentState != 1) return;
        _checkTimer += Time.deltaTime;
        // The timer resets to 0 instead of subtracting, so checks run at most once per half second
        // and pause while the state isn't 1.
        if ((_checkTimer > 0.5f))
        {
            _checkTimer = 0;

            // check death
            if (CheckHealth())
            {
                if (TheShadow != null && TheShadow.activeInHierarchy) TheShadow.SetActive(false);
                if (TheBlood != null && TheBlood.activeInHierarchy) TheBlood.SetActive(false);

                gameObject.SetActive(false);
                UnityEngine.Object.Destroy(this);
            }
        }
    }

    public virtual void Main()
    {
    }
}
