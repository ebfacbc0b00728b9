// Small working replacement for DOTween: the hidden updater that advances the playing tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Advances the playing tweens in its Update; made again when destroyed, dropping the tweens of the one before.
    /// </summary>
    internal sealed class TweenUpdater : MonoBehaviour
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        private static TweenUpdater _instance;

        /// <summary>
        /// Has <paramref name="tween"/> advanced each frame while it plays.
        /// </summary>
        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                _tweens.Clear();
                _instance = Engine.Helper<TweenUpdater>();
            }

            if (!_tweens.Contains(tween))
            {
                _tweens.Add(tween);
            }
        }

        private void Update()
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (!tween.Step())
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }
}
