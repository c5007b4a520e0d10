// Stand-in for the word-filter library: masks the words of its own short list, one mask per character.
using System.Linq;
using System.Text.RegularExpressions;

public static class WordFilter
{
    static readonly string[] words = { "傻逼", "他妈的", "王八蛋", "去死", "fuck", "shit", "bitch" };

    public static void filter(string text, out string result, int level, bool skipSpace, bool skipCase, string mask)
    {
        result = text ?? string.Empty;
        foreach (string word in words)
        {
            result = Regex.Replace(result, Regex.Escape(word),
                m => string.Concat(Enumerable.Repeat(mask, m.Length)), RegexOptions.IgnoreCase);
        }
    }
}
