using System;

namespace ClientCategorizer
{
    /// <summary>
    /// The number of projects on the server, and when it changes.
    /// </summary>
    public interface IInfoProjects
    {
        event EventHandler CountProjectsChanged;
        int GetCountProjects();
    }
}
