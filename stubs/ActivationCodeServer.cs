// Stand-in for the activation-code server (licence and billing service, not rebuilt): it refuses every
// code and every key. No key is made here.
public static class ActivationCodeServer
{
    public static bool CheckCode(int keyIndex, string code, int entryIndex)
    {
        return false;
    }

    public static string LookUp(string key)
    {
        return "激活码无效";
    }
}
