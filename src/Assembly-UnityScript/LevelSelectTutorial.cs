/// <summary>
/// Plays a one-time animated sequence only when GUIControl.highestLevelLoaded is 11 and
/// GUIControl.DoLevelSelectAnimation is set; otherwise Start destroys this object at once. Start
/// hides the kingdom and button containers, clones the dark sprite and both kingdom prefabs, and
/// places the first kingdom centred and the second off to the right. ManageAnimations then walks
/// _animationState from 0 to 5: a pause, the sprite flying out in two legs, the kingdoms swapping
/// places and sizes while the sprite drifts, the sprite diving onto the new centre kingdom, and a
/// final pause before loading "LoadingScreen".
/// </summary>
[System.Serializable]
public class LevelSelectTutorial : UnityEngine.MonoBehaviour
{
  public UnityEngine.GameObject KingdomsContainer;
  public UnityEngine.GameObject ButtonsContainer;
  public UnityEngine.GameObject DarkSpriteEffects;
  public UnityEngine.GameObject KingdomObject1;
  public UnityEngine.GameObject KingdomObject2;
  
  private float _animationTimer;
  /// <summary>
  /// _animationTimer is reset at every transition except 3 to 4, since state 4 does not read it.
  /// </summary>
  private int _animationState;
  /// <summary>
  /// Screen size in pixels and the matching world-space width and height, set in SetStaticValues.
  /// </summary>
  private int _screenWidth;
  private int _screenHeight;
  private float _sceneWidth;
  private float _sceneHeight;

  /// <summary>
  /// Constant 8 units per second toward (4, 2, -4); MoveTowards returns the target itself once
  /// within one step, so the equality test turns true on arrival.
  /// </summary>
  public virtual bool MoveDarkSpriteFromCastle1()
  {
    bool reachedDestination = false;
    float tempDistance = UnityEngine.Time.deltaTime * 8;
    UnityEngine.Vector3 destinationVector = new UnityEngine.Vector3(4, 2, -4);
    UnityEngine.Vector3 tempAnimationVector = UnityEngine.Vector3.MoveTowards(DarkSpriteEffects.transform.position, destinationVector, tempDistance);
    DarkSpriteEffects.transform.position = tempAnimationVector;

    if (tempAnimationVector == destinationVector)
    {
      reachedDestination = true;
    }

    return reachedDestination;
  }

  /// <summary>
  /// Speed is the remaining distance per second, so the sprite slows as it nears (-7, 5, -4); the
  /// 0.5 floor keeps it moving at 0.5 units per second over the last half unit so it actually
  /// arrives.
  /// </summary>
  public virtual bool MoveDarkSpriteFromCastle2()
  {
    bool reachedDestination = false;
    UnityEngine.Vector3 destinationVector = new UnityEngine.Vector3(-7, 5, -4);
    float tempDistance = UnityEngine.Vector3.Distance(DarkSpriteEffects.transform.position, destinationVector);

    if (tempDistance < 0.5F)
    {
      tempDistance = 0.5F;
    }

    float animationDistance = UnityEngine.Time.deltaTime * tempDistance;
    UnityEngine.Vector3 tempAnimationVector = UnityEngine.Vector3.MoveTowards(DarkSpriteEffects.transform.position, destinationVector, animationDistance);
    DarkSpriteEffects.transform.position = tempAnimationVector;

    if (tempAnimationVector == destinationVector)
    {
      reachedDestination = true;
    }

    return reachedDestination;
  }

  /// <summary>
  /// Same easing toward (6, 7, -4) but with no result; state 3 leaves when the kingdoms finish,
  /// wherever the sprite is then.
  /// </summary>
  public virtual void MoveDarkSpriteToCastle1()
  {
    UnityEngine.Vector3 destinationVector = new UnityEngine.Vector3(6, 7, -4);
    float tempDistance = UnityEngine.Vector3.Distance(DarkSpriteEffects.transform.position, destinationVector);

    if (tempDistance < 0.5F)
    {
      tempDistance = 0.5F;
    }

    float animationDistance = UnityEngine.Time.deltaTime * tempDistance;
    UnityEngine.Vector3 tempAnimationVector = UnityEngine.Vector3.MoveTowards(DarkSpriteEffects.transform.position, destinationVector, animationDistance);
    DarkSpriteEffects.transform.position = tempAnimationVector;
  }

  /// <summary>
  /// Constant 12 units per second toward (0, 0.5, -4), two units below KingdomObject2's final z of
  /// -2, the same offset PositionTheObjects gave the sprite over KingdomObject1.
  /// </summary>
  public virtual bool MoveDarkSpriteToCastle2()
  {
    bool reachedDestination = false;
    float tempDistance = UnityEngine.Time.deltaTime * 12;
    UnityEngine.Vector3 destinationVector = new UnityEngine.Vector3(0, 0.5F, -4);
    UnityEngine.Vector3 tempAnimationVector = UnityEngine.Vector3.MoveTowards(DarkSpriteEffects.transform.position, destinationVector, tempDistance);
    DarkSpriteEffects.transform.position = tempAnimationVector;

    if (tempAnimationVector == destinationVector)
    {
      reachedDestination = true;
    }

    return reachedDestination;
  }

  /// <summary>
  /// KingdomObject1 goes from the centre to (-19, 4, -1) while shrinking to 0.4, and KingdomObject2
  /// goes from (19, 4, -1) to the centre while growing to 1. Step sizes come from KingdomObject1
  /// alone and are reused for KingdomObject2; both paths are about 19.35 units and both scale
  /// changes are 0.6 per axis, so the two move in step.
  /// </summary>
  public virtual bool MoveKingdomsToNewPlace()
  {
    float animationDistance = default(float);
    bool doneObject1 = false;
    float tempDistance = default(float);
    float tempSize = default(float);
    UnityEngine.Vector3 destinationPosition = new UnityEngine.Vector3(-19, 4, -1);
    UnityEngine.Vector3 destinationSize = new UnityEngine.Vector3(0.4F, 0.4F, 0.4F);
    animationDistance = UnityEngine.Vector3.Distance(KingdomObject1.transform.position, destinationPosition);

    if (animationDistance < 0.2F)
    {
      animationDistance = 0.2F;
    }

    // Position speed is 1.2 times the remaining distance per second; below 0.2 units it holds at
    // 0.24 units per second so it reaches the target.
    tempDistance = (UnityEngine.Time.deltaTime * animationDistance) * 1.2F;
    animationDistance = UnityEngine.Vector3.Distance(KingdomObject1.transform.localScale, destinationSize);

    if (animationDistance < 0.1F)
    {
      animationDistance = 0.1F;
    }

    // Scale speed is the remaining scale distance per second with a 0.1 floor; starting about 1.04
    // away, it finishes before the position does.
    tempSize = UnityEngine.Time.deltaTime * animationDistance;
    UnityEngine.Vector3 tempAnimationVector = UnityEngine.Vector3.MoveTowards(KingdomObject1.transform.position, destinationPosition, tempDistance);
    UnityEngine.Vector3 differentAnimationVector = UnityEngine.Vector3.MoveTowards(KingdomObject1.transform.localScale, destinationSize, tempSize);
    KingdomObject1.transform.position = tempAnimationVector;
    KingdomObject1.transform.localScale = differentAnimationVector;

    if (tempAnimationVector == destinationPosition && differentAnimationVector == destinationSize)
    {
      doneObject1 = true;
    }

    destinationPosition = new UnityEngine.Vector3(0, 0.5F, -2);
    destinationSize = new UnityEngine.Vector3(1, 1, 1);
    tempAnimationVector = UnityEngine.Vector3.MoveTowards(KingdomObject2.transform.position, destinationPosition, tempDistance);
    differentAnimationVector = UnityEngine.Vector3.MoveTowards(KingdomObject2.transform.localScale, destinationSize, tempSize);
    KingdomObject2.transform.position = tempAnimationVector;
    KingdomObject2.transform.localScale = differentAnimationVector;

    // True only when both kingdoms have reached their position and their scale.
    if (doneObject1)
    {
      if (tempAnimationVector != destinationPosition || differentAnimationVector != destinationSize)
      {
        doneObject1 = false;
      }
    }

    return doneObject1;
  }

  /// <summary>
  /// Converts screen corners (0, 0) and (width, height) to world points with the main camera and
  /// keeps the difference as the visible world width and height.
  /// </summary>
  public virtual void SetStaticValues()
  {
    _screenWidth = UnityEngine.Screen.width;
    _screenHeight = UnityEngine.Screen.height;
    UnityEngine.Vector3 worldVector = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(_screenWidth, _screenHeight, 0));
    UnityEngine.Vector3 worldVectorOrigin = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 0));
    _sceneWidth = worldVector.x - worldVectorOrigin.x;
    _sceneHeight = worldVector.y - worldVectorOrigin.y;
  }

  /// <summary>
  /// Clones each prefab at its own position; the first kingdom starts at full size and the second
  /// at 0.4, the sizes MoveKingdomsToNewPlace swaps.
  /// </summary>
  public virtual void CreateObjects()
  {
    DarkSpriteEffects = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(DarkSpriteEffects, DarkSpriteEffects.transform.position, DarkSpriteEffects.transform.rotation);
    KingdomObject1 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(KingdomObject1, KingdomObject1.transform.position, KingdomObject1.transform.rotation);
    KingdomObject1.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
    KingdomObject2 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(KingdomObject2, KingdomObject2.transform.position, KingdomObject2.transform.rotation);
    KingdomObject2.transform.localScale = new UnityEngine.Vector3(0.4F, 0.4F, 0.4F);
  }

  /// <summary>
  /// The sprite starts on KingdomObject1 but two units lower in z, at -4, the z every one of its
  /// movement targets uses.
  /// </summary>
  public virtual void PositionTheObjects()
  {
    KingdomObject1.transform.position = new UnityEngine.Vector3(0, 0.5F, -2);
    KingdomObject2.transform.position = new UnityEngine.Vector3(19, 4, -1);
    DarkSpriteEffects.transform.position = KingdomObject1.transform.position;
    float newSpriteZ = DarkSpriteEffects.transform.position.z - 2;
    UnityEngine.Vector3 tempBannerVector = DarkSpriteEffects.transform.position;
    tempBannerVector.z = newSpriteZ;
    DarkSpriteEffects.transform.position = tempBannerVector;
  }

  /// <summary>
  /// _animationTimer keeps counting while a move is under way, so in states 1 and 2 the two-second
  /// check includes travel time and adds a wait only if the move was quicker.
  /// </summary>
  public virtual void ManageAnimations()
  {
    _animationTimer += UnityEngine.Time.deltaTime;

    if (_animationState == 0)
    {
      if (_animationTimer > 1.5F)
      {
        _animationState = 1;
        _animationTimer = 0;
      }
    }
    else if (_animationState == 1)
    {
      if (MoveDarkSpriteFromCastle1())
      {
        if (_animationTimer > 2)
        {
          _animationState = 2;
          _animationTimer = 0;
        }
      }
    }
    else if (_animationState == 2)
    {
      if (MoveDarkSpriteFromCastle2())
      {
        if (_animationTimer > 2)
        {
          _animationState = 3;
          _animationTimer = 0;
        }
      }
    }
    else if (_animationState == 3)
    {
      // Sprite drift and kingdom swap run together; only the kingdoms decide when the state ends.
      MoveDarkSpriteToCastle1();

      if (MoveKingdomsToNewPlace())
      {
        _animationState = 4;
      }
    }
    else if (_animationState == 4)
    {
      if (MoveDarkSpriteToCastle2())
      {
        _animationState = 5;
        _animationTimer = 0;
      }
    }
    else if (_animationState == 5)
    {
      // Clearing DoLevelSelectAnimation makes Start destroy this object on later visits instead of
      // replaying the sequence.
      if (_animationTimer > 1.5F)
      {
        GUIControl.sceneToLoad = "Kingdom2";
        GUIControl.levelToLoad = 11;
        GUIControl.DoLevelSelectAnimation = false;
        UnityEngine.Application.LoadLevel("LoadingScreen");
      }
    }
  }

  public virtual void Start()
  {
    // In every other case this object removes itself and the containers stay as they are.
    if (GUIControl.highestLevelLoaded == 11 && GUIControl.DoLevelSelectAnimation)
    {
      if (KingdomsContainer.activeInHierarchy)
      {
        KingdomsContainer.SetActive(false);
      }

      if (ButtonsContainer.activeInHierarchy)
      {
        ButtonsContainer.SetActive(false);
      }

      // Objects are cloned before positioning so PositionTheObjects moves the clones.
      SetStaticValues();
      CreateObjects();
      PositionTheObjects();
    }
    else
    {
      UnityEngine.Object.Destroy(this.gameObject);
    }
  }

  public virtual void Update()
  {
    ManageAnimations();
  }
}
