/*
 * Component holding references to a monster's stat, effect and sound data; its Start and Update
 * bodies are empty.
 */
using System;

[System.Serializable]
public class NewMonsterControl : UnityEngine.MonoBehaviour
{
    public MonsterDatas monsterData;
    public MonsterEffects monsterEffect;
    public MonsterSound monsterSound;

    public NewMonsterControl()
    {

    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

}
