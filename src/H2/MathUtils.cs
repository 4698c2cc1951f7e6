/*
 * Number helpers. GetRandomNumber returns a whole number from min to max, both included (the
 * treasure boxes draw reward counts such as 1 to 3 with it).
 */
namespace H2
{
    public static class MathUtils
    {
        public static int GetRandomNumber(int min, int max)
        {
            return UnityEngine.Random.Range(min, max + 1);
        }
    }
}
