/*
 * Fades this object's material, and optionally a shadow object's material, from transparent to
 * opaque over a set duration. Start zeroes the alpha, and each Update calls MakeAppear with the
 * elapsed time before advancing the timer. When the fade completes, MakeAppear sets the timer to
 * -1, which makes Update destroy this component.
 */
using System;

[System.Serializable]
public class FadeColors : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Shadow;
    private float _setDuration;
    private float _timer;

    public FadeColors()
    {
        _setDuration = 5;

    }

    public virtual void MakeAppear()
    {
        // Alpha rises linearly: with a 5 second duration and 2.5 seconds elapsed it is 0.5. A
        // duration of 0 makes the ratio NaN or infinity, which fails the test below and jumps
        // straight to full opacity.
        var linearStep = _timer / _setDuration;
        if (linearStep < 1)
        {
            var s = linearStep;
            var theRendererMaterialColor = this.renderer.material.color;
            theRendererMaterialColor.a = s;
            this.renderer.material.color = theRendererMaterialColor;

            if (Shadow != null)
            {
                var i = linearStep;
                var theShadowRendererMaterialColor = Shadow.renderer.material.color;
                theShadowRendererMaterialColor.a = i;
                Shadow.renderer.material.color = theShadowRendererMaterialColor;
            }

        }
        else
        {
            var j = 1;
            var theRendererMaterialColorAgain = this.renderer.material.color;
            theRendererMaterialColorAgain.a = j;
            this.renderer.material.color = theRendererMaterialColorAgain;

            if (Shadow != null)
            {
                var k = 1;
                var theShadowRendererMaterialColorAgain = Shadow.renderer.material.color;
                theShadowRendererMaterialColorAgain.a = k;
                Shadow.renderer.material.color = theShadowRendererMaterialColorAgain;
            }
            // Marks the fade as done, so the Update that called this destroys the component, not
            // the game object, in the same frame.
            _timer = -1;

        }
    }

    public virtual void ChangeTime(float newTime)
    {
        _setDuration = newTime;
    }

    public virtual void Start()
    {
        var l = 0;
        var theRendererMaterialColor = this.renderer.material.color;
        theRendererMaterialColor.a = l;
        this.renderer.material.color = theRendererMaterialColor;
    }

    public virtual void Update()
    {
        this.MakeAppear();

        if (_timer >= 0)
        {
            _timer += UnityEngine.Time.deltaTime;
        }
        else
        {
            UnityEngine.Object.Destroy(this);
        }
    }

}
