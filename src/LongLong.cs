/*
 * Stores a decimal number as an int array of single digits, most significant first. It supports
 * addition, subtraction, scaling by a float, comparison and a short text form with unit letters.
 * The private helpers work on the raw arrays: numbers are right-aligned, leading zeros are
 * ignored, and every arithmetic result is a new 28-entry array. Implicit conversions to and from
 * int[] let arrays and LongLong values stand in for each other at call sites.
 */
using UnityEngine;

/// <summary>
/// 大数,每位一个数字
/// </summary>
public class LongLong
{
    private int[] _value = new int[28];

    public LongLong(int[] p_value)
    {
        // The array is stored as given, not copied, so the instance and the int[] it came from, or
        // is converted back to, are one array and see each other's changes.
        _value = p_value;
    }

    public static implicit operator LongLong(int[] p_value)
    {
        return new LongLong(p_value);
    }

    public static implicit operator int[](LongLong p_value)
    {
        return p_value._value;
    }

    public static LongLong operator +(LongLong a, LongLong b)
    {
        return new LongLong(Jia(a._value, b._value));
    }

    public static LongLong operator -(LongLong a, LongLong b)
    {
        return new LongLong(Jian(a._value, b._value));
    }

    public static LongLong operator *(LongLong a, float b)
    {
        return new LongLong(Cheng(a._value, b));
    }

    public static bool operator <(LongLong a, LongLong b)
    {
        return DaYu(a._value, b._value) < 0;
    }

    public static bool operator >(LongLong a, LongLong b)
    {
        return DaYu(a._value, b._value) > 0;
    }

    public override string ToString()
    {
        string text = string.Empty;
        string unit = string.Empty;
        int digitCount = 0;
        int unitDigits = 0;
        int firstIndex = 0;
        // Finds the first nonzero digit; an all-zero value leaves digitCount at 0 and prints as an
        // empty string.
        for (int i = 0; i < _value.Length; i++)
        {
            if (_value[i] != 0)
            {
                firstIndex = i;
                digitCount = _value.Length - i;
                break;
            }
        }
        if (digitCount >= 25)
        {
            unitDigits = 25;
            unit = "Y";
        }
        else if (digitCount >= 22)
        {
            unitDigits = 22;
            unit = "Z";
        }
        else if (digitCount >= 19)
        {
            unitDigits = 19;
            unit = "E";
        }
        else if (digitCount >= 16)
        {
            unitDigits = 16;
            unit = "P";
        }
        else if (digitCount >= 13)
        {
            unitDigits = 13;
            unit = "T";
        }
        else if (digitCount >= 10)
        {
            unitDigits = 10;
            unit = "B";
        }
        else if (digitCount >= 7)
        {
            unitDigits = 7;
            unit = "M";
        }
        else if (digitCount >= 4)
        {
            unitDigits = 4;
            unit = "K";
        }
        // Digits above the unit group come first, then the group's leading digit, a point and one
        // more digit. For example, 12345 has 5 digits, takes K with 4, and prints 1, 2, .3 and K
        // as 12.3K. Under 4 digits the whole number prints with no unit.
        for (int o = 0; o < digitCount - unitDigits; o++)
        {
            text += _value[o + firstIndex];
        }
        if (unitDigits > 0)
        {
            text += _value[firstIndex + (digitCount - unitDigits)];
            text = text + "." + _value[firstIndex + (digitCount - unitDigits + 1)];
        }
        text += unit;
        return text;
    }

    /// <summary>
    /// 加
    /// </summary>
    private static int[] Jia(int[] p_a, int[] p_b)
    {
        int[] result = new int[28];
        int digitA = 0;
        int digitB = 0;
        int sum = 0;
        int carry = 0;
        // Starting at o = 1 walks both arrays from the last digit, padding the shorter one with
        // zeros. result[0] is never written, so only 27 digits are kept and a carry out of the top
        // place is dropped.
        for (int o = 1; o < result.Length; o++)
        {
            if (o <= p_a.Length)
            {
                digitA = p_a[p_a.Length - o];
            }
            if (o <= p_b.Length)
            {
                digitB = p_b[p_b.Length - o];
            }
            sum = digitA + digitB + carry;
            carry = sum / 10;
            result[result.Length - o] = sum % 10;
            digitA = 0;
            digitB = 0;
        }
        return result;
    }

    /// <summary>
    /// 减
    /// </summary>
    private static int[] Jian(int[] p_a, int[] p_b)
    {
        int[] result = new int[28];
        int digitA = 0;
        int digitB = 0;
        int borrow = 0;
        for (int o = 1; o < result.Length; o++)
        {
            if (o <= p_a.Length)
            {
                digitA = p_a[p_a.Length - o];
            }
            if (o <= p_b.Length)
            {
                digitB = p_b[p_b.Length - o];
            }
            // Schoolbook borrowing from the right, for a not smaller than b: 100 - 1 borrows twice
            // and gives 099. If b is larger, the final borrow is dropped.
            digitA -= borrow;
            if (digitA < digitB)
            {
                digitA += 10;
                borrow = 1;
            }
            else
            {
                borrow = 0;
            }
            result[result.Length - o] = digitA - digitB;
            digitA = 0;
            digitB = 0;
        }
        return result;
    }

    /// <summary>
    /// 乘
    /// </summary>
    private static int[] Cheng(int[] p_a, float p_b)
    {
        int[] result = new int[28];
        // Logs the first three entries of the input array on every call.
        Debug.Log("X:" + string.Concat(System.Linq.Enumerable.Take(p_a, 3)));
        int digit = 0;
        int product = 0;
        float fraction = 0f;
        int carry = 0;
        for (int o = 1; o < result.Length; o++)
        {
            if (o <= p_a.Length)
            {
                digit = p_a[p_a.Length - o];
            }
            // For factors above 1 each digit's fractional part is moved one place down as a tenth
            // too, as below, so 11 * 1.5 gives 16.
            if (p_b > 1f)
            {
                product = (int)(digit * p_b) + carry;
                // The units digit has no lower place, so its own fraction is dropped: 25 * 1.5
                // gives 37.
                if (o > 1)
                {
                    result[result.Length - o + 1] += (int)(digit * p_b % 1f * 10f);
                    product += result[result.Length - o + 1] / 10;
                    result[result.Length - o + 1] = result[result.Length - o + 1] % 10;
                }
                carry = product / 10;
                result[result.Length - o] = product % 10;
            }
            else
            {
                // For factors up to 1, each digit's whole part is written into its own place and
                // its tenths are added to the place below, with any overflow there coming back as
                // a carry. For example, 25 * 0.5 writes 1 and 2 and gives 12.
                fraction = digit * p_b;
                result[result.Length - o] = (int)(fraction / 1f);
                if (o > 1)
                {
                    result[result.Length - o + 1] += (int)(fraction % 1f * 10f);
                    carry = result[result.Length - o + 1] / 10;
                    result[result.Length - o + 1] = result[result.Length - o + 1] % 10;
                    result[result.Length - o] += carry;
                }
            }
            digit = 0;
        }
        return result;
    }

    /// <summary>
    /// 比较大小:大于返回1,小于返回-1,相等返回0
    /// </summary>
    private static int DaYu(int[] p_a, int[] p_b)
    {
        int startA = 0;
        int startB = 0;
        int lengthA = 0;
        int lengthB = 0;
        for (int i = 0; i < p_a.Length; i++)
        {
            if (p_a[i] != 0)
            {
                lengthA = p_a.Length - i;
                startA = i;
                break;
            }
        }
        for (int i = 0; i < p_b.Length; i++)
        {
            if (p_b[i] != 0)
            {
                lengthB = p_b.Length - i;
                startB = i;
                break;
            }
        }
        // Values are first ranked by count of significant digits, so arrays of different lengths
        // compare by value. Equal counts then compare digit by digit from each first nonzero
        // place.
        if (lengthA > lengthB)
        {
            return 1;
        }
        if (lengthA < lengthB)
        {
            return -1;
        }
        if (lengthA == lengthB)
        {
            for (int o = 0; o < 28; o++)
            {
                if (o + startA < p_a.Length && o + startB < p_b.Length)
                {
                    if (p_a[o + startA] > p_b[o + startB])
                    {
                        return 1;
                    }
                    if (p_a[o + startA] < p_b[o + startB])
                    {
                        return -1;
                    }
                }
                else
                {
                    // Running past the end of either array means every digit matched, which also
                    // covers two zero values.
                    return 0;
                }
            }
        }
        return 0;
    }
}
