// A stand-in for the DOTween add-on (Demigiant), not the product: DOTween.To moves a value in a straight line, stepped by the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public static class DOTween
    {
        /// <summary>
        /// In this stub To returns nothing and moves the value linearly; DOTween's To returns the
        /// tween and eases with OutQuad by default.
        /// </summary>
        public static void To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Add(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));

        public static void To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        private static void Add<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = getter();
            float elapsed = 0;
            Engine.tweens.Add(dt =>
            {
                elapsed += dt;
                float t = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
                setter(lerp(start, endValue, t));
                return t >= 1;
            });
        }
    }
}
