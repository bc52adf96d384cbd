/*
 * Treats one int as 32 booleans, bit 0 being the lowest. The indexer reads and writes single bits
 * with shifts and masks, while Inverse and SetAllTrue change every bit at once through IntValue,
 * which is public and can also be set directly.
 */
using System;
public class CustomBitArray
{
    public int IntValue;
    // use for comparison (or)
    protected int zero = 0;
    // max bit in int32 is 32;
    protected int count = 32;
    // use for comparison (or)
    protected int one = 1;

    #region Constructors
    public CustomBitArray()
    {
        IntValue = 0;
    }

    public CustomBitArray(int intValue)
    {
        IntValue = intValue;
    }
    #endregion

    public void Inverse()
    {
        IntValue = ~IntValue;
    }

    public bool this[int index]
    {
        get
        {
            if (index >= count)
            {
                throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
            }

            // Shifting then masking with 1 isolates the bit; for IntValue 5 (binary 101), index 2
            // gives true and index 1 false.
            return (((IntValue >> index) & one) == 1);
        }
        set
        {
            if (index >= count)
            {
                throw new IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
            }

            if (value)
            {
                IntValue = IntValue | (one << index);
            }
            else
            {
                // Clears only the target bit, since ~(1 << index) has every other bit set.
                IntValue = IntValue & ~(one << index);
            }
        }
    }
    public void SetAllTrue()
    {
        // ~0 is -1, with all 32 bits set.
        IntValue = ~zero;
    }

    public int Count
    {
        get { return count; }
    }
}
