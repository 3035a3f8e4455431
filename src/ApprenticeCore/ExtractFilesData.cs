/*
 * Carries a list of file names and a frame number, starting empty at zero.
 */
using System.Collections.Generic;

namespace ApprenticeCore
{
    public class ExtractFilesData
    {
        public IList<string> Files;
        public int Frame;

        public ExtractFilesData()
        {
            Files = new List<string>();
            Frame = 0;
        }
    }
}
