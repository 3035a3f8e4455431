/*
 * Mutable record of a delay, a frame counter, a direction, a member range and a play flag.
 */
namespace ApprenticeCore
{
    public class IntroItem
    {
        public int Delay;
        public int FrameCount;
        public int Direction;
        public int MemberNr;
        public int StartMember;
        public int EndMember;
        public bool Play;
    }
}
