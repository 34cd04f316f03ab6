/*
 * Runs one spell icon on a GUI camera. Each frame it rechecks gold every half second and advances
 * the cooldown, then swaps the icon graphics and the cooldown mask to match. It handles mouse
 * input only while usable. A press on the icon either toggles it active, if released within 0.3 s,
 * or, if held, spawns the spell object and drags the icon with the mouse. On release, dropping
 * within the icon radius of home destroys the spawned object; dropping farther away leaves it in
 * the scene and restarts the cooldown. SetDefaultPosition must run first, since home and radius
 * come from it.
 */
using UnityEngine;

[System.Serializable]
public class FireSpellIcon : MonoBehaviour 
{
  public Camera GUICamera;
  public GameObject theSpell;
  public int GoldCost;
  public float Cooldown;
  public GameObject DeactivatedIcon;
  public GameObject ActiveIcon;
  public GameObject CooldownMask;
  
  /// <summary>
  /// Seconds since the last placement; it keeps growing and is compared against Cooldown each
  /// frame.
  /// </summary>
  private float _cooldownTimer;
  private bool _canBeUsed = true;
  private float _moneyCheckTimer = 0f;
  private bool _timeReady = true;
  private bool _moneyReady = true;
  
  /// <summary>
  /// The object tagged GameController, passed to each spawned spell as its mouse object.
  /// </summary>
  private GameObject _mousePosition;
  
  private bool _clicked = false;
  private float _clickTimer;
  
  
  
  
  /// <summary>
  /// Set by a quick click. While true, holding the button when the press missed the icon spawns and
  /// drags the spell, and clicking the icon again clears it.
  /// </summary>
  private bool _isActive = false;
  private GameObject _theSeal;
  private bool _isDragging;
  
  private float _iconRadius;
  private int _screenWidth;
  private int _screenHeight;
  private float _cameraWidth;
  private float _cameraHeight;
  private Vector3 _defaultPosition;
  private GameObject _bubbleObject;
  
  public virtual void SetDefaultPosition(Vector3 newPosition)
  {
    _defaultPosition = newPosition;
    // Needs a BoxCollider here; a size.x of 2 gives a radius of 1, the drop distance that counts
    // as a cancel.
    Vector3 theSize = ((BoxCollider)GetComponent(typeof(BoxCollider))).size;
    _iconRadius = theSize.x/2;
  }
  
  public virtual void SetTheBubble(GameObject newObject)
  {
    _bubbleObject = newObject;
  }
  
  public virtual void SetCooldownToOne()
  {
    // Leaves one second of cooldown: Cooldown 10 sets the timer to 9. _timeReady is untouched
    // here.
    _cooldownTimer = Cooldown - 1;
  }
  
  public virtual void SetStaticValues()
  {
    _screenWidth = Screen.width;
    _screenHeight = Screen.height;
    
    // Maps the screen corners into world space to get the visible width and height that
    // FollowMouse scales pixels into.
    Vector3 screenRight = GUICamera.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight,0));
    Vector3 screenLeft = GUICamera.ScreenToWorldPoint(new Vector3(0,0,0));
    _cameraWidth = screenRight.x - screenLeft.x;
    _cameraHeight = screenRight.y - screenLeft.y;
  }
  
  public virtual void ManageAffordability()
  {
    _moneyCheckTimer += Time.deltaTime;
    
    // Gold is checked only about twice a second; _moneyReady starts true, so the icon counts as
    // affordable until the first check.
    if(_moneyCheckTimer > 0.5f)
    {
      _moneyCheckTimer = 0f;
      
      if(MoneyControl.getMoney() >= GoldCost) _moneyReady = true;
      else _moneyReady = false;
    }
  }
  
  public virtual void ShowBubbleAtPosition()
  {
    
  }
  
  public virtual void CheckPosition()
  {
    
  }
  
  public virtual void ManageCooldown()
  {
    _cooldownTimer += Time.deltaTime;
    
    // The only place _timeReady turns true; placing a spell sets it back to false.
    if(_cooldownTimer > Cooldown) _timeReady = true;
  }
  
  public virtual void ManageGraphics()
  {
    if(_moneyReady == false)
    {
      if(ActiveIcon.activeInHierarchy) ActiveIcon.SetActive(false);
      if(DeactivatedIcon.activeInHierarchy==false) DeactivatedIcon.SetActive(true);
    }
    else
    {
      if(ActiveIcon.activeInHierarchy==false) ActiveIcon.SetActive(true);
      if(DeactivatedIcon.activeInHierarchy) DeactivatedIcon.SetActive(false);
    }
    
    if(_timeReady == false)
    {
      if(CooldownMask.activeInHierarchy == false) CooldownMask.SetActive(true);
      
      // The fraction of cooldown elapsed drives the shader cutoff: 3 s of 10 gives 0.3. An exact 0
      // right after a reset becomes 0.01.
      float setAmount = _cooldownTimer/Cooldown;
      if(setAmount == 0) setAmount = 0.01f;
      CooldownMask.renderer.material.SetFloat("_Cutoff",setAmount);
    }
    else
    {
      if(CooldownMask.activeInHierarchy) CooldownMask.SetActive(false);
    }
    
    // While dragging, _canBeUsed is not cleared, so a drag already under way keeps receiving input
    // even if gold runs short.
    if(_moneyReady && _timeReady) _canBeUsed = true;
    else
      if(!_isDragging) _canBeUsed = false;
  }
  
  public virtual void ManageClicks()
  {
    // If the mouse is clicked, it's over this object, and THIS object is not clicked:
    // Bubble is created, _clicked = true;
    if(Input.GetMouseButtonDown(0))
    {
      var ray = GUICamera.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      // Casts up to 20 units; only a hit on this object's own collider marks the press as on the
      // icon.
      if( Physics.Raycast(ray.origin, ray.direction, out hit, 20)) 
        if(hit.collider.gameObject == gameObject)
        {
          _clicked = true;
          if(_isActive == false) ShowBubbleAtPosition();
        }
    }
    
    // If the mouse is held and this object is clicked and the object is NOT active:
    // FollowMouse called once the press lasts long enough
    if(Input.GetMouseButton(0))
      if(_isActive == true && _clicked == false)
      {
        CreateSeal();
        FollowMouse();
        _isDragging = true;   
      }
      else if(_isActive == false && _clicked == true)
      {
        _clickTimer += Time.deltaTime;
        // 0.3 s separates a click from a drag; the same threshold decides the release branch
        // below.
        if(_clickTimer > 0.3f)
        {
          CreateSeal();
          FollowMouse();
          _isDragging = true;
        }
      }
    
    if(Input.GetMouseButtonUp(0))
    {
      if(_isActive == true && _clicked == false)   // Spell is active, you are moving it around, you are not trying to run the scene options
      {
        // Releasing near home means the drag was abandoned, so the spawned spell is destroyed.
        var currentDistance = Vector3.Distance(_defaultPosition, transform.position);
        if(currentDistance <= _iconRadius)
        {
          _isActive = false;
          DestroySeal();
        }
        else
        {
          // Dropped away from home: the spell stays in the scene, the reference is dropped and the
          // cooldown restarts.
          _isActive = false;
          _cooldownTimer = 0;
          _timeReady = false;
          DeattachFromSeal();
        }
      }
      else if(_isActive == false && _clicked == true) // Spell is NOT active, so you are either clicking or starting to drag
      {
        // A short press spawned nothing, because CreateSeal only runs past 0.3 s, so it only arms
        // the icon.
        if(_clickTimer <= 0.3f)
          _isActive = true;
        else
        {
          var currentDistance = Vector3.Distance(_defaultPosition, transform.position);
          if(currentDistance <= _iconRadius)
          {
            _isActive = false;
            DestroySeal();
          }
          else
          {
            _cooldownTimer = 0;
            _timeReady = false;
            DeattachFromSeal();
          }
        }
      }
      else if(_isActive == true && _clicked == true)  // It's active, and you weren't moving it
      {
        // Clicking the icon again while it is armed disarms it and removes any spawned spell.
        _isActive = false;
        DestroySeal();
      }
      
      // Per-press state is reset on every release, and the icon always snaps back home.
      _clicked = false;
      _clickTimer = 0f;
      _isDragging = false;
      ReturnToBase();
      
    }
  }
  
  public virtual void CreateSeal()
  {
    // CreateSeal is called every frame of a drag, so this null check keeps it to one spawned spell
    // per drag.
    if(_theSeal == null)
    {
      // Spawned at the origin with the prefab's rotation, then given the mouse object, the
      // dragging flag, the gold cost and a link back to this icon.
      _theSeal = (GameObject)Instantiate(theSpell, new Vector3(0,0,0), theSpell.transform.rotation);
      ((FireSpellControl)_theSeal.GetComponent(typeof(FireSpellControl))).SetMouseObject(_mousePosition);
      ((FireSpellControl)_theSeal.GetComponent(typeof(FireSpellControl))).SetDragging(true);
      ((FireSpellControl)_theSeal.GetComponent(typeof(FireSpellControl))).SetCost(GoldCost);
      ((FireSpellControl)_theSeal.GetComponent(typeof(FireSpellControl))).SetConnection(gameObject);
      Debug.Log("Connection Created");
    }
  }
  
  public virtual void DeattachFromSeal()
  {
    // Only forgets the reference; the spawned object is not destroyed.
    if(_theSeal != null) _theSeal = null;
  }
  
  public virtual void DestroySeal()
  {
    if(_theSeal != null) Destroy(_theSeal);
    _theSeal = null;
  }
  
  public virtual void FollowMouse()
  {
    float xPercentage = Input.mousePosition.x/_screenWidth;
    float yPercentage = Input.mousePosition.y/_screenHeight;
    
    // Pixels become world units centred on zero: on a 960-pixel screen, x 480 gives 0.5 × w − w/2
    // = 0. Z is kept unchanged.
    float newX = xPercentage * _cameraWidth - _cameraWidth/2;
    float newY = yPercentage * _cameraHeight - _cameraHeight/2;
    
    transform.position = new Vector3(newX, transform.position.y, transform.position.z);
    transform.position = new Vector3(transform.position.x, newY, transform.position.z);
  }
  
  public virtual void ReturnToBase()
  {
    transform.position = _defaultPosition;
  }
  
  public virtual void Start () 
  {
    _mousePosition = GameObject.FindWithTag("GameController");
    // Screen and camera sizes are measured once here and reused by FollowMouse.
    SetStaticValues();
  }

  // Update is called once per frame
  public virtual void Update () 
  {
    // The readiness flags update before ManageGraphics derives _canBeUsed, which gates input in
    // the same frame.
    ManageAffordability();
    ManageCooldown();
    ManageGraphics();
    
    if(_canBeUsed)
      ManageClicks();
  }
}
