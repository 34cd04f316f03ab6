/*
 * A draggable fire seal that is placed on a level quadrant and attacks monsters there. While
 * dragged it follows a mouse object; on release it snaps to the nearest quadrant and claims it,
 * charging its cost, or is destroyed with a block sound if the claim is refused. Once placed,
 * Update fades the seal in through its mask's _Cutoff value. Twice a second it scans its quadrant,
 * and each monster newly seen within 3 units sets fire to every monster in that quadrant. Each
 * attack that hits uses one of SealCharges; when none remain, the seal fades out, releases its
 * quadrant and destroys itself. SetMouseObject, SetConnection and SetDragging(true) must run
 * before the first Update, since dragging and the release path depend on them.
 */
using UnityEngine;

[System.Serializable]
public class FireSpellControl : MonoBehaviour 
{
  public GameObject SealObject;
  public GameObject SealMask;
  public GameObject SealEffectsActivate;
  public GameObject SealEffects1;
  public GameObject SealEffects2;
  public GameObject SealEffects3;
  public GameObject SealEffects4;
  public GameObject SealEffects5;
  public GameObject EffectParticles;
  /// <summary>
  /// Number of attacks that hit before the seal dissolves; also the starting size of the
  /// affected-monster list.
  /// </summary>
  public int SealCharges;
  public int Damage;
  public int DamageOverTime;
  public float DamageDuration;
  public GameObject MoneyObject;
  public GameObject MoneyText;
  public AudioClip BlockSound;
  
  /// <summary>
  /// Set on mouse release so the next non-dragging Update allocates the monster list and shows the
  /// seal exactly once.
  /// </summary>
  private bool _justActivated = false;
  /// <summary>
  /// Counts attacks that hit at least one monster; Update compares it with SealCharges to switch
  /// from attacking to fading out.
  /// </summary>
  private float _spellCounter = 0f;
  
  private bool _isDragging = false;
  private GameObject _theMouse;
  private float _setCounter = 0f;
  private string _theOrientation;
  /// <summary>
  /// Quadrant index from LevelQuadrants; MonsterPosition receives it unchanged, while UsedDefenses
  /// receives it minus one.
  /// </summary>
  private int _thePosition;
  /// <summary>
  /// Accumulates frame time so ManageAttacks scans only every 0.5 seconds.
  /// </summary>
  private float _attackCheckTimer = 0f;
  /// <summary>
  /// Next slot to fill in _affectedMonstersList; it only grows, so slots cleared for eggs are never
  /// reused.
  /// </summary>
  private int _lastUsedIndex = 0;
  /// <summary>
  /// Effect tier read once at Start; selects which SealEffectsN object ActivateCurrentEffects
  /// replays.
  /// </summary>
  private int _theLevel = 0;
  /// <summary>
  /// Seconds since the fade-out began; drives the seal's alpha and the destroy at one second.
  /// </summary>
  private float _dissapearTimer = 0f;
  /// <summary>
  /// Monsters that have already triggered an attack; allocated on the release frame with
  /// SealCharges slots and enlarged one slot at a time when full.
  /// </summary>
  private GameObject[] _affectedMonstersList;
  private int _screenWidth;
  private int _screenHeight;
  private float _sceneWidth;
  private float _sceneHeight;
  /// <summary>
  /// Snapped placement point with z set to 0, so the range check in ManageAttacks compares only x
  /// and y.
  /// </summary>
  private Vector3 _relativePosition;
  private int _theCost;
  /// <summary>
  /// Spell icon that gets SetCooldownToOne when placement is refused.
  /// </summary>
  private SealSpellIcon _theConnection;
  
  /// <summary>
  /// FollowMouse copies this object's position every frame the button is held, so it must be set
  /// before dragging starts.
  /// </summary>
  public virtual void SetMouseObject(GameObject newMouse)
  {
    _theMouse = newMouse;
    ((mouseControl)_theMouse.GetComponent(typeof(mouseControl))).setDraggingObject();
  }
  
  public virtual void SetDragging(bool newValue)
  {
    _isDragging = newValue;
  }
  
  public virtual void SetCost(int newValue)
  {
    _theCost = newValue;
  }
  
  public virtual void SetConnection(GameObject theConnection)
  {
    _theConnection = (SealSpellIcon)theConnection.GetComponent(typeof(SealSpellIcon));
  }
  
  /// <summary>
  /// Converts the bottom-left and top-right screen corners to world space to get the visible scene
  /// size, and reads the current fire spell level once.
  /// </summary>
  public virtual void SetStartValues()
  {
    _screenWidth = Screen.width;
    _screenHeight = Screen.height;
    
    Vector3 screenLeft = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0));
    Vector3 screenRight = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight,0));
    _sceneWidth = screenRight.x - screenLeft.x;
    _sceneHeight = screenRight.y - screenLeft.y;
    _theLevel = GUIControl.MaxFireSpell;
  }
  
  /// <summary>
  /// Used at Start so the seal, mask and every effect begin hidden; they reappear only after
  /// release through ActivateSeal and ManageAppear.
  /// </summary>
  public virtual void HideAll()
  {
    // Base Seal
    if(SealObject.activeInHierarchy) SealObject.SetActive(false);
    
    // Mask
    if(SealMask.activeInHierarchy) SealMask.SetActive(false);
    
    // Effects
    if(SealEffectsActivate != null && SealEffectsActivate.activeInHierarchy) SealEffectsActivate.SetActive(false);
    if(SealEffects1 != null && SealEffects1.activeInHierarchy) SealEffects1.SetActive(false);
    if(SealEffects2 != null && SealEffects2.activeInHierarchy) SealEffects2.SetActive(false);
    if(SealEffects3 != null && SealEffects3.activeInHierarchy) SealEffects3.SetActive(false);
    if(SealEffects4 != null && SealEffects4.activeInHierarchy) SealEffects4.SetActive(false);
    if(SealEffects5 != null && SealEffects5.activeInHierarchy) SealEffects5.SetActive(false);
  }
  
  /// <summary>
  /// Called only while dragging. Releasing the left button snaps and places the seal, ends dragging
  /// and flags activation for the next frame.
  /// </summary>
  public virtual void ManageClicks()
  {
    if(Input.GetMouseButton(0))
      FollowMouse();
    
    if(Input.GetMouseButtonUp(0))
    {
      GoToClosestQuadrant();
      _isDragging = false;
      _justActivated = true;
    }
  }
  
  public virtual void FollowMouse()
  {
    transform.position = _theMouse.transform.position;
  }
  
  public virtual void GoToClosestQuadrant()
  {
    Vector3 newPosition = LevelQuadrants.getClosestQuadrant(transform.position);
    transform.position = newPosition;
    // The seal is drawn at z -0.2, while _relativePosition keeps the same x and y with z 0 for
    // planar distance checks.
    Vector3 sealPosition = transform.position;
    sealPosition.z = -0.2f;
    transform.position = sealPosition;
    _relativePosition = newPosition;
    _relativePosition.z = 0;
    GetLocationData(newPosition);
  }
  
  /// <summary>
  /// Resolves orientation and position for the snapped point, then tries to claim one slot of that
  /// quadrant in UsedDefenses.
  /// </summary>
  public virtual void GetLocationData(Vector3 theLocation)
  {
    _theOrientation = LevelQuadrants.getOrientation(theLocation);
    _thePosition = LevelQuadrants.getPosition(theLocation);

    // A refused claim resets the icon's cooldown to one, plays BlockSound and destroys the seal,
    // so nothing is spent; a granted claim charges _theCost and shows the floating coin.
    if(!UsedDefenses.UseQuadrant(_theOrientation, _thePosition-1,1))
    {
      _theConnection.SetCooldownToOne();
      AudioSource.PlayClipAtPoint(BlockSound, transform.position);
      Destroy(gameObject);
    }
    else
    {
      MoneyControl.spendMoney(_theCost);
      ShowMoney();
    }
  }
  
  /// <summary>
  /// Spawns a coin one unit closer on z than the seal and a text mesh 0.95 units to its right. The
  /// text is parented to the coin so it moves with it, and reads the cost with a leading minus; a
  /// cost of 25 shows "-25".
  /// </summary>
  public virtual void ShowMoney()
  {
    GameObject coin = (GameObject)Instantiate(MoneyObject,  transform.position, MoneyObject.transform.rotation);
    var set = coin.transform.position.z - 1;
    coin.transform.position = new Vector3(coin.transform.position.x, coin.transform.position.y, set);
    GameObject theNumber = (GameObject)Instantiate(MoneyText, coin.transform.position, MoneyText.transform.rotation);
    var other = theNumber.transform.position.x + 0.95f;
    theNumber.transform.position = new Vector3(other, theNumber.transform.position.y, theNumber.transform.position.z);
    theNumber.transform.parent = coin.transform;
    ((TextMesh)theNumber.GetComponent(typeof(TextMesh))).text = "-" + _theCost.ToString();
  }
  
  public virtual void ActivateSeal()
  {
    if(SealObject.activeInHierarchy) SealObject.SetActive(true);
    // Mask
    if(SealMask.activeInHierarchy == false) SealMask.SetActive(true);
    // ManageAppear counts this value down from 1 to 0 at two units per second, so the reveal takes
    // half a second.
    SealMask.renderer.material.SetFloat("_Cutoff",1);
    
    // Effects
    if(SealEffectsActivate != null && SealEffectsActivate.activeInHierarchy == false) SealEffectsActivate.SetActive(true);
    if(SealEffects1 != null && SealEffects1.activeInHierarchy) SealEffects1.SetActive(false);
    if(SealEffects2 != null && SealEffects2.activeInHierarchy) SealEffects2.SetActive(false);
    if(SealEffects3 != null && SealEffects3.activeInHierarchy) SealEffects3.SetActive(false);
    if(SealEffects4 != null && SealEffects4.activeInHierarchy) SealEffects4.SetActive(false);
    if(SealEffects5 != null && SealEffects5.activeInHierarchy) SealEffects5.SetActive(false);
  }
  
  /// <summary>
  /// Every 0.5 seconds, tests each monster in the seal's quadrant against a 3-unit radius around
  /// the snapped point, with monster z ignored. Each monster in range that
  /// AddToMonsterListIfAvailable accepts triggers a full quadrant attack. Two new monsters in one
  /// scan therefore cause two attacks and can use two charges.
  /// </summary>
  public virtual void ManageAttacks()
  {
    _attackCheckTimer += Time.deltaTime;
    
    if(_attackCheckTimer >= 0.5f)
    {
      _attackCheckTimer = 0f;
      var theMonsters = MonsterPosition.getMonstersFrom(_theOrientation, _thePosition);
      
      if(theMonsters != null && theMonsters.length > 0)
      {
        GameObject temporalObject = null;
        float distance = 0f;
        float defaultDistance = 3f;
        Vector3 temporalPosition = new Vector3();
        for(int i = 0; i < theMonsters.length; i++)
        {
          temporalObject = theMonsters[i] as GameObject;
          // Entries that are null or are not GameObjects are skipped.
          if(temporalObject == null) continue;
          temporalPosition = temporalObject.transform.position;
          temporalPosition.z = 0;
          distance = Vector3.Distance(temporalPosition, _relativePosition);
          
          if(distance <= defaultDistance)
            if(AddToMonsterListIfAvailable(temporalObject)) AttackAllMonstersInQuadrant();
        }
      }
    }

  }
  
  /// <summary>
  /// Decides whether a monster may trigger a new attack. An already listed non-egg returns false.
  /// An egg never returns false, and the loop clears every slot it visits, so an egg empties the
  /// list before being appended. Example with SealCharges 2: A and B fill slots 0 and 1, and A
  /// again returns false. C then enlarges the array to 3 and takes slot 2.
  /// </summary>
  public virtual bool AddToMonsterListIfAvailable(GameObject theMonster)
  {
    bool _isFree = true;
    
    for(int i = 0; i < _affectedMonstersList.Length; i++)
    {
      if(_affectedMonstersList[i] == theMonster)
      {
        if(!theMonster.GetComponent(typeof(EggControl)))
        {
        _isFree = false;
        break;
        }
      }
      
      if(theMonster.GetComponent(typeof(EggControl)))
        _affectedMonstersList[i] = null;
    }
    
    if(_isFree)
    {
      // Enlarges the array by exactly one slot when the next index is past its end.
      if(_lastUsedIndex >= _affectedMonstersList.Length)
        System.Array.Resize(ref _affectedMonstersList, _lastUsedIndex + 1);
      _affectedMonstersList[_lastUsedIndex] = theMonster;
      _lastUsedIndex += 1;
      
      return true;
    }
    else return false;
  }
  
  /// <summary>
  /// Fetches the quadrant again and hits every monster in it, not only those within 3 units; the
  /// first matching component type in the chain wins. Each type takes Damage. All types except
  /// HornedTurtleControl also get the effect duration and particles, and are registered with
  /// FireEffectMonsterControl for DamageOverTime over DamageDuration.
  /// </summary>
  public virtual void AttackAllMonstersInQuadrant()
  {
    // Activar
    bool hasAttacked = false;
    var theMonsters = MonsterPosition.getMonstersFrom(_theOrientation, _thePosition);
    
    if(theMonsters != null && theMonsters.length > 0)
    {
      GameObject temporalObject = null;
      for(int i = 0; i< theMonsters.length; i++)
      {
        temporalObject = theMonsters[i] as GameObject;
        if(temporalObject.GetComponent(typeof(monsterControl)))
        {
          // normal
          ((monsterControl)temporalObject.GetComponent(typeof(monsterControl))).setDamage(Damage);
          ((monsterControl)temporalObject.GetComponent(typeof(monsterControl))).setMonsterEffectTime(DamageDuration);
          ((monsterControl)temporalObject.GetComponent(typeof(monsterControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(EggControl)))
        {
          ((EggControl)temporalObject.GetComponent(typeof(EggControl))).SetDamage(Damage, 1);
          ((EggControl)temporalObject.GetComponent(typeof(EggControl))).SetEffectTime(DamageDuration);
          ((EggControl)temporalObject.GetComponent(typeof(EggControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(PumpkingControl)))
        {
          ((PumpkingControl)temporalObject.GetComponent(typeof(PumpkingControl))).SetDamage(Damage);
          ((PumpkingControl)temporalObject.GetComponent(typeof(PumpkingControl))).SetMonsterEffectTime(DamageDuration);
          ((PumpkingControl)temporalObject.GetComponent(typeof(PumpkingControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(GrayOgreControl)))
        {
          ((GrayOgreControl)temporalObject.GetComponent(typeof(GrayOgreControl))).SetDamage(Damage);
          ((GrayOgreControl)temporalObject.GetComponent(typeof(GrayOgreControl))).SetMonsterEffectTime(DamageDuration);
          ((GrayOgreControl)temporalObject.GetComponent(typeof(GrayOgreControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(HornedTurtleControl)))
        {
          ((HornedTurtleControl)temporalObject.GetComponent(typeof(HornedTurtleControl))).SetDamage(Damage);
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(SandGolemControl)))
        {
          ((SandGolemControl)temporalObject.GetComponent(typeof(SandGolemControl))).SetDamage(Damage);
          ((SandGolemControl)temporalObject.GetComponent(typeof(SandGolemControl))).SetMonsterEffectTime(DamageDuration);
          ((SandGolemControl)temporalObject.GetComponent(typeof(SandGolemControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(IceBearControl)))
        {
          ((IceBearControl)temporalObject.GetComponent(typeof(IceBearControl))).SetDamage(Damage);
          ((IceBearControl)temporalObject.GetComponent(typeof(IceBearControl))).SetMonsterEffectTime(DamageDuration);
          ((IceBearControl)temporalObject.GetComponent(typeof(IceBearControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
        else if(temporalObject.GetComponent(typeof(BansheeHealthControl)))
        {
          ((BansheeHealthControl)temporalObject.GetComponent(typeof(BansheeHealthControl))).SetDamage(Damage);
          ((BansheeHealthControl)temporalObject.GetComponent(typeof(BansheeHealthControl))).SetMonsterEffectTime(DamageDuration);
          ((BansheeHealthControl)temporalObject.GetComponent(typeof(BansheeHealthControl))).AddParticleEffect(EffectParticles);
          FireEffectMonsterControl.AddMonster(temporalObject, DamageOverTime, DamageDuration);
        
          hasAttacked = true;
        }
      }
      
      // A charge is used only when at least one monster of a listed type was hit, and the level
      // effect replays on every such attack.
      if(hasAttacked)
      {
        _spellCounter += 1;
        ActivateCurrentEffects();
      }
    }
  }
  
  /// <summary>
  /// Deactivates and reactivates the effect for the current level so its enable logic runs again on
  /// every attack. Levels outside 1 to 5 show no effect.
  /// </summary>
  public virtual void ActivateCurrentEffects()
  {
    if(_theLevel == 1)
    {
      if(SealEffects1 != null && SealEffects1.activeInHierarchy) SealEffects1.SetActive(false);
      if(SealEffects1 != null) SealEffects1.SetActive(true);
    }
    else if(_theLevel == 2)
    {
      if(SealEffects2 != null && SealEffects2.activeInHierarchy) SealEffects2.SetActive(false);
      if(SealEffects2 != null) SealEffects2.SetActive(true);
    }
    else if(_theLevel == 3)
    {
      if(SealEffects3 != null && SealEffects3.activeInHierarchy) SealEffects3.SetActive(false);
      if(SealEffects3 != null) SealEffects3.SetActive(true);
    }
    else if(_theLevel == 4)
    {
      if(SealEffects4 != null && SealEffects4.activeInHierarchy) SealEffects4.SetActive(false);
      if(SealEffects4 != null) SealEffects4.SetActive(true);
    }
    else if(_theLevel == 5)
    {
      if(SealEffects5 != null && SealEffects5.activeInHierarchy) SealEffects5.SetActive(false);
      if(SealEffects5 != null) SealEffects5.SetActive(true);
    }
  }
  
  /// <summary>
  /// While the mask is active, lowers _Cutoff by twice the frame time. At 0 the mask is swapped for
  /// the seal, the activation effect is shown and all level effects are hidden. Once the mask is
  /// inactive, later calls do nothing.
  /// </summary>
  public virtual void ManageAppear()
  {
    // aparecer
    if(SealMask.activeInHierarchy)
    {
      var getCurrent = SealMask.renderer.material.GetFloat("_Cutoff");
      getCurrent -= Time.deltaTime*2;
      if(getCurrent <= 0)
      {
        getCurrent = 0;
        SealMask.SetActive(false);
        SealObject.SetActive(true);
        if(SealEffectsActivate != null && SealEffectsActivate.activeInHierarchy == false) SealEffectsActivate.SetActive(true);
        if(SealEffects1 != null && SealEffects1.activeInHierarchy) SealEffects1.SetActive(false);
        if(SealEffects2 != null && SealEffects2.activeInHierarchy) SealEffects2.SetActive(false);
        if(SealEffects3 != null && SealEffects3.activeInHierarchy) SealEffects3.SetActive(false);
        if(SealEffects4 != null && SealEffects4.activeInHierarchy) SealEffects4.SetActive(false);
        if(SealEffects5 != null && SealEffects5.activeInHierarchy) SealEffects5.SetActive(false);
      }
      SealMask.renderer.material.SetFloat("_Cutoff",getCurrent);
    }
  }
  
  /// <summary>
  /// Runs every frame once all charges are used. The mask returns over the hidden seal, and its
  /// _Cutoff rises back past 1 in about half a second, after which the mask and effects are hidden.
  /// Meanwhile the seal material's alpha is 1 minus the elapsed time, for example 0.75 after 0.25
  /// seconds.
  /// </summary>
  public virtual void ManageDissapear()
  {
    _dissapearTimer += Time.deltaTime;
    if(SealMask.activeInHierarchy == false) SealMask.SetActive(true);
    if(SealObject.activeInHierarchy == true) SealObject.SetActive(false);
    var getCurrent = SealMask.renderer.material.GetFloat("_Cutoff");
    getCurrent += Time.deltaTime*2;
    if(getCurrent > 1)
    {
      getCurrent = 1;
      if(SealMask.activeInHierarchy) SealMask.SetActive(false);
      if(SealEffectsActivate != null && SealEffectsActivate.activeInHierarchy) SealEffectsActivate.SetActive(false);
      if(SealEffects1 != null && SealEffects1.activeInHierarchy) SealEffects1.SetActive(false);
      if(SealEffects2 != null && SealEffects2.activeInHierarchy) SealEffects2.SetActive(false);
      if(SealEffects3 != null && SealEffects3.activeInHierarchy) SealEffects3.SetActive(false);
      if(SealEffects4 != null && SealEffects4.activeInHierarchy) SealEffects4.SetActive(false);
      if(SealEffects5 != null && SealEffects5.activeInHierarchy) SealEffects5.SetActive(false);
    }
    SealMask.renderer.material.SetFloat("_Cutoff",getCurrent);
    if(_dissapearTimer < 1)
    {
      var newAlpha = 1-_dissapearTimer;
      var theColor = SealObject.renderer.material.color;
      theColor.a = newAlpha;
      SealObject.renderer.material.color = theColor;
    }
    else
    {
      // After one second, releases the quadrant slot claimed in GetLocationData with the same
      // arguments, then destroys the seal.
      UsedDefenses.KillFromQuadrant(_theOrientation, _thePosition-1,1);
      Destroy(gameObject);
    }
  }
  
  public virtual void Start () 
  {
    // Scene values and hiding happen before any drag, so the seal's parts stay hidden until
    // release.
    SetStartValues();
    HideAll();
  }

  // Update is called once per frame
  public virtual void Update () 
  {
    if(_isDragging)
      ManageClicks();
    else
    {
      if(_justActivated)
      {
        // Allocated only here on the frame after release, so the placed seal's attack checks
        // always have a list to fill.
        _affectedMonstersList = new GameObject[SealCharges];
        ActivateSeal();
        _justActivated = false;
      }
      
      // Attacks continue until SealCharges hitting attacks have been counted; after that only the
      // fade-out runs each frame until it destroys the seal.
      if(_spellCounter < SealCharges)
      {
        ManageAppear();
        ManageAttacks();
      }
      else
      {
        ManageDissapear();
      }
    }
  }
}
