/*
 * Generates pseudo-random numbers with two 16-bit multiply-with-carry generators whose state is
 * static, so all instances share one sequence and every constructor resets it.
 */
using System;

public class CustomRNG
{
    public static uint m_z = 45656;
    public static uint m_w = 62568;

    public CustomRNG() : this(m_z, m_w)
    {
    }

    public CustomRNG(uint init_m_z) : this(init_m_z, m_w)
    {
    }

    public CustomRNG(uint init_m_z, uint init_m_w)
    {
        m_z = init_m_z;
        m_w = init_m_w;
    }

    private uint GetUInt()
    {
        m_z = 36969 * (m_z & 65535) + (m_z >> 16);
        m_w = 18000 * (m_w & 65535) + (m_w >> 16);
        return (m_z << 16) + m_w;
    }

    public int Next(int maxNo)
    {
        return Next(0, maxNo);
    }

    public int Next(int minNo, int maxNo)
    {
        // Returns minNo to maxNo - 1: Next(0, 10) with Unif() 0.55 gives floor(5.5) = 5.
        return Convert.ToInt32(Math.Floor((maxNo - minNo) * Unif()) + minNo);
    }

    public double Unif()
    {
        // Adding 1 and dividing by 2^32 + 2 keeps results strictly between 0 and 1.
        return (GetUInt() + 1.0) / (Math.Pow(2.0, 32.0) + 2.0);
    }
}
