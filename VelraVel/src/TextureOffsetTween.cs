/*
 * Animates the main texture offset of a UI Graphic's rendering material toward a serialized target
 * offset with DOTween, played forward or backward through overridden hooks. Both hooks build the
 * tween lazily on their first call and reuse it afterwards, and a call without force is ignored
 * while the tween is still playing.
 */
using DG.Tweening;
using VelraVel.Common.Utils.Runtime;
using UnityEngine;
using UnityEngine.UI;

public class TextureOffsetTween : BaseTween
{
    [SerializeField]
    [Header("Target")]
    private Graphic _target;

    [SerializeField]
    [Header("Specific Settings")]
    private Vector2 _textureOffset;

    #region METHODS
    /// <summary>
    /// Used to play tween in forward mode.
    /// </summary>
    protected override void PlayTweenForward(bool force)
    {
        if (_tween == null)
        {
            // The getter is read when the tween starts, so the animation runs from the material's
            // current offset to _textureOffset over the configured duration.
            _tween = DOTween.To(() => _target.materialForRendering.mainTextureOffset,
                                  textureOffset => _target.materialForRendering.mainTextureOffset = textureOffset,
                                  _textureOffset,
                                  _tweenSettings.Duration);
			_tween.SetAs(_tweenSettings);
			_tween.PlayForward();
        }
		else if(!force && !_tween.IsComplete() && _tween.IsPlaying())
		{ 
			return;
		}
		else
		{
			// Reached when forced, complete or not playing, so Restart replays from the beginning
			// instead of resuming.
			_tween.Restart();
		}
    }

    /// <summary>
    /// Used to play tween in backwards mode.
    /// </summary>
    protected override void PlayTweenBackwards(bool force)
    {
        if (_tween == null)
        {
            _tween = DOTween.To(() => _target.materialForRendering.mainTextureOffset,
                                textureOffset => _target.materialForRendering.mainTextureOffset = textureOffset,
                                _textureOffset,
                                _tweenSettings.Duration);
            _tween.SetAs(_tweenSettings);
            _tween.PlayBackwards();
        }
        else if(!force && !_tween.IsComplete() && _tween.IsPlaying())
		{ 
			return;
		}
		else
		{
			// Reverses the existing tween from its current position toward its start.
			_tween.PlayBackwards();
		}
    }
    #endregion
}
