/*
 * Treats one long as 64 boolean flags, with bit 0 as the least significant. The indexer reads or
 * writes one bit, while Inverse and SetAllTrue flip or set every bit together.
 */
using System;
using UnityEngine;

public class LongBitArray
{
	public long IntValue;
	protected long zero = 0x00_00_00_00_00_00_00_00;
	protected int count = 8 * sizeof(long);
	protected long one = 0x00_00_00_00_00_00_00_01;

	public LongBitArray()
	{
		IntValue = 0x00_00_00_00_00_00_00_00;
	}

	public LongBitArray(long intValue)
	{
		IntValue = intValue;
	}

	public void Inverse()
	{
		IntValue = ~IntValue;
	}

	// Indexer declaration  
	public bool this[int index]
	{
		get
		{
			if (index >= count)
				throw new System.IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
			// Index 3 tests the mask 1 << 3 = 8.
			return (((IntValue >> index) & one) == 1);
		}

		set
		{
			if (index >= count)
				throw new System.IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
			if (value)
				IntValue = IntValue | (one << index);
			else
				IntValue = IntValue & ~(one << index);
		}
	}

	public void SetAllTrue()
	{
		IntValue = ~zero;
	}

    public int Count
    {
	    get
	    {
		    return count;
	    }
    }
}
