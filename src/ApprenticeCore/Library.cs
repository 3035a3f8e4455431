using System;
using System.Collections.Generic;
using UnityEngine;

namespace ApprenticeCore
{
    // SKELETON - the real library is being written (issue 4).
    public static class Library
    {
        public static IList<FileExtractor.Asset> Extract(string fileName, ref IList<string> errors) { throw new NotImplementedException(); }
        public static void Store(string fileName, IList<FileExtractor.Asset> assets) { throw new NotImplementedException(); }
        public static Sprite GetSpriteFromLibMem(int libraryNr, int memberNr) { throw new NotImplementedException(); }
        public static AudioClip GetSound(int memberNr) { throw new NotImplementedException(); }
        public static string GetTextFromLib(int memberNr, int libraryNr) { throw new NotImplementedException(); }
    }
}
