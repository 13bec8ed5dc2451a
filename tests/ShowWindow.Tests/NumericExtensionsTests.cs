/*
 * Checks the tolerance and edge cases of AlmostEquals on doubles, where the result must not depend
 * on argument order.
 */
using Agilent.Brivivia.Wsl.Extensions;
using Xunit;

namespace ShowWindow.Tests
{
    public class NumericExtensionsTests
    {
        [Fact]
        public void ValuesWithinTheToleranceAreEqual()
        {
            // These cases put the tolerance between 0.00001, which passes, and 0.00002, which
            // fails in either order.
            Assert.True(1.0.AlmostEquals(1.000005));
            Assert.True(0.0.AlmostEquals(0.00001));
            Assert.False(1.0.AlmostEquals(1.00002));
            Assert.False(1.00002.AlmostEquals(1.0));
        }

        [Fact]
        public void NaNAndInfinitiesAreNeverEqual()
        {
            // NaN and the infinities never equal even themselves.
            Assert.False(double.NaN.AlmostEquals(double.NaN));
            Assert.False(double.PositiveInfinity.AlmostEquals(double.PositiveInfinity));
            Assert.False(double.NegativeInfinity.AlmostEquals(double.NegativeInfinity));
            Assert.False(1.0.AlmostEquals(double.NaN));
        }

        [Fact]
        public void ValuesNearTheBoundsOfTheRange()
        {
            // Extremes equal themselves. Subtracting opposite extremes would overflow to infinity,
            // and the expected result there is still false.
            Assert.True(double.MaxValue.AlmostEquals(double.MaxValue));
            Assert.True((-double.MaxValue).AlmostEquals(-double.MaxValue));
            Assert.False(double.MaxValue.AlmostEquals(-double.MaxValue));
            Assert.False((-double.MaxValue).AlmostEquals(double.MaxValue));
            Assert.False((-1.0).AlmostEquals(double.MaxValue));
            Assert.False(1.0.AlmostEquals(-double.MaxValue));
        }
    }
}
