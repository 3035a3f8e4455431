/*
 * Static helpers for scene flow and global setup: loading key settings from .ini files, writing
 * styled text into UI labels under the main camera, mapping numbered frames to Unity scenes,
 * fixing the frame rate, resetting shared state, creating sorted sprite objects and picking tower
 * music. The helpers keep no state of their own; they read and write Globals, Constants.Keys,
 * StatusBar and Library. getTowerStageMusic depends on the tower and stage already set in Globals.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;
using System;
using UnityEngine.UI;

namespace ApprenticeCore
{
    public class Functions
    {
        /// <summary>
        /// Parses every .ini file in the process's working directory, then copies each key into
        /// Constants.Keys. Files are applied in the order Directory.GetFiles returns them, which is
        /// not guaranteed to be sorted. With no .ini files nothing changes.
        /// </summary>
        public static void ReadIniFiles()
        {
            IList<Ini> inis = new List<Ini>();
            IList<string> iniFiles = Directory.GetFiles(Environment.CurrentDirectory, "*.ini");
            if (iniFiles.Count > 0)
            {
                foreach (string file in iniFiles)
                {
                    inis.Add(Parser.ParseIniFile(file));
                }
            }
            foreach (Ini ini in inis)
            {
                foreach (string key in ini.keys)
                {
                    Constants.Keys.SetKey(key, ini.Get(key));
                }
            }
        }

        public static void SetText(string objectName, string text)
        {
            // Only Text components in children of the main camera are searched, and
            // GetComponentsInChildren skips inactive ones by default; if no name matches, the call
            // does nothing.
            IList<Text> objTexts = Camera.main.GetComponentsInChildren<Text>();
            string color = "FFFFFF";
            for (int i = 0; i < objTexts.Count; i += 1)
            {
                if (objTexts[i].name == objectName)
                {
                    // Wraps the text in a white rich-text color tag and applies a fixed size and
                    // spacing to the first matching label only.
                    text = string.Format("<color=#{0}>{1}</color>", color, text);
                    objTexts[i].text = text;
                    objTexts[i].fontSize = 10;
                    objTexts[i].lineSpacing = 0.8f;
                    return;
                }
            }
        }

        public static void GotoFrame(int frameNr)
        {
            Debug.Log("Go to frame " + frameNr);
            // Frame numbers without a case, such as 1 or 9, are ignored and no scene loads.
            switch (frameNr)
            {
                case 2: SceneManager.LoadScene("S02Zentevik"); break;
                case 3: SceneManager.LoadScene("S03Factory"); break;
                case 4: SceneManager.LoadScene("S04GameIntro"); break;
                case 5: SceneManager.LoadScene("S05MainMenu"); break;
                case 6: SceneManager.LoadScene("S06Initialize"); break;
                case 7: SceneManager.LoadScene("S07IntroSequence"); break;
                case 8: SceneManager.LoadScene("S08Map"); break;
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                    // Frames 10 to 14 share one scene. Inside that scene, only the next frame is
                    // set and the current frame is left untouched. From elsewhere, GotoFrame(12)
                    // called from S08Map resets the current frame to 0, sets the next frame to 12
                    // and loads the scene.
                    if (SceneManager.GetActiveScene().name == "S10_14MainGame")
                    {
                        Globals.MainGameFrameNrNext = frameNr;
                    }
                    else
                    {
                        Globals.MainGameFrameNrCurr = 0;
                        Globals.MainGameFrameNrNext = frameNr;
                        SceneManager.LoadScene("S10_14MainGame");
                    }
                    break;
                case 15: SceneManager.LoadScene("S15Treasure"); break;
                case 16: SceneManager.LoadScene("S16StartDream"); break;
                case 17: SceneManager.LoadScene("S17GameOver"); break;
                case 18: SceneManager.LoadScene("S18GameWon"); break;
                case 19: SceneManager.LoadScene("S19HighScore"); break;
                case 20: SceneManager.LoadScene("S20Credits"); break;
                default: break;
            }
        }

        public static void SetFrameTempo()
        {
            // A fixedDeltaTime of 0.02 seconds equals 1/50, so physics steps at the same 50 per
            // second as the target render rate.
            Application.targetFrameRate = 50;
            Time.fixedDeltaTime = 0.02f;
        }

        public static void ClearGlobals()
        {
            Globals.Clear();
            Marvin.Clear();
            StatusBar.Clear();
        }

        public static GameObject CreateGameObject(int spriteNum)
        {
            GameObject gameObject = new GameObject("Sprite" + spriteNum);
            gameObject.AddComponent<SpriteRenderer>();
            SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            // The sorting order equals the sprite number, so higher-numbered sprites draw above
            // lower ones. Each object starts with library 1, member 27 as its sprite and the same
            // position and scale.
            spriteRenderer.sortingOrder = spriteNum;
            spriteRenderer.sprite = Library.GetSpriteFromLibMem(1, 27);
            gameObject.transform.position = new Vector3(192, 140, 0);
            gameObject.transform.localScale = new Vector3(100, 100, 0);
            return gameObject;
        }

        public class Sound
        {
            /// <summary>
            /// Returns a dictionary with keys memNr and cdaNr for the current tower and stage in
            /// Globals. Towers 1 to 6 pick a separate pair for stage 4, and tower 7 ignores the
            /// stage. Any other tower yields an empty dictionary, where reading either key throws
            /// KeyNotFoundException.
            /// </summary>
            public static Dictionary<string, int> getTowerStageMusic()
            {
                int tower = Globals.LDtower;
                int stage = Globals.LDstage;
                Dictionary<string, int> towerMusic = new Dictionary<string, int>();
                if (tower == 1)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE2_G); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER1_10); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE1); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER1_17); }
                }
                else if (tower == 2)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE2_S); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER2_1); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE2_A); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER2_18); }
                }
                else if (tower == 3)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE3_C); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER3_23); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE3_F); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER3_19); }
                }
                else if (tower == 4)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE3_S); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER4_31); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE4); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER4_24); }
                }
                else if (tower == 5)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE5_G); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER5_39); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE4_G); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER5_32); }
                }
                else if (tower == 6)
                {
                    if (stage == 4) { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE5_S); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER6_46); }
                    else { towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE4_S); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER6_40); }
                }
                else if (tower == 7)
                {
                    towerMusic.Add("memNr", (int)StatusBar.MemberNr.MUS_TE5_F); towerMusic.Add("cdaNr", (int)StatusBar.CD_A_Nr.MUSIC_TOWER7); // last level of last tower
                }
                return towerMusic;
            }
        }
    }
}
