/// <summary>
/// Runs a one-time banner sequence: a horizontal banner slides in from the left and a vertical one
/// drops from above, a text object appears once both stop, a left-mouse release removes the text,
/// and both banners slide away before being destroyed. Start clones the three prefab references at
/// this object's position, tints both banner clones with BannerColor, places everything off screen
/// and hides it. Update steps _animationState from 0 to 3 through ManageAnimations. SetConnection
/// must supply an object with endScreenControl before state 3 runs, since that state calls
/// ChangeBannerEvent(-1) on it and then destroys this game object.
/// </summary>
[System.Serializable]
public class GeneralEndBannerControl : UnityEngine.MonoBehaviour
{
  public UnityEngine.GameObject HorizontalBanner;
  public UnityEngine.GameObject VerticalBanner;
  public UnityEngine.GameObject TextObject;
  public UnityEngine.Color BannerColor;
  
  /// <summary>
  /// Filled by SetObjectPositions with each banner's target coordinate and 1.5 times its
  /// start-to-target distance; AnimateBannerIn moves a banner twice its distance value per second,
  /// so each arrival takes about a third of a second.
  /// </summary>
  private float _horizontalBannerDestination;
  private float _horizontalBannerDistance;
  private float _verticalBannerDestination;
  private float _verticalBannerDistance;
  private float _animationTimer;
  /// <summary>
  /// 0 slide in, 1 wait for click, 2 slide out, 3 clean up and report; starts at 0 by default.
  /// </summary>
  private int _animationState;
  private endScreenControl _selectorConnection;

  /// <summary>
  /// Stores the endScreenControl component of the given object for the ChangeBannerEvent(-1) call
  /// made in state 3.
  /// </summary>
  public virtual void SetConnection(UnityEngine.GameObject theSelector)
  {
    _selectorConnection = (endScreenControl) theSelector.GetComponent(typeof(endScreenControl));
  }

  /// <summary>
  /// Called each frame in state 0; returns true on the frame both banners sit exactly on their
  /// targets, and shows the text object on that frame.
  /// </summary>
  public virtual bool AnimateBannerIn()
  {
    bool doneAnimating = false;
    int doneBannerPoints = 0;
    // Step for this frame is deltaTime times twice the stored distance; for the horizontal banner
    // that is 2 × 48.75 = 97.5 units per second.
    float animTemp = ((UnityEngine.Time.deltaTime * 2) * _horizontalBannerDistance);
    float tempDestination = HorizontalBanner.transform.position.x + animTemp;

    // HideObjects deactivated the banners in Start, so the first call here makes them visible
    // again.
    if (!HorizontalBanner.activeInHierarchy)
    {
      HorizontalBanner.SetActive(true);
    }

    if (!VerticalBanner.activeInHierarchy)
    {
      VerticalBanner.SetActive(true);
    }

    // The position is tested before moving, so the last step can overshoot the target; the next
    // call sees the overshoot and snaps x back to the destination, and only that snap frame counts
    // as done.
    if (HorizontalBanner.transform.position.x < _horizontalBannerDestination)
    {
      float newBannerX = tempDestination;
      UnityEngine.Vector3 tempBannerVector = HorizontalBanner.transform.position;
      tempBannerVector.x = newBannerX;
      HorizontalBanner.transform.position = tempBannerVector;
    }
    else
    {
      float finalBannerX = _horizontalBannerDestination;
      UnityEngine.Vector3 tempBannerVector = HorizontalBanner.transform.position;
      tempBannerVector.x = finalBannerX;
      HorizontalBanner.transform.position = tempBannerVector;
      doneBannerPoints++;
    }

    animTemp = ((UnityEngine.Time.deltaTime * 2) * _verticalBannerDistance);
    tempDestination = VerticalBanner.transform.position.y - animTemp;

    // Same check-then-snap pattern as the horizontal banner, but moving down on y toward -7.
    if (VerticalBanner.transform.position.y > _verticalBannerDestination)
    {
      float newBannerY = tempDestination;
      UnityEngine.Vector3 tempBannerVector = VerticalBanner.transform.position;
      tempBannerVector.y = newBannerY;
      VerticalBanner.transform.position = tempBannerVector;
    }
    else
    {
      float finalBannerY = _verticalBannerDestination;
      UnityEngine.Vector3 tempBannerVector = VerticalBanner.transform.position;
      tempBannerVector.y = finalBannerY;
      VerticalBanner.transform.position = tempBannerVector;
      doneBannerPoints++;
    }

    // Both snap branches ran this frame, so the banners are in place and the text appears;
    // ManageAnimations then moves to state 1.
    if (doneBannerPoints == 2)
    {
      doneAnimating = true;
      TextObject.SetActive(true);
    }

    return doneAnimating;
  }

  /// <summary>
  /// Mirror of AnimateBannerIn with fixed exit points: the horizontal banner continues right to x =
  /// 100 and the vertical one continues down to y = -100, each at deltaTime × 2 × 100 = 200 units
  /// per second.
  /// </summary>
  public virtual bool AnimateBannerOut()
  {
    bool doneAnimating = false;
    int doneBannerPoints = 0;
    // From x = 2.5 the horizontal banner needs 97.5 / 200 ≈ 0.49 s; the vertical one, from -7 to
    // -100, about 0.47 s.
    float animTemp = ((UnityEngine.Time.deltaTime * 2) * 100);
    float tempDestination = HorizontalBanner.transform.position.x + animTemp;

    if (HorizontalBanner.transform.position.x < 100)
    {
      float newBannerX = tempDestination;
      UnityEngine.Vector3 tempBannerVector = HorizontalBanner.transform.position;
      tempBannerVector.x = newBannerX;
      HorizontalBanner.transform.position = tempBannerVector;
    }
    else
    {
      int finalBannerX = 100;
      UnityEngine.Vector3 tempBannerVector = HorizontalBanner.transform.position;
      tempBannerVector.x = finalBannerX;
      HorizontalBanner.transform.position = tempBannerVector;
      doneBannerPoints++;
    }

    animTemp = ((UnityEngine.Time.deltaTime * 2) * 100);
    tempDestination = VerticalBanner.transform.position.y - animTemp;

    if (VerticalBanner.transform.position.y > -100)
    {
      float newBannerY = tempDestination;
      UnityEngine.Vector3 tempBannerVector = VerticalBanner.transform.position;
      tempBannerVector.y = newBannerY;
      VerticalBanner.transform.position = tempBannerVector;
    }
    else
    {
      int finalBannerY = -100;
      UnityEngine.Vector3 tempBannerVector = VerticalBanner.transform.position;
      tempBannerVector.y = finalBannerY;
      VerticalBanner.transform.position = tempBannerVector;
      doneBannerPoints++;
    }

    if (doneBannerPoints == 2)
    {
      doneAnimating = true;
    }

    return doneAnimating;
  }

  /// <summary>
  /// Replaces each public prefab reference with its clone, so every later method moves, hides and
  /// destroys the clones rather than the prefabs; both banner clones need a BannerColorChanger,
  /// whose TheColor is set before ChangeToColor so the clone shows BannerColor.
  /// </summary>
  public virtual void CreateTheObjects()
  {
    HorizontalBanner = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(HorizontalBanner, this.transform.position, HorizontalBanner.transform.rotation);
    VerticalBanner = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(VerticalBanner, this.transform.position, VerticalBanner.transform.rotation);
    TextObject = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(TextObject, this.transform.position, TextObject.transform.rotation);
    ((BannerColorChanger) HorizontalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
    ((BannerColorChanger) VerticalBanner.GetComponent(typeof(BannerColorChanger))).TheColor = BannerColor;
    ((BannerColorChanger) HorizontalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
    ((BannerColorChanger) VerticalBanner.GetComponent(typeof(BannerColorChanger))).ChangeToColor();
  }

  /// <summary>
  /// Places both banners off screen, at x = -30 and y = 30, and computes their travel values; must
  /// run after CreateTheObjects so it acts on the clones.
  /// </summary>
  public virtual void SetObjectPositions()
  {
    HorizontalBanner.transform.position = new UnityEngine.Vector3(-30, -11, -9);
    _horizontalBannerDestination = 2.5F;
    // Distance from (-30, -11, -9) to (2.5, -11, -9) is 32.5, scaled to 48.75.
    _horizontalBannerDistance = UnityEngine.Vector3.Distance(HorizontalBanner.transform.position, new UnityEngine.Vector3(2.5F, -11, -9));
    _horizontalBannerDistance = _horizontalBannerDistance * 1.5F;

    VerticalBanner.transform.position = new UnityEngine.Vector3(1, 30, -13);
    _verticalBannerDestination = -7;
    // The reference point here has z = -9.5 while the banner sits at z = -13, so the distance is
    // about 37.17 rather than the 37 units travelled on y, giving roughly 55.75 after scaling.
    _verticalBannerDistance = UnityEngine.Vector3.Distance(VerticalBanner.transform.position, new UnityEngine.Vector3(1, -7, -9.5F));
    _verticalBannerDistance = _verticalBannerDistance * 1.5F;

    TextObject.transform.position = new UnityEngine.Vector3(0, -5.5F, -11);
    // Text stays hidden until AnimateBannerIn reports both banners in place.
    TextObject.SetActive(false);
  }

  public virtual void HideObjects()
  {
    if (HorizontalBanner.activeInHierarchy)
    {
      HorizontalBanner.SetActive(false);
    }

    if (VerticalBanner.activeInHierarchy)
    {
      VerticalBanner.SetActive(false);
    }

    if (TextObject.activeInHierarchy)
    {
      TextObject.SetActive(false);
    }
  }

  public virtual void ManageAnimations()
  {
    _animationTimer += UnityEngine.Time.deltaTime;

    if (_animationState == 0)
    {
      if (AnimateBannerIn())
      {
        _animationState = 1;
      }
    }
    else if (_animationState == 1)
    {
      // Waits for the left mouse button to be released; only then is the text removed and the
      // banners sent out.
      if (UnityEngine.Input.GetMouseButtonUp(0))
      {
        UnityEngine.Object.Destroy(TextObject);
        _animationState = 2;
      }
    }
    else if (_animationState == 2)
    {
      if (AnimateBannerOut())
      {
        // Banners are destroyed as soon as both reach their exit points.
        UnityEngine.Object.Destroy(HorizontalBanner);
        UnityEngine.Object.Destroy(VerticalBanner);
        _animationState = 3;
      }
    }
    else if (_animationState == 3)
    {
      // The clones were destroyed in earlier states, and Unity reports destroyed objects as null,
      // so DestroyEverything's checks skip them.
      DestroyEverything();
      // Tells the stored endScreenControl the banner is finished, then removes this controller's
      // own game object.
      _selectorConnection.ChangeBannerEvent(-1);
      UnityEngine.Object.Destroy(this.gameObject);
    }
  }

  /// <summary>
  /// Destroys whichever of the three clones still exist.
  /// </summary>
  public virtual void DestroyEverything()
  {
    if (HorizontalBanner != null)
    {
      UnityEngine.Object.Destroy(HorizontalBanner);
    }

    if (VerticalBanner != null)
    {
      UnityEngine.Object.Destroy(VerticalBanner);
    }

    if (TextObject != null)
    {
      UnityEngine.Object.Destroy(TextObject);
    }
  }

  /// <summary>
  /// Order matters: cloning first means positioning and hiding act on the clones; nothing shows
  /// until ManageAnimations starts state 0 in Update.
  /// </summary>
  public virtual void Start()
  {
    CreateTheObjects();
    SetObjectPositions();
    HideObjects();
  }

  public virtual void Update()
  {
    ManageAnimations();
  }
}
