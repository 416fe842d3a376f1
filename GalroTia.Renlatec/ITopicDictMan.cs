namespace GalroTia.Renlatec
{
    /// <summary>
    /// A list of topics read from a topics configuration file.
    /// </summary>
    public interface ITopicDictMan
    {
        int Open(string path);
        uint TopicsCount();
        string GetTopicById(uint id);
    }
}
