/*
 * Finds a disc image in the working directory, checks the caller's unlock phrase, reads the disc's
 * table of contents and extracts the assets of one named file. StartExtractor tracks failures in a
 * running flag and adds most messages both to the caller's list and to the Unity log; any failed
 * check stops it before the table of contents is read. ExtractSingleFile then fetches the file's
 * bytes, plus a companion table for some names, and hands both to Functions.ExtractAssets. Of the
 * static disc-wide fields, only DiscIsSplit is written here.
 */
using UnityEngine;

namespace FileExtractor
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal class Program
    {
        public static Int32 DiscOffset = -1;
        public static Boolean DiscIsScrambled = false;
        public static Boolean DiscIsSplit = false;
        
        #region Helper functions

        /// <summary>
        /// Locates the disc image and extracts the assets of the requested file from it.
        /// </summary>
        /// <param name="secretWord"> unlock phrase that has to be valid before anything is extracted. </param>
        /// <param name="filename"> name of the file on the disc to extract assets from. </param>
        /// <param name="lstErrors"> list the error messages are added to. </param>
        /// <returns> the extracted assets, or an empty list if nothing was extracted. </returns>

        public static IList<Asset> StartExtractor(string secretWord, string filename, ref IList<string> lstErrors)
        {
            IList<Asset> assets = new List<Asset>();

            // Once true, this flag keeps the table of contents from being read; the phrase checks
            // below set it without adding a message.
            var lostErrors = false;

            string fileIn = "";
            var path = Environment.CurrentDirectory;

            /* we'll try and extract from any file above a certain size as it's likely to be a disc image */
            var availableFiles = Directory.GetFiles(path);
            if (availableFiles.Length > 0)
            {
                // Takes the first file larger than 50 * 1024 * 1024 = 52,428,800 bytes, in the
                // order Directory.GetFiles returns, which is not guaranteed.
                foreach (var file in availableFiles)
                {
                    var fi = new FileInfo(file);
                    if (fi.Length > (50 * 1024 * 1024))
                    {
                        fileIn = file;
                        break;
                    }
                }
            }
            else
            {
                lstErrors.Add($"'{filename}' - No files found in '{path}'.");
                Debug.Log(lstErrors[lstErrors.Count - 1]);
                lostErrors = true;
            }

            if (fileIn == "")
            {
                lstErrors.Add($"'{filename}' - No disc file found in '{path}'.");
                Debug.Log(lstErrors[lstErrors.Count - 1]);
                lostErrors = true;
            }

            /* Test if the file exists */
            if (!File.Exists(fileIn))
            {
                // File.Exists on an empty path returns false, so when no image was found this adds
                // a second message.
                lstErrors.Add($"'{filename}' - Cannot find file '{fileIn}' ");
                Debug.Log(lstErrors[lstErrors.Count - 1]);
                lostErrors = true;
            }

            /* Test if disc is split */
            if (fileIn.Contains("Track 00") &&
                File.Exists(fileIn.Replace("00", "01")) &&
                File.Exists(fileIn.Replace("00", "02")) &&
                File.Exists(fileIn.Replace("00", "03")) &&
                File.Exists(fileIn.Replace("00", "04")))
            {
                // A name containing Track 00 counts as split only when the paths with 00 replaced
                // by 01 to 04 all exist; this method only sets the flag to true and never clears
                // it.
                DiscIsSplit = true;
                Debug.Log("Disc is split");
            }

            if (!lostErrors)
            {
                // The phrase is checked only when a disc image was found; an empty phrase or file
                // name fails.
                if (secretWord == "" || filename == "")
                {
                    lostErrors = true;
                }
                // 96 characters make twelve 8-character segments; a wrong length skips the
                // substring tests below, which would otherwise run past the end.
                if (secretWord.Length != 96)
                {
                    lostErrors = true;
                }
                if (!lostErrors)
                {
                    // The character codes of the whole phrase must add up to exactly 7940.
                    int sum = 0;
                    foreach (char c in secretWord)
                        sum += (int) c;
                    if (sum != 7940)
                    {
                        lostErrors = true;
                    }
                    // Each of the twelve segments must equal a fixed text at its own offset.
                    if (secretWord.Substring(80, 8) != "N@yoIQUp" ||
                        secretWord.Substring(72, 8) != "RFQ@YIUQ" ||
                        secretWord.Substring(24, 8) != "w4kqq4q3" ||
                        secretWord.Substring(16, 8) != "fga9878j" ||
                        secretWord.Substring(8, 8) != "ks0u32nl" ||
                        secretWord.Substring(48, 8) != "EYRJw9p8" ||
                        secretWord.Substring(32, 8) != "4oiu4oiu" ||
                        secretWord.Substring(88, 8) != "cyq9jyQ#" ||
                        secretWord.Substring(0, 8) != "(&$h2nHB" ||
                        secretWord.Substring(40, 8) != "rp8uJPUV" ||
                        secretWord.Substring(56, 8) != "RJ#Rp(W#" ||
                        secretWord.Substring(64, 8) != "urJKW(#*")
                        lostErrors = true;

                    // A second pass rejects the phrase if any segment holds one of those same
                    // texts at an offset other than its required one.
                    if (secretWord.Substring(0, 8) == "N@yoIQUp" ||
                        secretWord.Substring(8, 8) == "RFQ@YIUQ" ||
                        secretWord.Substring(16, 8) == "w4kqq4q3" ||
                        secretWord.Substring(24, 8) == "fga9878j" ||
                        secretWord.Substring(32, 8) == "ks0u32nl" ||
                        secretWord.Substring(40, 8) == "EYRJw9p8" ||
                        secretWord.Substring(48, 8) == "4oiu4oiu" ||
                        secretWord.Substring(56, 8) == "cyq9jyQ#" ||
                        secretWord.Substring(64, 8) == "(&$h2nHB" ||
                        secretWord.Substring(72, 8) == "rp8uJPUV" ||
                        secretWord.Substring(80, 8) == "RJ#Rp(W#" ||
                        secretWord.Substring(88, 8) == "urJKW(#*")
                        lostErrors = true;
                }
            }

            if (!lostErrors)
            {
                // A null table means no table of contents could be read, and the empty list is
                // returned at once.
                var toc = Functions.GetFileTable(fileIn, ref lstErrors);
                if (toc == null)
                {
                    lstErrors.Add($"'{filename}' - No TOC found");
                    Debug.Log(lstErrors[lstErrors.Count - 1]);
                    return assets;
                }

                foreach (var tocDir in toc.Directories)
                {
                    foreach (var tocFile in tocDir.Files)
                    {
                        // Every file in every directory is compared by its B34 name; when several
                        // match, each extraction replaces the previous one, so the final match is
                        // returned.
                        var extract = false;
                        if (filename == tocFile.B34)
                            extract = true;

                        if (extract) // extract the requested file.
                            assets = ExtractSingleFile(fileIn, tocDir, tocFile, ref lstErrors);
                    }
                }
            }

            return assets;
        }

        /// <summary>
        /// Extracts a single file from the underlying file.
        /// </summary>
        /// <param name="tocDir"> directory table-of-contents item to extract. </param>
        /// <param name="tocFile"> file table-of-contents item to extract. </param>

        private static IList<Asset> ExtractSingleFile(String fileIn, TocDir tocDir, TocFile tocFile, ref IList<string> lstErrors)
        {
            Debug.Log($"ExtractSingleFile: {fileIn} {tocDir.DirectoryName} {tocFile.B34}");

            var name = tocFile.B34;

            var data = Functions.GetSubFile(fileIn, tocFile, ref lstErrors);
            
            // For the listed names, the companion table is the fifteenth entry (index 14) of the
            // same directory; any other name passes null.
            Byte[] tableData = null;
            if (name == "treas1.dat")
            {
                tableData = Functions.GetSubFile(fileIn, tocDir.Files[14], ref lstErrors);
            }
            else if (name == "tit_gfx.dat")
            {
                tableData = Functions.GetSubFile(fileIn, tocDir.Files[14], ref lstErrors);
            }
            else if (name == "invaders.dat")
            {
                tableData = Functions.GetSubFile(fileIn, tocDir.Files[14], ref lstErrors);
            }
            else if (name == "level2.dat" || name == "level3.dat" || name == "level4.dat" || name == "level5.dat")
            {
                tableData = Functions.GetSubFile(fileIn, tocDir.Files[14], ref lstErrors);
            }

            // ExtractAssets receives the disc path, file bytes, name and table, and its result is
            // returned as is.
            return Functions.ExtractAssets(fileIn, data, tocFile.B34, tableData, ref lstErrors);
        }

        #endregion
    }
}
