/*
 * Checks that Functions.ReadIniFiles reads keys.ini from the current directory into the static
 * Constants.Keys. A line naming a known key remaps its button, while an unknown key name or a line
 * starting with // leaves the button unchanged.
 */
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
            // These are captured before the file is read, so the asserts hold for whatever values
            // the buttons already had.
            KeyCode two = Constants.Keys.ButtonTwo;
            KeyCode three = Constants.Keys.ButtonThree;
            try
            {
                File.WriteAllText(Path.Combine(folder, "keys.ini"), "ButtonOne = Space\nButtonTwo = NoSuchKey\n// ButtonThree = Space\n");
                Environment.CurrentDirectory = folder;
                Functions.ReadIniFiles();
                Assert.Equal(KeyCode.Space, Constants.Keys.ButtonOne);
                Assert.Equal(two, Constants.Keys.ButtonTwo);
                Assert.Equal(three, Constants.Keys.ButtonThree); // its line is commented out
            }
            finally
            {
                Environment.CurrentDirectory = before;
                // Constants.Keys is static and outlives this test, so ButtonOne is put back to
                // Alpha1 for the tests that run after it.
                Constants.Keys.ButtonOne = KeyCode.Alpha1;
                Directory.Delete(folder, true);
            }
        }
    }
}
