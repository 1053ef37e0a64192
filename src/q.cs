namespace Sto_Product
{
    internal static class q
    {
        // The string table of these obfuscated calls is not in these sources: by rule nothing is decoded, the number comes back as text.
        internal static string bw(int n)
        {
            return n.ToString();
        }
    }
}
