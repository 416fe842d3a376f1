namespace ClientCategorizer
{
    /// <summary>
    /// How copying or moving the results of one category or file ended: ERR_ for a file,
    /// ERRDIR_ for the category's folder.
    /// </summary>
    public enum THREAD_RESULT_COPY
    {
        FINISHED,
        CANCELED,
        ERR_GENERAL,
        ERR_IO,
        ERR_FILE_EXIST,
        ERR_UNAUTHORIZED_ACCESS,
        ERR_PATH_TOOLONG,
        ERRDIR_GENERAL,
        ERRDIR_UNAUTHORIZED_ACCESS,
        ERRDIR_PATH_TOOLONG
    }
}
