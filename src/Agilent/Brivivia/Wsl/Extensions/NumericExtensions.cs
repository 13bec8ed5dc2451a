using System;

namespace Agilent.Brivivia.Wsl.Extensions
{
    /// <summary>
    /// A set of extension methods for the numeric types.
    /// </summary>
    public static class NumericExtensions
    {
        /// <summary>
        /// Near maximum value for a Real.
        /// </summary>
        private const double NEAR_MAX_REAL = 1.7976931348623156e+306;

        /// <summary>
        /// Determines whether two real variables are numerically equal.
        /// </summary>
        /// <param name="value1">First operand.</param>
        /// <param name="value2">Second operand.</param>
        /// <returns>True if the difference between the real values is not greater than 0.00001.</returns>
        /// <remarks>
        /// If you are doing complicated mathematical operations with doubles
        /// you may get wrong results.  This method allows you to compare 
        /// two doubles and if they are off by some small value (0.00001) you will get
        /// a true value.
        /// The more details at http://www.codeproject.com/KB/recipes/floatcompare.aspx and 
        /// http://code.google.com/p/bitmanager/source/browse/trunk/BitManager.Core/NumericExtensions.cs.
        /// 
        /// This extension does not handle NaN or Inf values.
        /// </remarks>
        public static bool AlmostEquals(this double value1, double value2)
        {
            // Fixed absolute tolerance of 0.00001: 1.000001 matches 1.0, but 1.00002 does not.
            return AlmostEquals(value1, value2, 0.00001);
        }

        /// <summary>
        /// Determines whether two real variables are numerically equal.
        /// </summary>
        /// <param name="value1">First operand.</param>
        /// <param name="value2">Second operand.</param>
        /// <param name="epsilon">The amount of acceptable difference between the operands to be considered as equal.</param>
        /// <returns>True if the difference between the real values is less than another real value.</returns>
        public static bool AlmostEquals(this double value1, double value2, double epsilon)
        {
            // first check for NaN or Inf
            if (Double.IsInfinity(value1) || Double.IsInfinity(value2)
                || Double.IsNaN(value1) || Double.IsNaN(value2))
            {
                // NaN or infinity on either side always compares unequal, even NaN with NaN and
                // +Inf with +Inf.
                return false;
            }

            // does a calculation that may fail (overflow or underflow) when Inf or NaN is present
            double delta = Math.Abs(deltaDoubles(value1, value2));

            // The tolerance is absolute, not relative, so large values must match almost exactly
            // and tiny ones are all equal; a delta equal to epsilon still counts as equal.
            if (delta > epsilon)
                return false;
            return true;
        }

        /// <summary>
        /// Computes delta of doubles and deals with floating point flipping up against the max and min bounds of a floating point value
        /// </summary>
        /// <param name="real1">using the max/min double as a bound (ie. Close to max or min), this is the first real arguement</param>
        /// <param name="real2">using the max/min double as a bound (ie. Close to max or min), this is the second real arguement</param>
        /// <returns>difference as a real</returns>
        private static double deltaDoubles(double real1, double real2)
        {

            //deal with unusual flip cases around the max and min double bound boundary conditions
            if (real1 > NEAR_MAX_REAL)
            {
                // real1 is near the top of the double range; if real2 is also far from the bottom
                // the plain difference is finite, otherwise MaxValue stands in for an overflowed
                // difference.
                if (real2 > -NEAR_MAX_REAL)
                    return (real1 - real2);
                return Double.MaxValue;
            }
            else if (real1 < -NEAR_MAX_REAL)
            {
                // Mirror case for real1 near the bottom of the range.
                if (real2 < NEAR_MAX_REAL)
                    return (real2 - real1);
                return Double.MaxValue;
            }

            if (real2 > NEAR_MAX_REAL)
            {
                // real2 - MaxValue is negative, so only a real1 far below zero takes this branch
                // and reports the largest difference.
                if (real1 < real2 - double.MaxValue)
                    return Double.MaxValue;
                return (real2 - real1);
            }
            if (real2 < -NEAR_MAX_REAL)
            {
                // The bound uses NEAR_MAX_REAL, not MaxValue as in the branch above, so the two
                // edges are not symmetric.
                if (real1 > real2 + NEAR_MAX_REAL)
                    return Double.MaxValue;
                return (real1 - real2);
            }
            //the last else fails when overflows because normalized doubles
            // means MaxValue - 1 < MinValue (real1 - real2 errors)
            return (real1 > real2) ? (real1 - real2) : (real2 - real1);
        }
    }
}
