using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ApprenticeCore;
using FileExtractor;

namespace Apprentice.Tests
{
    /// <summary>
    /// Fills the asset libraries from a test disc image, behind the extractor's key: the image is written to a new
    /// folder, each file goes through the program's own ExtractSingleFile (GetSubFile, ExtractAssets) and Library's storing.
    /// </summary>
    public static partial class TestDisc
    {
        public static IList<string> Load(params DiscImage.File[] files)
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string image = DiscImage.Write(Path.Combine(folder, "disc.bin"), files);
            // Program keeps these as statics, so each load resets them rather than inheriting what
            // an earlier load set.
            Program.DiscOffset = -1;
            Program.DiscIsScrambled = false;
            IList<string> errors = new List<string>();
            // ExtractSingleFile is private, so it is found by name. If it is renamed, GetMethod
            // returns null and Invoke throws.
            MethodInfo extractSingleFile = typeof(Program).GetMethod("ExtractSingleFile", BindingFlags.NonPublic | BindingFlags.Static);
            TOC toc = FileExtractor.Functions.GetFileTable(image, ref errors);
            foreach (TocDir dir in toc.Directories)
            {
                for (int i = 2; i < dir.Files.Count; i++) // 0 and 1 are "." and ".."
                {
                    TocFile file = dir.Files[i];
                    object[] args = { image, dir, file, errors };
                    var assets = (IList<Asset>)extractSingleFile.Invoke(null, args);
                    // Invoke writes the method's ref argument back into args, so the error list is
                    // read back from there.
                    errors = (IList<string>)args[3];
                    Library.Store(file.B34, assets);
                }
            }
            Directory.Delete(folder, true);
            return errors;
        }
    }
}
