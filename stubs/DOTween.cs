// Stand-in for DOTween (DG.Tweening), which runs on Unity's frame loop and cannot be had here:
// only DOFade on a CanvasGroup, one step a frame through the Unity stand-in's frames.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions {

        // The tween has no owner, so it survives a scene load.
        public static void DOFade(this CanvasGroup target, float endValue, float duration)
        {
            Frames.Run(null, Fade(target, target.alpha, endValue, duration), true);
        }

        static IEnumerator Fade(CanvasGroup target, float startValue, float endValue, float duration)
        {
            double start = Frames.time;
            do
            {
                yield return null;
                target.alpha = startValue + (endValue - startValue) * (float)Math.Min(1, (Frames.time - start) / duration);
            } while (Frames.time - start < duration);
        }
    }
}
