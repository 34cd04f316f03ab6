/*
 * Runs a one-time scripted tutorial in level 11 that introduces the spear. Start clones the
 * inspector prefabs and hides them only when the level and GUIControl flags match; otherwise it
 * removes itself. Update then holds GUIControl.currentState at -1 and steps ManageAnimations, a
 * seven-state machine kept in _animationState and timed by the shared _animationTimer. The states
 * slide in a banner, wait for clicks, walk three pumpkin monsters toward the centre and throw
 * three spears at them until ManageAttack counts four hits. After a two-second pause every created
 * object is destroyed, the spear orb is flagged as found and the loading screen is loaded.
 */
using UnityEngine;

/// <summary>
/// All tutorial state lives in fields so the per-frame helpers can be called once per Update and
/// resume where the previous frame stopped; none of them waits or loops over time by itself.
/// </summary>
public class Tutorial_5 : MonoBehaviour {

  /*********************************
   * Attributes to be set manually *
   *********************************/
  public GameObject TheOrbSelector;
  /// <summary>
  /// ArrowPointerIcon, SpearIconObject, HorizontalBanner and VerticalBanner start as prefab
  /// references, but CreateTheObjects overwrites each with its own clone, so every later method
  /// moves and destroys the clone.
  /// </summary>
  public GameObject ArrowPointerIcon;
  public AudioClip SpearImpale;
  public GameObject SpearIconObject;
  public GameObject SpearObject;
  public Material PumpkinMonsterFirstMaterial;
  public Material PumpkinMonsterSecondMaterial;
  public GameObject PumpkinMonsterObject;
  public GameObject PumpkinBloodFloor;
  public GameObject PumpkinDamageNumbers;
  public AudioClip PumpkinDeathNoise;
  public GameObject RedBar;
  public GameObject GreenBar;
  public GameObject HorizontalBanner;
  public GameObject VerticalBanner;
  /// <summary>
  /// TextObject is used as it stands in the scene, not cloned: it is hidden, later rewritten with
  /// SecondText in state 2, and destroyed by DestroyEverything.
  /// </summary>
  public GameObject TextObject;
  public Color BannerColor;
  // The texts showed in the tutorial
  public string SecondText;
  public string ThirdText;

   /****************
   * Attributes *
   *****************/
  // Animation states
  private int _animationState = 0;
  private bool _justStarted = true;
  /// <summary>
  /// ManageAnimations adds Time.deltaTime to this every frame, and both the state changes and
  /// KilledMonsters reset it, so the 2.5 s, 0.7 s and 2 s waits each count from their own reset.
  /// </summary>
  private float _animationTimer = 0.0f;

  /// <summary>
  /// Destinations are single coordinates, x for the horizontal banner and y for the vertical one;
  /// the distances serve as speed bases and are filled in SetObjectsPositions.
  /// </summary>
  private float _horizontalBannerDestination;
  private float _horizontalBannerDistance;
  private float _verticalBannerDestination;
  private float _verticalBannerDistance;

  private GameObject _spear1, _spear2, _spear3;
  private Vector3 _destination1, _destination2, _destination3;

  private GameObject _monster1, _monster2, _monster3;
  private GameObject _blood1, _blood2, _blood3;
  private GameObject _number1, _number2, _number3;

  private GameObject _red1, _red2, _red3;
  private GameObject _green1, _green2, _green3;
  /// <summary>
  /// _isWaiting marks the pause between spear throws, _attackCounter ends the fight at 4, and
  /// _isRed with _redTimer drives the 0.5 s red flash.
  /// </summary>
  private bool _isWaiting = false;
  private int _attackCounter = 0;
  private bool _isRed = false;
  private float _redTimer = 0.0f;

  // Screen(game) dimensions
  private int _screenWidth, _screenHeight;
  private float _sceneWidth, _sceneHeight;
  /// <summary>
  /// Set by SetStartValues only for screen widths of exactly 1024 or 2048.
  /// </summary>
  private bool _isSmaller = false;


/******************* METHODS ******************/
  // Slides the banner in to position and returns TRUE when
  // it reaches its destination
  public virtual bool AnimateBannerIn() {

    bool retValue = false;
    int success = 0;

    // Move the horizontal banner in
    float movement = Time.deltaTime * 2 * _horizontalBannerDistance;
    float newPos = HorizontalBanner.transform.position.x + movement;
    if (!HorizontalBanner.activeInHierarchy)
      HorizontalBanner.SetActive(true);
      
    if (!VerticalBanner.activeInHierarchy)
      VerticalBanner.SetActive(true);
      
    // Move the horizontal banner in
    if (HorizontalBanner.transform.position.x < _horizontalBannerDestination)
      HorizontalBanner.transform.position = new Vector3(newPos, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
    else {
      HorizontalBanner.transform.position = new Vector3(_horizontalBannerDestination, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
      success++;
    }
    
    // Move the vertical banner down
    movement = Time.deltaTime * 2 * _verticalBannerDistance;
    newPos = VerticalBanner.transform.position.y - movement;
    if (VerticalBanner.transform.position.y > _verticalBannerDestination)
      VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, newPos, VerticalBanner.transform.position.z);
    else {
      VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, _verticalBannerDestination, VerticalBanner.transform.position.z);
      success++;
    }

    
    // success reaches 2 only when both banners are snapped in the same call; once both have
    // arrived, every later call snaps both again, so the result stays true.
    if (success == 2) {
      retValue = true;
      TextObject.SetActive(true);
    }

    return retValue;
  }

  // Slides the banner out and destroys it when it reaches
  public virtual bool AnimateBannerOut() {

    bool retValue = false;
    int success = 0;

    // Move the horizontal banner out
    float movement = Time.deltaTime * 2 * 100;
    // A fixed 200 units per second replaces the entry distances; from x 2.5 to 100 takes about
    // 0.49 s and from y -7 to -100 about 0.47 s, with the same one-frame overshoot and snap as
    // AnimateBannerIn.
    float newPos = HorizontalBanner.transform.position.x + movement;

    if (HorizontalBanner.transform.position.x < 100)
      HorizontalBanner.transform.position = new Vector3(newPos, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
    else {
      HorizontalBanner.transform.position = new Vector3(100, HorizontalBanner.transform.position.y, HorizontalBanner.transform.position.z);
      success++;
    }
    
    // Move the vertical banner down
    movement = Time.deltaTime * 2 * 100;
    newPos = VerticalBanner.transform.position.y - movement;
    if (VerticalBanner.transform.position.y > -100)
      VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, newPos, VerticalBanner.transform.position.z);
    else {
      VerticalBanner.transform.position = new Vector3(VerticalBanner.transform.position.x, -100, VerticalBanner.transform.position.z);
      success++;
    }

    
    // Once this returns true, ManageAnimations moves to state 3 in the same frame, so this method
    // is not called again.
    if (success == 2) {
      Destroy (VerticalBanner);
      Destroy (HorizontalBanner);
      retValue = true;
    }
    
    return retValue;
  }

  // Pointing towards the spear to show that it is an interactable object
  public virtual void PointIcon() {
    // Called every frame during state 3; the check keeps the icon from being activated again each
    // frame.
    if (!ArrowPointerIcon.activeInHierarchy)
      ArrowPointerIcon.SetActive(true);
  }

  // Keep moving centrally until they are in the center
  public virtual void MoveMonstersToCenter() {
    // Each monster moves at most 0.7 units per second toward (0, 0, -5.5), and MoveTowards stops
    // exactly on the target. Over the 2.5 s of state 4 that is 1.75 units, taking monster2 from x
    // 14 to about 12.25, and the walk continues during state 5 because KilledMonsters calls this
    // too.
    float distToGo = Time.deltaTime * 0.7f;
    Vector3 newPos = Vector3.MoveTowards (_monster1.transform.position, new Vector3(0, 0, -5.5f), distToGo);
    _monster1.transform.position = newPos;
    newPos = Vector3.MoveTowards (_monster2.transform.position, new Vector3(0, 0, -5.5f), distToGo);
    _monster2.transform.position = newPos;
    newPos = Vector3.MoveTowards (_monster3.transform.position, new Vector3(0, 0, -5.5f), distToGo);
    _monster3.transform.position = newPos;
  }

  // Animates the spears toward the monsters
  public virtual bool KilledMonsters() {

    // Called every frame in state 5 and returns true only on the frame ManageAttack reports the
    // fourth hit. Walking and flashing come before any early return, so the monsters keep moving
    // during the pauses.
    bool retValue = false;
    MoveMonstersToCenter ();
    ManageMonsterColor ();

    // Before attacking
    if (_isWaiting) {
      if (_spear1.activeInHierarchy)
        _spear1.SetActive(false);
      if (_spear2.activeInHierarchy)
        _spear2.SetActive(false);
      if (_spear3.activeInHierarchy)
        _spear3.SetActive(false);

      if (_animationTimer > 0.7f) {
        _isWaiting = false;
        _spear1.transform.position = new Vector3(3.1f, 3.1f, -5.5f);
        _spear2.transform.position = new Vector3(4.5f, 0, -5.5f);
        _spear3.transform.position = new Vector3(3.1f, -3.1f, -5.5f);
      } else
        return retValue;
    }
    if (!_spear1.activeInHierarchy)
      _spear1.SetActive(true);
    if (!_spear2.activeInHierarchy)
      _spear2.SetActive(true);
    if (!_spear3.activeInHierarchy)
      _spear3.SetActive(true);
    
    // Move the three spears toward the monsters
    float step = Time.deltaTime * 40;
    Vector3 newPos = Vector3.MoveTowards(_spear1.transform.position, _destination1, step);
    _spear1.transform.position = newPos;
    
    // If the first spear reached its destination, dirty trick
    if (newPos == _destination1) {
      _spear1.SetActive(false);
      _spear2.SetActive(false);
      _spear3.SetActive(false);
      _isWaiting = true;
      _animationTimer = 0;
      // Only here can KilledMonsters return true, since ManageAttack is called once per arrival.
      retValue = ManageAttack();
    } else {
      // Move the rest
      newPos = Vector3.MoveTowards(_spear2.transform.position, _destination2, step);
      _spear2.transform.position = newPos;
      newPos = Vector3.MoveTowards(_spear3.transform.position, _destination3, step);
      _spear3.transform.position = newPos;
    }

    return retValue;
  }

  // Shows damage numbers based on attacks, && a health bar
  // until the monsters are dead (if all 3 monster is dead, than return TRUE)
  public virtual bool ManageAttack() {
    // Runs once per spear hit. Hit 1 shows the red and green bars with a green width of 0.06142,
    // hits 2 and 3 shrink it by 0.02158 each (to 0.03984, then 0.01826), and hit 4 hides the green
    // bars and returns true; any count above 4 takes the same path as 4.
    bool retValue = false;
    _attackCounter++;

    // Show the damage numbers above the monsters
    _number1.transform.position = _monster1.transform.position;
    _number1.transform.position = new Vector3(_number1.transform.position.x, _number1.transform.position.y, _number1.transform.position.z - 1);
    if (_number1.activeInHierarchy)
      _number1.SetActive(false);
    _number1.SetActive(true);
    _number2.transform.position = _monster2.transform.position;
    _number2.transform.position = new Vector3(_number2.transform.position.x, _number2.transform.position.y, _number2.transform.position.z - 1);
    if (_number2.activeInHierarchy)
      _number2.SetActive(false);
    _number2.SetActive(true);
    _number3.transform.position = _monster3.transform.position;
    _number3.transform.position = new Vector3(_number3.transform.position.x, _number3.transform.position.y, _number3.transform.position.z - 1);
    if (_number3.activeInHierarchy)
      _number3.SetActive(false);
    _number3.SetActive(true);

    // Sound
    _isWaiting = true;
    // Three identical clips, one per monster, all play at this component's position.
    AudioSource.PlayClipAtPoint(SpearImpale, this.transform.position);
    AudioSource.PlayClipAtPoint(SpearImpale, this.transform.position);
    AudioSource.PlayClipAtPoint(SpearImpale, this.transform.position);

    if (_attackCounter >= 4) {
      retValue = true;
      if (_green1.activeInHierarchy)
        _green1.SetActive(false);
      if (_green2.activeInHierarchy)
        _green2.SetActive(false);
      if (_green3.activeInHierarchy)
        _green3.SetActive(false);
    } else {

      // _isRed is set only on hits 1 to 3, so there is no red flash on the fourth hit.
      _isRed = true;

      if (_attackCounter == 1) {
        if (!_red1.activeInHierarchy)
          _red1.SetActive(true);
        if (!_green1.activeInHierarchy)
          _green1.SetActive(true);
        if (!_red2.activeInHierarchy)
          _red2.SetActive(true);
        if (!_green2.activeInHierarchy)
          _green2.SetActive(true);
        if (!_red3.activeInHierarchy)
          _red3.SetActive(true);
        if (!_green3.activeInHierarchy)
          _green3.SetActive(true);

        // The red and green bars are activated only on the first hit because HideObjects hid them
        // at start.
        _green1.transform.localScale = new Vector3(0.06142f, _green1.transform.localScale.y, _green1.transform.localScale.z);
        _green2.transform.localScale = new Vector3(0.06142f, _green2.transform.localScale.y, _green2.transform.localScale.z);
        _green3.transform.localScale = new Vector3(0.06142f, _green3.transform.localScale.y, _green3.transform.localScale.z);

      } else if (_attackCounter == 2) {
        _green1.transform.localScale = new Vector3(0.03984f, _green1.transform.localScale.y, _green1.transform.localScale.z);
        _green2.transform.localScale = new Vector3(0.03984f, _green2.transform.localScale.y, _green2.transform.localScale.z);
        _green3.transform.localScale = new Vector3(0.03984f, _green3.transform.localScale.y, _green3.transform.localScale.z);

      } else if (_attackCounter == 3) {
        _green1.transform.localScale = new Vector3(0.01826f, _green1.transform.localScale.y, _green1.transform.localScale.z);
        _green2.transform.localScale = new Vector3(0.01826f, _green2.transform.localScale.y, _green2.transform.localScale.z);
        _green3.transform.localScale = new Vector3(0.01826f, _green3.transform.localScale.y, _green3.transform.localScale.z);
      }
    }
    return retValue;
  }

  // Manages color animation (red when hit, then back to grey) on monsters
  public virtual void ManageMonsterColor() {
    // Runs every frame from KilledMonsters. The _Emission colour is set to red on every frame of
    // the flash and to grey once _redTimer passes 0.5 s; since the next throw waits at least 0.7 s
    // after a hit, each flash ends before the next hit lands.
    if (_isRed) {
      _redTimer += Time.deltaTime;
      _monster1.renderer.material.SetColor ("_Emission", Color.red);
      _monster2.renderer.material.SetColor ("_Emission", Color.red);
      _monster3.renderer.material.SetColor ("_Emission", Color.red);
      if (_redTimer > 0.5f) {
        _redTimer = 0;
        _isRed = false;
        _monster1.renderer.material.SetColor ("_Emission", Color.grey);
        _monster2.renderer.material.SetColor ("_Emission", Color.grey);
        _monster3.renderer.material.SetColor ("_Emission", Color.grey);
      }
    }
  }

  // Because all the monsters are dead now, the sound, appropriate material is needed
  public virtual void SetDeadMonsters() {
    // Called once, on the frame KilledMonsters returns true. Each monster's animationControl gets
    // animationLoop 3 and monster2 also switches to PumpkinMonsterSecondMaterial; the blood decals
    // appear where SetObjectsPositions put them, at the monsters' starting points, because they
    // are neither parented to the monsters nor moved afterwards.
    _monster1.GetComponent<animationControl>().animationLoop = 3;
    _monster2.renderer.material = PumpkinMonsterSecondMaterial;
    _monster2.GetComponent<animationControl>().animationLoop = 3;
    _monster3.GetComponent<animationControl>().animationLoop = 3;
    if (!_blood1.activeInHierarchy)
      _blood1.SetActive(true);
    if (!_blood2.activeInHierarchy)
      _blood2.SetActive(true);
    if (!_blood3.activeInHierarchy)
      _blood3.SetActive(true);
    AudioSource.PlayClipAtPoint(PumpkinDeathNoise, this.transform.position);
    AudioSource.PlayClipAtPoint(PumpkinDeathNoise, this.transform.position);
    AudioSource.PlayClipAtPoint(PumpkinDeathNoise, this.transform.position);
  }

  // Get screen width & screen height
  // Calculate scene width & scene height
  // Set if we are in a smaller resoulution
  // Set the three spear destinations
  public virtual void SetStartValues() {
    // Get the screen width & height
    _screenWidth = Screen.width;
    _screenHeight = Screen.height;
    // Get the game(scene) width & height
    Vector3 worldStart = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight));
    // Mapping the two screen corners through the main camera gives the visible world size; if the
    // top-right corner maps to (16, 9) and the bottom-left to (-16, -9), the width is 32 and the
    // height 18. This needs a camera tagged MainCamera.
    Vector3 worldEnd = Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
    _sceneWidth = worldStart.x - worldEnd.x;
    _sceneHeight = worldStart.y - worldEnd.y;
    // If it is a smaller resolution
    if ((_screenWidth == 1024) || (_screenWidth == 2048))
      _isSmaller = true;
    else
      _isSmaller = false;
    
    // Set spear destinations
    _destination1 = LevelQuadrants.getFromQuadrant("NE", 1);
    _destination2 = LevelQuadrants.getFromQuadrant("E", 1);
    _destination3 = LevelQuadrants.getFromQuadrant("SE", 1);
  }

  // Create the objects in the game: icon, text, spears, monsters, blood, number, lifebars, banners
  public virtual void CreateTheObjects() {
    // Set the objects
    ArrowPointerIcon = (GameObject)Instantiate(ArrowPointerIcon, this.transform.position, ArrowPointerIcon.transform.rotation);
    SpearIconObject = (GameObject)Instantiate(SpearIconObject, this.transform.position, SpearIconObject.transform.rotation);

    // All clones spawn at this component's position and are put in place by SetObjectsPositions,
    // which therefore must run after this method.
    _spear1 = (GameObject)Instantiate(SpearObject, this.transform.position, SpearObject.transform.rotation);
    _spear2 = (GameObject)Instantiate(SpearObject, this.transform.position, SpearObject.transform.rotation);
    _spear3 = (GameObject)Instantiate(SpearObject, this.transform.position, SpearObject.transform.rotation);

    // Each monster gets its own walk and die frame ranges on animationControl; monster3 keeps the
    // prefab's material.
    _monster1 = (GameObject)Instantiate(PumpkinMonsterObject, this.transform.position, PumpkinMonsterObject.transform.rotation);
    _monster1.renderer.material = PumpkinMonsterFirstMaterial;
    _monster1.GetComponent<animationControl>().walkAnimationStart = 24;
    _monster1.GetComponent<animationControl>().walkAnimationEnd = 32;
    _monster1.GetComponent<animationControl>().dieAnimationStart = 40;
    _monster1.GetComponent<animationControl>().dieAnimationEnd = 48;
    _monster2 = (GameObject)Instantiate(PumpkinMonsterObject, this.transform.position, PumpkinMonsterObject.transform.rotation);
    _monster2.renderer.material = PumpkinMonsterFirstMaterial;
    _monster2.GetComponent<animationControl>().walkAnimationStart = 48;
    _monster2.GetComponent<animationControl>().walkAnimationEnd = 56;
    _monster2.GetComponent<animationControl>().dieAnimationStart = 0;
    _monster2.GetComponent<animationControl>().dieAnimationEnd = 8;
    _monster3 = (GameObject)Instantiate(PumpkinMonsterObject, this.transform.position, PumpkinMonsterObject.transform.rotation);
    _monster3.GetComponent<animationControl>().walkAnimationStart = 8;
    _monster3.GetComponent<animationControl>().walkAnimationEnd = 16;
    _monster3.GetComponent<animationControl>().dieAnimationStart = 24;
    _monster3.GetComponent<animationControl>().dieAnimationEnd = 32;

    // Set red bars
    _red1 = (GameObject)Instantiate(RedBar, this.transform.position, RedBar.transform.rotation);
    _red2 = (GameObject)Instantiate(RedBar, this.transform.position, RedBar.transform.rotation);
    _red3 = (GameObject)Instantiate(RedBar, this.transform.position, RedBar.transform.rotation);
    // Set green bars
    _green1 = (GameObject)Instantiate(GreenBar, this.transform.position, GreenBar.transform.rotation);
    _green2 = (GameObject)Instantiate(GreenBar, this.transform.position, GreenBar.transform.rotation);
    _green3 = (GameObject)Instantiate(GreenBar, this.transform.position, GreenBar.transform.rotation);

    // Set bloods
    _blood1 = (GameObject)Instantiate(PumpkinBloodFloor, this.transform.position, PumpkinBloodFloor.transform.rotation);
    _blood2 = (GameObject)Instantiate(PumpkinBloodFloor, this.transform.position, PumpkinBloodFloor.transform.rotation);
    _blood3 = (GameObject)Instantiate(PumpkinBloodFloor, this.transform.position, PumpkinBloodFloor.transform.rotation);

    // Set damage numbers of one attack
    _number1 = (GameObject)Instantiate(PumpkinDamageNumbers, this.transform.position, PumpkinDamageNumbers.transform.rotation);
    // All three damage numbers show the same text, 20, on every hit.
    TextMesh _tempNumber = (TextMesh)_number1.GetComponent(typeof(TextMesh));
    _tempNumber.text = "20";
    _number2 = (GameObject)Instantiate(PumpkinDamageNumbers, this.transform.position, PumpkinDamageNumbers.transform.rotation);
    _tempNumber = (TextMesh)_number2.GetComponent(typeof(TextMesh));
    _tempNumber.text = "20";
    _number3 = (GameObject)Instantiate(PumpkinDamageNumbers, this.transform.position, PumpkinDamageNumbers.transform.rotation);
    _tempNumber = (TextMesh)_number3.GetComponent(typeof(TextMesh));
    _tempNumber.text = "20";

    // Set the banners
    HorizontalBanner = (GameObject)Instantiate(HorizontalBanner, this.transform.position, HorizontalBanner.transform.rotation);
    // Each banner's BannerColorChanger receives BannerColor and applies it right after the clone
    // is made.
    BannerColorChanger _tempCol = (BannerColorChanger)HorizontalBanner.GetComponent(typeof(BannerColorChanger));
    _tempCol.TheColor = BannerColor;
    _tempCol.ChangeToColor();
    VerticalBanner = (GameObject)Instantiate(VerticalBanner, this.transform.position, VerticalBanner.transform.rotation);
    _tempCol = (BannerColorChanger)VerticalBanner.GetComponent(typeof(BannerColorChanger));
    _tempCol.TheColor = BannerColor;
    _tempCol.ChangeToColor();
  }

  // Set the positions of all the objects
  public virtual void SetObjectsPositions() {
    // The arrow is placed at z -5 and then moved 0.5 further, ending at (5, 0.5, -5.5) next to the
    // spear icon at (4.5, 0, -5.5).
    ArrowPointerIcon.transform.position = new Vector3(5, 0.5f, -5);
    ArrowPointerIcon.transform.position = new Vector3(ArrowPointerIcon.transform.position.x, ArrowPointerIcon.transform.position.y, ArrowPointerIcon.transform.position.z - 0.5f);
    SpearIconObject.transform.position = new Vector3(4.5f, 0, -5.5f);
    _spear1.transform.position = new Vector3(3.1f, 3.1f, -5.5f);
    _spear2.transform.position = new Vector3(4.5f, 0, -5.5f);
    _spear3.transform.position = new Vector3(3.1f, -3.1f, -5.5f);
    // The spear rotations differ by 45 degrees, as do the directions of their NE, E and SE start
    // points.
    _spear1.transform.eulerAngles = new Vector3(0, 0, 315);
    _spear2.transform.eulerAngles = new Vector3(0, 0, 270);
    _spear3.transform.eulerAngles = new Vector3(0, 0, 225);
    // Monsters start roughly three times further out along the same three directions as the
    // spears.
    _monster1.transform.position = new Vector3(9.8f, 9.8f, -5);
    _monster2.transform.position = new Vector3(14, 0, -5);
    _monster3.transform.position = new Vector3(9.8f, -9.8f, -5);
    
    // Red bars sit 2 above and 1.8 left of each monster and then become its children, so they
    // follow MoveMonstersToCenter and are destroyed with the monster.
    _red1.transform.position = _monster1.transform.position;
    _red1.transform.position = new Vector3(_red1.transform.position.x, _red1.transform.position.y + 2, _red1.transform.position.z);
    _red1.transform.position = new Vector3(_red1.transform.position.x - 1.8f, _red1.transform.position.y, _red1.transform.position.z);
    _red1.transform.parent = _monster1.transform;
    _red2.transform.position = _monster2.transform.position;
    _red2.transform.position = new Vector3(_red2.transform.position.x, _red2.transform.position.y + 2, _red2.transform.position.z);
    _red2.transform.position = new Vector3(_red2.transform.position.x - 1.8f, _red2.transform.position.y, _red2.transform.position.z);
    _red2.transform.parent = _monster2.transform;
    _red3.transform.position = _monster3.transform.position;
    _red3.transform.position = new Vector3(_red3.transform.position.x, _red3.transform.position.y + 2, _red3.transform.position.z);
    _red3.transform.position = new Vector3(_red3.transform.position.x - 1.8f, _red3.transform.position.y, _red3.transform.position.z);
    _red3.transform.parent = _monster3.transform;
    
    // Green bars copy the red bar position one unit lower in z and take the same monster as
    // parent.
    _green1.transform.position = _red1.transform.position;
    _green1.transform.position = new Vector3(_green1.transform.position.x, _green1.transform.position.y, _green1.transform.position.z - 1);
    _green1.transform.parent = _monster1.transform;
    _green2.transform.position = _red2.transform.position;
    _green2.transform.position = new Vector3(_green2.transform.position.x, _green2.transform.position.y, _green2.transform.position.z - 1);
    _green2.transform.parent = _monster2.transform;
    _green3.transform.position = _red3.transform.position;
    _green3.transform.position = new Vector3(_green3.transform.position.x, _green3.transform.position.y, _green3.transform.position.z - 1);
    _green3.transform.parent = _monster3.transform;
    
    _blood1.transform.position = _monster1.transform.position;
    _blood2.transform.position = _monster2.transform.position;
    _blood3.transform.position = _monster3.transform.position;
    _blood1.transform.position = new Vector3(_blood1.transform.position.x, _blood1.transform.position.y, _blood1.transform.position.z + 1);
    _blood2.transform.position = new Vector3(_blood2.transform.position.x, _blood2.transform.position.y, _blood2.transform.position.z + 1);
    _blood3.transform.position = new Vector3(_blood3.transform.position.x, _blood3.transform.position.y, _blood3.transform.position.z + 1);
    
    _number1.transform.position = _monster1.transform.position;
    _number2.transform.position = _monster2.transform.position;
    _number3.transform.position = _monster3.transform.position;
    _number1.transform.position = new Vector3(_number1.transform.position.x, _number1.transform.position.y, _number1.transform.position.z - 1);
    _number2.transform.position = new Vector3(_number2.transform.position.x, _number2.transform.position.y, _number2.transform.position.z - 1);
    _number3.transform.position = new Vector3(_number3.transform.position.x, _number3.transform.position.y, _number3.transform.position.z - 1);

    // The horizontal banner starts at x -30 and the vertical one at y 30. The distances are 32.5
    // and sqrt(37² + 3.5²) ≈ 37.17, the second including a z gap from -13 to -9.5; the 1.5 factor
    // makes them 48.75 and about 55.75.
    HorizontalBanner.transform.position = new Vector3(-30, -11, -9);
    _horizontalBannerDestination = 2.5f;
    _horizontalBannerDistance = Vector3.Distance (HorizontalBanner.transform.position, new Vector3(2.5f, -11, -9));
    _horizontalBannerDistance *= 1.5f;
    VerticalBanner.transform.position = new Vector3(1, 30, -13);
    _verticalBannerDestination = -7;
    _verticalBannerDistance = Vector3.Distance (VerticalBanner.transform.position, new Vector3(1, -7, -9.5f));
    _verticalBannerDistance *= 1.5f;
    TextObject.transform.position = new Vector3(0, -5.5f, -11);
    // The text stays hidden until AnimateBannerIn reports both banners in place.
    TextObject.SetActive(false);
  }
  
  // After creating objects, it is time to hide objects
  public virtual void HideObjects() {
    // Runs after SetObjectsPositions, so everything is already placed while hidden.
    // SpearIconObject is not hidden here, so it is the one created object visible from the start.
    if (ArrowPointerIcon.activeInHierarchy)
      ArrowPointerIcon.SetActive(false);
    
    if (_spear1.activeInHierarchy)
      _spear1.SetActive(false);
    if (_spear2.activeInHierarchy)
      _spear2.SetActive(false);
    if (_spear3.activeInHierarchy)
      _spear3.SetActive(false);
    
    if (_red1.activeInHierarchy)
      _red1.SetActive (false);
    if (_red2.activeInHierarchy)
      _red2.SetActive (false);
    if (_red3.activeInHierarchy)
      _red3.SetActive (false);
    if (_green1.activeInHierarchy)
      _green1.SetActive (false);
    if (_green2.activeInHierarchy)
      _green2.SetActive (false);
    if (_green3.activeInHierarchy)
      _green3.SetActive (false);
    if (_number1.activeInHierarchy)
      _number1.SetActive (false);
    if (_number2.activeInHierarchy)
      _number2.SetActive (false);
    if (_number3.activeInHierarchy)
      _number3.SetActive (false);
    if (_blood1.activeInHierarchy)
      _blood1.SetActive (false);
    if (_blood2.activeInHierarchy)
      _blood2.SetActive (false);
    if (_blood3.activeInHierarchy)
      _blood3.SetActive (false);
    
    if (_monster1.activeInHierarchy)
      _monster1.SetActive (false);
    if (_monster2.activeInHierarchy)
      _monster2.SetActive (false);
    if (_monster3.activeInHierarchy)
      _monster3.SetActive (false);

    if (HorizontalBanner.activeInHierarchy)
      HorizontalBanner.SetActive (false);
    if (VerticalBanner.activeInHierarchy)
      VerticalBanner.SetActive (false);
  }

  // Manage the continuos animations:
  // banners fade into scene,
  // spear is pointed towards,
  // monsters die when spears hit them
  public virtual void ManageAnimations() {
    // States: 0 banner in, 1 wait for click, 2 banner out and second text, 3 pointer and wait for
    // click, 4 monsters walk for 2.5 s, 5 spear attacks, 6 wait 2 s and leave.
    _animationTimer += Time.deltaTime;

    if (_animationState == 0) {
      
      if (AnimateBannerIn())
        _animationState = 1;

    } else if (_animationState == 1) {

      // GetMouseButtonUp is true only in the frame the left button is released, so one click
      // advances one state.
      if (Input.GetMouseButtonUp(0)) {
        TextObject.SetActive(false);
        _animationState = 2;
      }

    } else if (_animationState == 2) {
    
      if (AnimateBannerOut()) {
        Destroy (HorizontalBanner);
        Destroy (VerticalBanner);
        _animationState = 3;
        if (!TextObject.activeInHierarchy)
          TextObject.SetActive(true);
        // The text is reused for SecondText, moved to the left side and given font size 80.
        TextMesh _tempText = (TextMesh)TextObject.GetComponent (typeof(TextMesh));
        _tempText.text = SecondText;
        TextObject.transform.position = new Vector3(-8.5f, 1, -7);
        _tempText.fontSize = 80;
      }

    } else if (_animationState == 3) {

      PointIcon();
      if (Input.GetMouseButtonUp(0)) {
        TextObject.SetActive(false);
        if (ArrowPointerIcon.activeInHierarchy)
          ArrowPointerIcon.SetActive(false);
        // The timer reset makes the 2.5 s walk in state 4 count from this click.
        _animationState = 4;
        _animationTimer = 0;
        if (!_monster1.activeInHierarchy)
          _monster1.SetActive(true);
        if (!_monster2.activeInHierarchy)
          _monster2.SetActive(true);
        if (!_monster3.activeInHierarchy)
          _monster3.SetActive(true);
      }

    } else if (_animationState == 4) {

      MoveMonstersToCenter();
      if (_animationTimer > 2.5f) {
        _animationTimer = 0;
        _animationState = 5;
      }

    } else if (_animationState == 5) {
    
      // The timer reset here starts the 2 s wait of state 6 from the last hit.
      if (KilledMonsters()) {
        SetDeadMonsters();
        _animationState = 6;
        _animationTimer = 0;
      }

    } else if (_animationState == 6) {
      if (_animationTimer > 2) {
        DestroyEverything();
        // With SpearOrbFound set, a later Start in level 11 skips the tutorial and removes this
        // component.
        GUIControl.SpearOrbFound = true;
        Application.LoadLevel("LoadingScreen");
      }
    }
  }

  // Destroy all objects created in tutorial
  public virtual void DestroyEverything () {
    // The health bars are not listed because they are children of the monsters and go with them.
    // Unity's overloaded null test is true for destroyed objects, so the banners already destroyed
    // in state 2 are skipped.
    if (ArrowPointerIcon != null)
      Destroy (ArrowPointerIcon);
    if (SpearIconObject)
      Destroy (SpearIconObject);
    if (_spear1 != null)
      Destroy (_spear1);
    if (_spear2 != null)
      Destroy (_spear2);
    if (_spear3 != null)
      Destroy (_spear3);
    if (_number1 != null)
      Destroy (_number1);
    if (_number2 != null)
      Destroy (_number2);
    if (_number3 != null)
      Destroy (_number3);
    if (_blood1 != null)
      Destroy (_blood1);
    if (_blood2 != null)
      Destroy (_blood2);
    if (_blood3 != null)
      Destroy (_blood3);
    if (_monster1 != null)
      Destroy (_monster1);
    if (_monster2 != null)
      Destroy (_monster2);
    if (_monster3 != null)
      Destroy (_monster3);
    if (HorizontalBanner != null)
      Destroy (HorizontalBanner);
    if (VerticalBanner != null)
      Destroy (VerticalBanner);
    if (TextObject != null)
      Destroy (TextObject);
  }

  // If we are in level 11 and the spear orb was not found yet:
  // create the objects, set all positions, hide them
  // (they are getting shown when the animations are needed
  // in Update());
  // else
  // destroy this component
  public virtual void Start () {
    // The tutorial runs only when both highestLevelLoaded and levelToLoad are 11 and the orb is
    // not found yet. Order matters: SetStartValues fills the spear destinations, and
    // CreateTheObjects makes the clones that SetObjectsPositions and HideObjects then touch.
    if ((GUIControl.highestLevelLoaded == 11) && (GUIControl.levelToLoad == 11) && (!GUIControl.SpearOrbFound)) {
      SetStartValues();
      GUIControl.currentState = -1;
      CreateTheObjects();
      SetObjectsPositions();
      HideObjects();
    } else {
      // Destroy(this) removes only this component, not its GameObject, so Update never runs for
      // it.
      if (GUIControl.levelToLoad == 11)
        GUIControl.currentState = 1;
      if (TextObject.activeInHierarchy)
        TextObject.SetActive(false);
      Destroy(this);
    }
  }

  // Keep the game state at -1 while the tutorial runs
  // and manage the animations
  public virtual void Update () {
    // currentState is set back to -1 on every Update, so a change made elsewhere during the
    // tutorial lasts at most until this component's next frame.
    if (GUIControl.currentState != -1)
      GUIControl.currentState = -1;
    ManageAnimations();
  }
  
}
