using System.Collections.Generic;

namespace MSRecover
{
    /// <summary>
    /// The same dialog as SubFolders, over the saved list of extensions a scan shows.
    /// </summary>
    public class SubExts : SubFolders
    {
        public SubExts() : base("Extensions", "Show only deleted files with these extensions (e.g. .txt):")
        {
        }

        public static List<string> loadSubExts()
        {
            return LoadList("Extensions");
        }
    }
}
