/// <summary>
/// Start and Update are both empty; the component does nothing.
/// </summary>
[System.Serializable]
public class TutorialControl : UnityEngine.MonoBehaviour
{
  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }
}
