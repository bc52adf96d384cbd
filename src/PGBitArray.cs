/*
 * Spreads a bit array over several longs, with bit i stored in long i / 64 at bit i % 64. Count is
 * the logical size, which can be smaller than the storage.
 */
using System;
using UnityEngine;

public class PGBitArray
{
	public const int LongSize = sizeof(long) * 8;
	public const int DefaultArraySize = 2;// 128 bits
	public long[] LongValues;

	protected long zero = 0;
	protected long one = 1;
	protected int count = LongSize;

	public PGBitArray(params long[] values)
	{
		// Keeps the caller's array itself, so changes through either side are shared.
		LongValues = values;
		count = LongSize * values.Length;
	}

	public PGBitArray()
	{
		LongValues = new long[DefaultArraySize];
		count = LongSize * DefaultArraySize;
	}

	public PGBitArray(int size)
	{
		// Example: size 100 needs ceil(100 / 64) = 2 longs while count stays 100. The 28 spare
		// bits are touched only by Inverse and SetAllTrue.
		int length = Mathf.CeilToInt(size / (float) LongSize);
		LongValues = new long[length];
		count = size;
	}
	
	// Indexer declaration  
	public bool this[int index]
	{
		get
		{
			if (index >= count)
				throw new System.IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
			return ((LongValues[index / LongSize] >> (index % LongSize)) & one) == 1;
		}

		set
		{
			if (index >= count)
				throw new System.IndexOutOfRangeException("Array index is out of range. Input index " + index + ".");
			int longIndex = index / LongSize;
			int longBit =  index % LongSize;
			if (value)
				LongValues[longIndex] = LongValues[longIndex] | (one << longBit);
			else
				LongValues[longIndex] = LongValues[longIndex] & ~(one << longBit);
		}
	}

	public void Inverse()
	{
		for (int i = 0; i < LongValues.Length; ++i)
		{
			LongValues[i] = ~LongValues[i];
		}
	}

	public void SetAllTrue()
	{
		for (int i = 0; i < LongValues.Length; ++i)
		{
			LongValues[i] = ~zero;
		}
	}

    public int Count
    {
	    get
	    {
		    return count;
	    }
    }
}
