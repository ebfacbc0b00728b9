// Small working replacement for DOTween: Vector2 tweens with loops, eases and relative ends, played by a hidden updater.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// How a tween repeats.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// The easing curve of a tween.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad
    }

    /// <summary>
    /// Makes tweens.
    /// </summary>
    public static class DOTween
    {
        /// <summary>
        /// A tween, playing at once, from the getter's value to <paramref name="endValue"/> over <paramref name="duration"/> seconds.
        /// </summary>
        public static Tween To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration)
        {
            Tween tween = new Tween(getter, setter, endValue, duration);
            tween.PlayForward();
            return tween;
        }
    }

    /// <summary>
    /// Settings to give a tween with <see cref="Tween.SetAs"/>.
    /// </summary>
    public class TweenParams
    {
        internal int Loops = 1;
        internal LoopType LoopType;
        internal bool Relative;
        internal Ease Ease;
        internal bool AutoKill = true;
        internal bool IgnoreTimeScale;

        /// <summary>
        /// Plays <paramref name="loops"/> times (-1: for ever; 0 counts as 1).
        /// </summary>
        public TweenParams SetLoops(int loops, LoopType loopType)
        {
            Loops = loops == 0 ? 1 : loops;
            LoopType = loopType;
            return this;
        }

        /// <summary>
        /// Whether the end value is added to the start value.
        /// </summary>
        public TweenParams SetRelative(bool isRelative)
        {
            Relative = isRelative;
            return this;
        }

        /// <summary>
        /// Sets the easing curve.
        /// </summary>
        public TweenParams SetEase(Ease ease)
        {
            Ease = ease;
            return this;
        }

        /// <summary>
        /// Whether the tween is killed once complete.
        /// </summary>
        public TweenParams SetAutoKill(bool autoKill)
        {
            AutoKill = autoKill;
            return this;
        }

        /// <summary>
        /// Whether the tween runs on unscaled time.
        /// </summary>
        public TweenParams SetUpdate(bool ignoreTimeScale)
        {
            IgnoreTimeScale = ignoreTimeScale;
            return this;
        }
    }

    /// <summary>
    /// A tween of a Vector2 value. Its start value is read when it first moves.
    /// </summary>
    public class Tween
    {
        private readonly Func<Vector2> _getter;
        private readonly Action<Vector2> _setter;
        private readonly Vector2 _endValue;
        private readonly double _duration;
        private TweenParams _params = new TweenParams();
        private Vector2 _start;
        private bool _started;
        private double _elapsed;
        private bool _backwards;
        private bool _playing;
        private bool _killed;

        internal Tween(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration)
        {
            _getter = getter;
            _setter = setter;
            _endValue = endValue;
            _duration = duration;
        }

        /// <summary>
        /// Takes the settings of <paramref name="tweenParams"/>.
        /// </summary>
        public Tween SetAs(TweenParams tweenParams)
        {
            _params = tweenParams;
            return this;
        }

        /// <summary>
        /// Plays towards the end from where the tween is.
        /// </summary>
        public void PlayForward() => Play(false);

        /// <summary>
        /// Plays towards the start from where the tween is.
        /// </summary>
        public void PlayBackwards() => Play(true);

        /// <summary>
        /// Rewinds to the start and plays forward.
        /// </summary>
        public void Restart()
        {
            if (!_killed)
            {
                _elapsed = 0;
                Apply();
                Play(false);
            }
        }

        /// <summary>
        /// Whether every loop has played forward to its end.
        /// </summary>
        public bool IsComplete() => _params.Loops > 0 && _elapsed >= _duration * _params.Loops;

        /// <summary>
        /// Whether the tween is running.
        /// </summary>
        public bool IsPlaying() => _playing;

        /// <summary>
        /// Advances by this frame's time; false once the tween has stopped.
        /// </summary>
        internal bool Step()
        {
            if (!_playing)
            {
                return false;
            }

            double delta = _params.IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            _elapsed += _backwards ? -delta : delta;
            if (_backwards && _elapsed <= 0)
            {
                _elapsed = 0;
                _playing = false;
            }
            else if (!_backwards && IsComplete())
            {
                _elapsed = _duration * _params.Loops;
                _playing = false;
                _killed = _params.AutoKill;
            }

            Apply();
            return _playing;
        }

        private void Play(bool backwards)
        {
            _backwards = backwards;
            _playing = !_killed;
            if (_playing)
            {
                TweenUpdater.Add(this);
            }
        }

        private void Apply()
        {
            if (!_started)
            {
                _start = _getter();
                _started = true;
            }

            bool complete = IsComplete();
            int loop = complete ? _params.Loops - 1 : (int)Math.Floor(_elapsed / _duration);
            double t = complete ? 1 : _elapsed / _duration - loop;
            if (_params.LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }

            double eased = _params.Ease == Ease.InQuad ? t * t : t;
            Vector2 end = _params.Relative ? _start + _endValue : _endValue;
            _setter(_start + (end - _start) * (float)eased);
        }
    }
}
