/*
 * Holds one disc sector split into sync field, header, subheader and data block, and builds text
 * labels from the subheader. Both properties read SubHeader.Submode.CodingData, so they throw
 * NullReferenceException when any of those is unset.
 */
namespace FileExtractor
{
public class Sector
{
    public byte[] SyncField;
    public byte[] Header;
    public SubHeader SubHeader;
    public byte[] DataBlock;

    public string AudioFormat
    {
        get 
        {
            // Bits per sample is 4 * (1 + BitsPerSample), giving 4 or 8, and frequency is 18.9 *
            // (2 - SampleFrequency), giving 37.8 or 18.9, printed with at most one decimal in the
            // current culture. File 1, channel 0, both fields 0, mono yields
            // "f1_c0_bps4_sf37.8kHz_mono".
            return string.Format("f{0}_c{1}_bps{2}_sf{3,3:##.#}kHz_{4}"
                ,SubHeader.FileNr
                ,SubHeader.ChannelNr
                ,(4 * (1 + SubHeader.Submode.CodingData.BitsPerSample))
                ,(18.9 * (2 - SubHeader.Submode.CodingData.SampleFrequency))
                ,SubHeader.Submode.CodingData.MonoStereo == 1 ? "stereo" : "mono");
        }
    }

    public string VideoFormat
    {
        get 
        {
            string video = "";
            // Codings 9 to 15 all become "RES"; any value above 15 leaves the name empty, giving
            // for example "f2_c1_".
            switch(SubHeader.Submode.CodingData.Coding)
            {
                case 0:
                    video = "CLUT4";
                    break;
                case 1:
                    video = "CLUT7";
                    break;
                case 2:
                    video = "CLUT8";
                    break;
                case 3:
                    video = "RL3";
                    break;
                case 4:
                    video = "RL7";
                    break;
                case 5:
                    video = "DYUV";
                    break;
                case 6:
                    video = "RGB555L";
                    break;
                case 7:
                    video = "RGB555U";
                    break;
                case 8:
                    video = "QHY";
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    video = "RES";
                    break;
            }

            return string.Format("f{0}_c{1}_{2}"
                ,SubHeader.FileNr
                ,SubHeader.ChannelNr
                ,video
                );
        }
    }
}
}
