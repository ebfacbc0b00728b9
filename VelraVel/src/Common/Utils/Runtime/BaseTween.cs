using DG.Tweening;
using UnityEngine;

namespace VelraVel.Common.Utils.Runtime
{
    /// <summary>
    /// A component that plays a tween forward or backwards, as its settings say.
    /// </summary>
    public abstract class BaseTween : MonoBehaviour
    {
        /// <summary>
        /// The tween, once made.
        /// </summary>
        protected Tween _tween;

        /// <summary>
        /// The tween's settings.
        /// </summary>
        [SerializeField]
        protected TweenSettings _tweenSettings = new TweenSettings();

        /// <summary>
        /// Plays forward when enabled if the settings say so.
        /// </summary>
        protected void OnEnable()
        {
            if (_tweenSettings.PlayOnEnable)
            {
                PlayForward(false);
            }
        }

        /// <summary>
        /// Plays the tween forward; <paramref name="force"/> restarts one that is playing.
        /// </summary>
        public void PlayForward(bool force)
        {
            PlayTweenForward(force);
        }

        /// <summary>
        /// Plays the tween backwards; <paramref name="force"/> reverses one that is playing.
        /// </summary>
        public void PlayBackwards(bool force)
        {
            PlayTweenBackwards(force);
        }

        /// <summary>
        /// Plays the tween forward.
        /// </summary>
        protected abstract void PlayTweenForward(bool force);

        /// <summary>
        /// Plays the tween backwards.
        /// </summary>
        protected abstract void PlayTweenBackwards(bool force);
    }
}
