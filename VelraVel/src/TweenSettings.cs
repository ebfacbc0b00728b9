/*
 * Serializable inspector settings for a tween, exposed read-only through properties and implicitly
 * convertible to DOTween TweenParams.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class TweenSettings
{
	#region FIELDS
	[Header("Loops Settings")]
	[SerializeField]
	[Tooltip("Numbers of loop, -1 for infinite.")]
	private int _loops;

	[SerializeField]
	private LoopType _loopType;

	[Header("Standard Settings")]
	[SerializeField]
	private bool _playOnEnable;

	/// <summary>
	/// Passed to SetUpdate, so true makes the tween run on unscaled time, unaffected by
	/// Time.timeScale.
	/// </summary>
	[SerializeField]
	private bool _ignoreTimescale;

	[SerializeField]
	private bool _autoKill;

	[SerializeField]
	private bool _relative;

	[SerializeField]
	private float _duration;

	[SerializeField]
	private Ease _ease;
	#endregion

	#region PUBLIC PROPERTIES
	public int Loops => _loops;

	public LoopType LoopType => _loopType;

	public bool PlayOnEnable => _playOnEnable;

	public bool IgnoreTimescale => _ignoreTimescale;

	public bool Relative => _relative;

	public float Duration => _duration;

	public Ease Ease => _ease;

	public bool AutoKill => _autoKill;
	#endregion

	public static implicit operator TweenParams(TweenSettings settings)
	{
		// Duration and PlayOnEnable are not part of these params, so callers read them from the
		// properties.
		return new TweenParams().SetLoops(settings._loops, settings._loopType)
								.SetRelative(settings._relative)
								.SetEase(settings._ease)
								.SetAutoKill(settings._autoKill)
								.SetUpdate(settings._ignoreTimescale);
    }
}
