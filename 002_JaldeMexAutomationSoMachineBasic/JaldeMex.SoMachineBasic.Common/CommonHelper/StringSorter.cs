/*
 * Walks both strings with separate indexes, consuming a whole run of digits at once when both
 * sides stand on a digit and single characters otherwise, and returns at the first difference.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Compares strings as a person reads them: runs of digits by their value ("Rung 2" before
    /// "Rung 10"), the rest without regard to case. Null sorts first.
    /// </summary>
    public class StringSorter : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // The same reference, including two nulls, is equal without looking at any character.
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            // The two indexes can drift apart because the digit runs on each side may differ in
            // length, for example "07" against "7".
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are trimmed, so "007" and "7" tie and the walk goes on; a run
                    // of only zeros becomes an empty string and ties with any other run of zeros.
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    // After trimming, the longer run is the larger number, and runs of equal
                    // length compare ordinally digit by digit, so no parsing is done and no
                    // overflow is possible: "2" against "10" gives lengths 1 and 2, hence -1.
                    int result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (result != 0) return result;
                }
                else
                {
                    // Upper-casing both characters makes 'a' and 'A' tie; a digit against a letter
                    // compares as plain characters.
                    int result = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    if (result != 0) return result;
                    i++;
                    j++;
                }
            }
            // When one side is used up, the side with characters left sorts after: "ab" against
            // "abc" gives 0 against 1, hence -1. Strings that differ only in case or in leading
            // zeros return 0.
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
