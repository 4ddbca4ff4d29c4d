/*
 * Serializable inclusive float interval; WithinRange returns false for every value when Min
 * exceeds Max.
 */
using System;

namespace PigeonCoopToolkit.Utillities
{
    [Serializable]
    public class Range
    {
        public float Min;
        public float Max;

		public bool WithinRange(float value)
		{
			return Min <= value && Max >= value;
		}
    }
}
