/// <summary>
/// Random whole numbers.
/// </summary>
public class RandomUtil
{
    /// <summary>
    /// A whole number from min up to, not including, max (min when max is not above it).
    /// </summary>
    public static int Random(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        return UnityEngine.Random.Range(min, max);
    }
}
