using System;

/// <summary>
/// The game's random numbers, from one generator seeded at start (GRoot.Awake).
/// </summary>
public static class GRandom
{
    static Random random = new Random();

    public static void initSeeds()
    {
        random = new Random(Environment.TickCount);
    }

    // min inclusive, max exclusive (max itself when min == max).
    public static int rand(int min, int max)
    {
        if (max <= min)
            return min;
        return random.Next(min, max);
    }

    // min and max inclusive.
    public static float rand(float min, float max)
    {
        return min + (float)random.NextDouble() * (max - min);
    }
}
