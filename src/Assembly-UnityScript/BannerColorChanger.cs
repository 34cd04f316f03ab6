/// <summary>
/// Copies TheColor into the "_Emission" color of ObjectToChangeColor's material when ChangeToColor
/// runs.
/// </summary>
[System.Serializable]
public class BannerColorChanger : UnityEngine.MonoBehaviour
{
  public UnityEngine.GameObject ObjectToChangeColor;
  public UnityEngine.Color TheColor;

  public virtual void ChangeToColor()
  {
    ObjectToChangeColor.renderer.material.SetColor("_Emission", TheColor);
  }
}
