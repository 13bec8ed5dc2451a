/*
 * Gives a fallback for strings: Return yields the text unless it is null or empty, otherwise
 * failedValue.
 */
using System;

namespace Keysight.SignalStudio
{
    public static class StringExtensions
    {
        public static string Return(this string text, string failedValue)
        {
            if (!String.IsNullOrEmpty(text))
            {
                return text;
            }
            return failedValue;
        }
    }
}
