// Stand-in for DOTween's UI module (DOTweenModuleUI): DOFade and DOColor on Image and Text, DOFillAmount on
// Image, DOAnchorPos on RectTransform. The tween's target is the graphic or the rect transform.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using StandIns.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(target, () => target.color, c => target.color = c, endValue, duration, Motion.Lerp);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            float end = endValue < 0f ? 0f : endValue > 1f ? 1f : endValue;
            return new TweenerCore<float, float, FloatOptions>(target, () => target.fillAmount, f => target.fillAmount = f, end, duration, Motion.Lerp);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = null;
            t = new TweenerCore<Vector2, Vector2, VectorOptions>(target, () => target.anchoredPosition,
                v => target.anchoredPosition = t.plugOptions.Snap(v), endValue, duration, (a, b, p) => Motion.Lerp(a, b, p));
            t.plugOptions.snapping = snapping;
            return t;
        }

        // Only the alpha moves, so that a colour change made meanwhile is kept.
        private static TweenerCore<Color, Color, ColorOptions> Fade(Graphic target, float endValue, float duration)
        {
            var t = new TweenerCore<Color, Color, ColorOptions>(target, () => target.color,
                c => { Color now = target.color; now.a = c.a; target.color = now; },
                new Color(0f, 0f, 0f, endValue), duration, (a, b, p) => new Color(a.r, a.g, a.b, Motion.Lerp(a.a, b.a, p)));
            t.plugOptions.alphaOnly = true;
            return t;
        }
    }
}
