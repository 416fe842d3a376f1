namespace GalroTia.Renlatec
{
    /// <summary>
    /// Hands the SDK its licence, as a file path or as the licence text.
    /// </summary>
    public static class License
    {
        public static void SetPath(string path)
        {
            NsSemSDK.License.Path = path;
        }

        public static void SetBuffer(string buffer)
        {
            NsSemSDK.License.Buffer = buffer;
        }
    }
}
