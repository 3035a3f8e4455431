/*
 * Groups an end point, a vertical speed, four continue/hit flags and two integer fields, and
 * ToString prints all nine values on one line.
 */
namespace ApprenticeCore
{
    public class Feeler
    {
        public decimal endX;
        public decimal endY;
        public bool doContinue;
        public bool hitPlatform;
        public bool hitCeiling;
        public decimal speedY;
        public int onMPnr;
        public bool hasHitWall;
        public int cameFrom;

        public override string ToString()
        {
            // The two end coordinates share one comma group, then three flags, the speed, onMPnr,
            // and finally the wall flag and cameFrom joined by a slash.
            return string.Format("{0},{1} {2},{3},{4} {5} {6} {7}/{8}",
                this.endX,
                this.endY,
                this.doContinue,
                this.hitPlatform,
                this.hitCeiling,
                this.speedY,
                this.onMPnr,
                this.hasHitWall,
                this.cameFrom);
        }
    }
}
