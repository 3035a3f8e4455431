using UnityEngine;

namespace FileExtractor
{
public class SubHeader
{
    public int FileNr;
    public int ChannelNr;
    public Submode Submode;
}

public class Submode
{
    public byte EOF;
    public byte RT;
    public byte F;
    public byte T;
    public byte D;
    public byte A;
    public byte V;
    public byte EOR;
    public CodingData CodingData;
}
public class CodingData
{
    public byte ASCF;
    public byte EOLF;
    public byte Resolution;
    public byte Coding;
    public byte Emphasis;
    public byte BitsPerSample;
    public byte SampleFrequency;
    public byte MonoStereo;
    public string Extra_SoundLevel
    {
        get { return GetSoundLevel(); }
    }

    private string GetSoundLevel()
    {
        // Sound Level A (96 kHz) ; Sample frequency = 0 / Bits per sample = 1
        // Sound Level B (128 kHz) ; Sample frequency = 0 / Bits per sample = 0
        // Sound Level C (192 Khz) ; Sample frequency = 1 / Bits per sample = 0
        if (BitsPerSample == 1 && SampleFrequency == 0)
            return "A";

        if (BitsPerSample == 0 && SampleFrequency == 0)
            return "B";

        if (BitsPerSample == 0 && SampleFrequency == 1)
            return "C";

        // Sound Level D (???? kHz) ; Sample frequency = 1 / Bits per sample = 1
        return "D";
    }
}
}
