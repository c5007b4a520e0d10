using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>Reads and writes the game's save file in its own format (DES, split text, MD5 tail), as an editor would.</summary>
public static class SaveFile
{
    static string PathIn(string dir)
    {
        return Path.Combine(dir, "supermarket.xml");
    }

    public static string Read(string dir)
    {
        string stored = File.ReadAllText(PathIn(dir));
        int half = stored.Length / 2;
        StringBuilder cipher = new StringBuilder();
        for (int i = 0; i < half; i++)
        {
            cipher.Append(stored[i]).Append(stored[i + half]);
        }
        if (stored.Length % 2 != 0)
        {
            cipher.Append(stored[half]);
        }
        return StrHadle.DecryptDES(cipher.ToString(), GlobaleData.GetFileKey());
    }

    /// <summary>Writes the text back; with rehash the tail gets the new body's hash, else the old tail stays.</summary>
    public static void Write(string dir, string xml, bool rehash = true)
    {
        if (rehash)
        {
            string body = xml.Substring(0, xml.LastIndexOf("\n<tail"));
            xml = body + "\n<tail  time=\"" + StrHadle.GetMD5Hash(MD5.Create(), body) + "\"/>\n</solvabex>";
        }
        string cipher = StrHadle.EncryptDES(xml, GlobaleData.GetFileKey());
        StringBuilder even = new StringBuilder();
        StringBuilder odd = new StringBuilder();
        for (int i = 0; i < cipher.Length; i++)
        {
            (i % 2 == 0 ? even : odd).Append(cipher[i]);
        }
        File.WriteAllText(PathIn(dir), even.ToString() + odd);
    }

    /// <summary>Sets attribute NAME of the first element that has it.</summary>
    public static void Edit(string dir, string name, object value, bool rehash = true)
    {
        Regex attribute = new Regex("(?<= )" + name + "=\"[^\"]*\"");
        Write(dir, attribute.Replace(Read(dir), name + "=\"" + value + "\"", 1), rehash);
    }
}
