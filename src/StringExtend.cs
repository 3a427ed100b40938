/*
 * String helpers. ToInt reads a whole number from a text such as a score label; a text that is not
 * a number gives 0.
 */
public static class StringExtend
{
    public static int ToInt(this string str)
    {
        int value;
        return int.TryParse(str, out value) ? value : 0;
    }
}
