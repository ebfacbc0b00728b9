/*
 * Property attribute carrying a slider's minimum, maximum and step, with a step of 0.01 when none
 * is given; it clamps nothing itself.
 */
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    public class MinMaxSliderAttribute : PropertyAttribute
    {
        #region Constructors

        public MinMaxSliderAttribute(float min, float max, float step = .01f)
        {
            Min = min;
            Max = max;
            Step = step;
        }

        #endregion

        #region Public Properties

        public float Min { get; private set; }

        public float Max { get; private set; }

        public float Step { get; private set; }

        #endregion
    }
}
