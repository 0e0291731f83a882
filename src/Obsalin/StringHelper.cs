/*
 * String helpers: the left or right part of a text, and the text between two markers (""
 * when either is missing).
 */
using System;

namespace Obsalin
{
    public static class StringHelper
    {
        public static string Left(string text, int length) => text.Substring(0, Math.Min(length, text.Length));

        public static string Right(string text, int length) => text.Substring(Math.Max(0, text.Length - length));

        public static string GetBetween(string text, string start, string end)
        {
            int i = text.IndexOf(start, StringComparison.Ordinal);
            int j = i < 0 ? -1 : text.IndexOf(end, i + start.Length, StringComparison.Ordinal);
            return j < 0 ? "" : text.Substring(i + start.Length, j - i - start.Length);
        }
    }
}
