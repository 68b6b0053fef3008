/*
 * Fades the Image on this GameObject whenever the component is enabled. The alpha jumps to the
 * setting's origin value, then a DOTween tween moves it to the target alpha after the start delay
 * and loops as configured. With storeAlpha set, the alpha read at enable time is put back on
 * disable, after the tween is killed so it can no longer write the color.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class AnimateUIImageOnEnable : MonoBehaviour
{
    [SerializeField]
    AnimateUISetting setting;
    [SerializeField]
    bool storeAlpha;

    float defaultAlpha;
    Image image;
    Tweener tween;

    public void OnDisable()
    {
        tween.Kill(); //remember to kill if created
        if (setting.useAlpha && image != null)//absence of this and enableing this causes photosensative flickering
        {
            if(storeAlpha)
                image.color = new Color(image.color.r, image.color.g, image.color.b, defaultAlpha);
        }
    }
    
    public void OnEnable()
    {
        if (image == null)
            image = GetComponent<Image>();
        if (setting.useAlpha && image != null)
        {
            if (storeAlpha)
                defaultAlpha = image.color.a;
            image.color = new Color(image.color.r, image.color.g, image.color.b, setting.originfloat0To1);
            // The getter and setter check the Image, so the tween stops touching a destroyed
            // Image. The end color keeps RGB and changes only alpha.
            tween = DOTween.To
            (() => image ? image.color : Color.white, (x) => { if(image!=null) image.color = x; }, new Color(image.color.r, image.color.g, image.color.b, setting.targetfloat0To1), setting.TransitionDuration).SetDelay(setting.StartDelay).SetLoops(setting.loops, setting.loopType);
        }
    }
}
