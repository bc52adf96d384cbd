using System.Collections;
using System;

/// <summary>
/// Orders strings so digit runs compare by numeric value, putting "item2" before "item10"; anything
/// that is not a string compares equal to everything.
/// </summary>
public class AlphanumComparatorFast : IComparer
{
    public AlphanumComparatorFast() { }

    public int Compare(object x, object y)
    {
        string strX = x as string;
        if (strX == null) return 0;
        string strY = y as string;
        if (strY == null) return 0;

        int len1 = strX.Length;
        int len2 = strY.Length;
        int marker1 = 0;
        int marker2 = 0;

        // Walk through two the strings with two markers.
        while (marker1 < len1 && marker2 < len2)
        {
            char ch1 = strX[marker1];
            char ch2 = strY[marker2];

            // Some buffers we can build up characters in for each chunk.
            char[] space1 = new char[len1];
            int loc1 = 0;

            char[] space2 = new char[len2];
            int loc2 = 0;
            // Walk through all following characters that are digits or
            // characters in BOTH strings starting at the appropriate marker.
            // Collect char arrays.
            do
            {
                space1[loc1++] = ch1;
                marker1++;

                if (marker1 < len1)
                    ch1 = strX[marker1];
                else
                    break;
            } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

            do
            {
                space2[loc2++] = ch2;
                marker2++;

                if (marker2 < len2)
                    ch2 = strY[marker2];
                else
                    break;
            } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

            // Convert to strings.
            string str1 = new string(space1);
            // The buffers are sized to the whole string, so unused slots stay '\0' and trail both
            // chunks before comparing.
            string str2 = new string(space2);

            int result;

            // If both segments were numbers just compare them as numbers.
            if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
            {
                // A digit run too long for int makes int.Parse throw an OverflowException.
                int thisNumericChunk = int.Parse(str1);

                int thatNumericChunk = int.Parse(str2);

                result = thisNumericChunk.CompareTo(thatNumericChunk);

            }
            else
            // Otherwise, compare as strings.
                result = str1.CompareTo(str2);

            if (result != 0) return result;
        }
        // When every chunk matched, the shorter string sorts first; two equal strings give 0.
        return len1 - len2;
    }
}
