using System;
using System.IO;
using ApprenticeCore;
using UnityEngine;
using Xunit;

namespace Apprentice.Tests
{
    public class KeyTests
    {
        [Fact]
        public void IniFileInTheCurrentFolderRemapsKnownKeysOnly()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            string before = Environment.CurrentDirectory;
            KeyCode two = Constants.Keys.ButtonTwo;
            try
            {
                File.WriteAllText(Path.Combine(folder, "keys.ini"), "ButtonOne = Space\nButtonTwo = NoSuchKey\n");
                Environment.CurrentDirectory = folder;
                Functions.ReadIniFiles();
                Assert.Equal(KeyCode.Space, Constants.Keys.ButtonOne);
                Assert.Equal(two, Constants.Keys.ButtonTwo);
            }
            finally
            {
                Environment.CurrentDirectory = before;
                Constants.Keys.ButtonOne = KeyCode.Alpha1;
                Directory.Delete(folder, true);
            }
        }
    }
}
