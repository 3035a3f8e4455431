using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using FileExtractor;
using UnityEngine;

namespace ApprenticeCore
{
    // The cast the scenes ask for: the assets extracted from the disc, kept in AssetLibrary.dctAssets[library][member]
    // under the numbers the scenes use, and library 1, the remake's own cast.
    //
    // file             library  sprites from     sounds from           text
    // zentevik.rtf     14       1                123 (the film's audio)
    // factory.rtf      14       51               124 (the film's audio)
    // int_gfx.dat      11       1
    // intro{T}.dat     11       100 * T + 11
    // tit_gfx.dat      15       1
    // go_gfx.dat       13       1
    // cr_gfx.dat       16       1                                      241 (credits.txt)
    // treas1.dat       9        1
    // level{T}.dat     T + 1    1                1 ("sfx4 - n")
    // levelb.dat       8        1                1 ("sfx4 - n")
    // l{T}_em.dat      T + 1    950              80 ("sfx4 - n")
    // map{T}_{S}.dat   10       see MapMember                          60 + 10 * T + S
    // track{N}.cda                               see TrackMember
    // hi_gfx.dat, con_gfx.dat, invaders.dat and tracks 18 and 20: no scene asks for them, they are not kept.
    // Sprites take their members in the order the file gives them, sounds likewise, in their own member space.
    public static class Library
    {
        // The extractor's unlock key is not part of this repository: this is the placeholder the first commit passes
        // (onExitFrame), so the extractor's check refuses it and nothing is extracted.
        private const string ExtractorKey = "EXTRACTOR_KEY_PLACEHOLDER";

        // GetSound has no library number: all sounds share one member space, kept as library 0.
        private const int SoundLibrary = 0;

        private static Sprite missing;

        public static IList<Asset> Extract(string fileName, ref IList<string> errors)
        {
            IList<Asset> assets = Program.StartExtractor(ExtractorKey, fileName, ref errors);
            Store(fileName, assets);
            return assets;
        }

        // Puts a file's assets under their members; what the library held before stays, unless a member is given anew.
        public static void Store(string fileName, IList<Asset> assets)
        {
            int[] place = Place(fileName);
            if (place == null)
            {
                return;
            }
            int library = place[0];
            int sprite = 0;
            int sound = place[2];
            foreach (Asset asset in assets)
            {
                string name = asset.FileName ?? "";
                if (name.EndsWith(".txt"))
                {
                    Members(library)[place[3]] = asset;
                }
                else if (name.EndsWith(".wav"))
                {
                    Members(SoundLibrary)[sound] = asset;
                    sound++;
                }
                else
                {
                    Members(library)[fileName.StartsWith("map") ? MapMember(fileName, sprite) : place[1] + sprite] = asset;
                    sprite++;
                }
            }
        }

        // A member that no file gave is blank (the scenes read its size).
        public static Sprite GetSpriteFromLibMem(int libraryNr, int memberNr)
        {
            Asset asset;
            if (Members(libraryNr).TryGetValue(memberNr, out asset) && asset.SpriteData != null)
            {
                return asset.SpriteData;
            }
            if (missing == null)
            {
                missing = Blank(1, 1, "missing");
            }
            return missing;
        }

        public static AudioClip GetSound(int memberNr)
        {
            Asset asset;
            return Members(SoundLibrary).TryGetValue(memberNr, out asset) ? asset.AudioData : null;
        }

        public static string GetTextFromLib(int memberNr, int libraryNr)
        {
            Asset asset;
            if (Members(libraryNr).TryGetValue(memberNr, out asset) && asset.TextData != null)
            {
                return asset.TextData;
            }
            return "";
        }

        private static Dictionary<int, Asset> Members(int library)
        {
            Dictionary<int, Asset> members;
            if (!AssetLibrary.dctAssets.TryGetValue(library, out members))
            {
                members = library == 1 ? OwnCast() : library == 10 ? BossStages() : new Dictionary<int, Asset>();
                AssetLibrary.dctAssets[library] = members;
            }
            return members;
        }

        // { library, first sprite member, first sound member, text member }; null: not kept.
        private static int[] Place(string fileName)
        {
            switch (fileName)
            {
                case "zentevik.rtf": return new[] { 14, 1, 123, 0 };
                case "factory.rtf": return new[] { 14, 51, 124, 0 };
                case "int_gfx.dat": return new[] { 11, 1, 0, 0 };
                case "tit_gfx.dat": return new[] { 15, 1, 0, 0 };
                case "go_gfx.dat": return new[] { 13, 1, 0, 0 };
                case "cr_gfx.dat": return new[] { 16, 1, 0, 241 };
                case "treas1.dat": return new[] { 9, 1, 0, 0 };
                case "levelb.dat": return new[] { 8, 1, 1, 0 };
            }
            Match match = Regex.Match(fileName, @"^level([1-6])\.dat$");
            if (match.Success)
            {
                return new[] { Number(match, 1) + 1, 1, 1, 0 };
            }
            match = Regex.Match(fileName, @"^l([1-6])_em\.dat$");
            if (match.Success)
            {
                return new[] { Number(match, 1) + 1, 950, 80, 0 };
            }
            match = Regex.Match(fileName, @"^intro([1-6])\.dat$");
            if (match.Success)
            {
                return new[] { 11, 100 * Number(match, 1) + 11, 0, 0 };
            }
            match = Regex.Match(fileName, @"^map([1-7])_([1-5])\.dat$");
            if (match.Success)
            {
                return new[] { 10, 0, 0, 60 + 10 * Number(match, 1) + Number(match, 2) };
            }
            match = Regex.Match(fileName, @"^track(\d+)\.cda$");
            if (match.Success && TrackMember(Number(match, 1)) > 0)
            {
                return new[] { SoundLibrary, 0, TrackMember(Number(match, 1)), 0 };
            }
            return null;
        }

        private static int Number(Match match, int group)
        {
            return int.Parse(match.Groups[group].Value);
        }

        // Map: img_1 the map of tower T (member T), img_2-4 the names of stages 1-3 (54 + S), img_5 the tower's name
        // (48 + T), then the flag's frames (7 + 7 * (T - 1) on).
        private static int MapMember(string fileName, int sprite)
        {
            int tower = fileName[3] - '0';
            int[] members = { tower, 55, 56, 57, 48 + tower };
            return sprite < members.Length ? members[sprite] : 7 * tower + sprite - members.Length;
        }

        // The tower tunes (tracks 3-15) as StatusBar.MemberNr has them, the others as the scenes that extract them play
        // them; 0: no scene plays it.
        private static int TrackMember(int track)
        {
            if (track >= 3 && track <= 15)
            {
                return 122 + track;
            }
            switch (track)
            {
                case 2: return 115;  // GameIntro, MainMenu
                case 16: return 119; // Credits
                case 17: return 117; // stage complete
                case 19: return 116; // Treasure
                case 21: return 120; // GameOver
                case 22: return 122; // Map
                case 23: return 108; // IntroSequence
            }
            return 0;
        }

        // Library 1, the remake's own cast, which no disc file fills.
        private static Dictionary<int, Asset> OwnCast()
        {
            // placeholder: the remake's own art is not in the repository. Blank sprites for the members the scenes ask
            // of library 1 (21-110): 26 the full-screen fade sheet, 27 the default of Functions.CreateGameObject.
            Dictionary<int, Asset> cast = new Dictionary<int, Asset>();
            for (int member = 21; member <= 110; member++)
            {
                string name = "placeholder " + member;
                cast[member] = new Asset(name, member == 26 ? Blank(384, 280, name) : Blank(16, 16, name));
            }
            // The tile data that parseTileData reads (text member 250 + tower) for the towers that can be played.
            string tiles = Resource("TileData.txt");
            cast[251] = new Asset("tiles1.txt", tiles);
            cast[257] = new Asset("tiles7.txt", tiles);
            return cast;
        }

        // The level text of the boss stage of the tower that can be played (1), which no map file gives.
        private static Dictionary<int, Asset> BossStages()
        {
            return new Dictionary<int, Asset> { { 60 + 10 * 1 + 4, new Asset("map1_4.txt", Resource("BossLevel1.txt")) } };
        }

        private static string Resource(string name)
        {
            using (Stream stream = typeof(Library).Assembly.GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        private static Sprite Blank(int width, int height, string name)
        {
            Texture2D texture = new Texture2D(width, height);
            texture.SetPixels32(new Color32[width * height]); // all transparent
            texture.Apply();
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1);
            sprite.name = name;
            return sprite;
        }
    }
}
