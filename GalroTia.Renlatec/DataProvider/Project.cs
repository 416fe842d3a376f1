/*
 * Holds a project's id, name and Path, where its category database is kept.
 */
using System;

namespace GalroTia.Renlatec.DataProvider
{
    public class Project
    {
        public int ProjectId = 0;
        public string Name = String.Empty;
        public string Path = String.Empty;
    }
}
