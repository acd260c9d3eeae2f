/*
 * Immutable value that pairs a flood stage with a measured value and its unit, and is compared by
 * value.
 */
using System;

namespace RenvaRex.Core.Models.Forecast
{
    public struct FloodStageRegister
    {
        public FloodStage FloodStage { get; }
        public double Value { get; }
        public string UnitOfMeasure { get; }

        public FloodStageRegister(FloodStage floodStage, double value, string unitOfMeasure)
        {
            FloodStage = floodStage;
            Value = value;
            UnitOfMeasure = unitOfMeasure;
        }

        /// <summary>
        /// Compares FloodStage and Value, ignoring UnitOfMeasure, so registers that differ just in
        /// unit are equal; Value uses exact double ==, so a NaN value never matches, not even
        /// itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is FloodStageRegister))
            {
                return false;
            }

            var flow = (FloodStageRegister)obj;
            return  flow.FloodStage == FloodStage && flow.Value == Value;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same two fields as Equals so equal registers hash alike: the seed
                // 17*23 = 391, plus the stage hash, times 23, plus the value hash, wrapping
                // silently on overflow.
                return (17 * 23 + FloodStage.GetHashCode()) * 23 + Value.GetHashCode();
            }
        }

        public static bool operator ==(FloodStageRegister f1, FloodStageRegister f2)
        {
            return f1.Equals(f2);
        }

        public static bool operator !=(FloodStageRegister f1, FloodStageRegister f2)
        {
            return !f1.Equals(f2);
        }

         /// <summary>
         /// Placeholder with no stage, a zero value and an empty unit.
         /// </summary>
         public static readonly FloodStageRegister Default = new FloodStageRegister(
             FloodStage.None,
             0.0,
             string.Empty
         );
    }


}
