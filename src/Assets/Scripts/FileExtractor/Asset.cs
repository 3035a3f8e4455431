/*
 * Holds one named asset; each filling constructor sets FileName and exactly one of sprite, text or
 * audio, leaving the other two null.
 */
using UnityEngine;

namespace FileExtractor
{
public class Asset
{
    public string FileName;
    public Sprite SpriteData;
    public string TextData;
    public AudioClip AudioData;
    public Asset() { }
    public Asset(string fileName, Sprite sprite)
    {
        SpriteData = sprite;
        FileName = fileName;
    }

    public Asset(string fileName, string text)
    {
        TextData = text;
        FileName = fileName;
    }

    public Asset(string fileName, AudioClip audio)
    {
        AudioData = audio;
        FileName = fileName;
    }
}
}
