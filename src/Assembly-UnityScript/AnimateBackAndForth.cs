[System.Serializable]
public class AnimateBackAndForth : UnityEngine.MonoBehaviour
{
  // Divide image into equal columns and rows. Animation will change only one of these per cycle.
  public int FramesPerSecond;
  public int AtlasTilesX;
  public int AtlasTilesY;
  
  // Animation indicies are zero based and equispaced.
  // Zero is in the upper left corner,
  // one is the second cell in the first row, etc.
  public int AnimationStartIndex;
  public int AnimationEndIndex;
  
  // These variables are private.
  // They only need to exist while the object is alive.
  private float _animationTimer;
  private bool _goingForward;
  private int _totalFrames;
  private UnityEngine.Vector2 _theSize;
  private float _startSize;
  private float _fps;

  public virtual void ManageTheAnimation(int theStart, int theEnd)
  {
    _animationTimer = _animationTimer + UnityEngine.Time.deltaTime;
    float thisIndex = theStart + (_animationTimer * _fps);
    int thisFrame = (int) thisIndex;
    int totalExtra;

    if (thisFrame >= theEnd)
    {
      totalExtra = (thisFrame - theEnd) + 1;
      thisFrame = (theEnd - (totalExtra + 1));

      if (thisFrame <= theStart)
      {
        thisFrame = theStart;
        _animationTimer = 0;
      }
    }

    int index = thisFrame % AtlasTilesX;
    int index2 = thisFrame / AtlasTilesX;

    UnityEngine.Vector2 animationOffset = new UnityEngine.Vector2(index * _theSize.x, 1f - _theSize.y - (index2 * _theSize.y));
    this.renderer.material.SetTextureOffset("_MainTex", animationOffset);
    this.renderer.material.SetTextureScale("_MainTex", _theSize);
  }

  public virtual void Start()
  {
    _theSize = new UnityEngine.Vector2(1f / AtlasTilesX, 1f / AtlasTilesY);
    _startSize = this.transform.localScale.x;
    _fps = FramesPerSecond;
    _goingForward = true;
    _totalFrames = AnimationEndIndex - AnimationStartIndex;
    ManageTheAnimation(AnimationStartIndex, AnimationEndIndex);
    _animationTimer = 0;
  }

  public virtual void Update()
  {
    ManageTheAnimation(AnimationStartIndex, AnimationEndIndex);
  }
}
