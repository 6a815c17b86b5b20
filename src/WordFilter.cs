/// <summary>
/// Masks banned words in typed text.
/// </summary>
public static class WordFilter
{
    private static readonly string[] words = { "傻瓜", "笨蛋", "混蛋", "去死", "fuck", "shit" };

    /// <summary>
    /// With mode 2 each banned word in the output is replaced by as many '*'; returns whether one
    /// was found.
    /// </summary>
    public static bool filter(string input, out string output, int mode)
    {
        bool found = false;
        output = input;
        foreach (string word in words)
        {
            if (output.Contains(word))
            {
                found = true;
                if (mode == 2)
                {
                    output = output.Replace(word, new string('*', word.Length));
                }
            }
        }
        return found;
    }
}
