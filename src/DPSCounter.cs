using UnityEngine;

/// <summary>
/// Damage Per Second Counter 최근 n초 동안의 sample Data를 기록하는 함수.
/// </summary>
public class DPSCounter
{
    /// <summary>
    /// A ring buffer of the last size samples; slots not yet written hold 0.
    /// </summary>
    protected double[] dataArray;
    protected int size;
    protected int count;

    public DPSCounter(int sampleSize)
    {
        size = sampleSize;
        dataArray = new double[sampleSize];
        count = 0;
    }

    public double Sum { get; private set; }

    public void Add(double newData)
    {
        // The index wraps before the write; with size 5, the sixth Add overwrites slot 0.
        count %= size;
        dataArray[count] = newData;
        count++;
        Precise();
    }

    /// <summary>
    /// Recomputes Sum over all slots on every Add, so Sum covers only the last size samples.
    /// </summary>
    public void Precise()
    {
        Sum = 0;
        for (int i = 0; i < size; i++)
        {
            Sum += dataArray[i];
        }
    }

}
