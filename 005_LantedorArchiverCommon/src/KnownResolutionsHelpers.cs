/*
 * Maps two frame sizes, one given as x/y and one as xp/yp, plus a crop flag and a signal rate, to
 * a KnownResolutions value. Fixed size pairs are tested in order and the first match wins. The
 * signal rate decides which of the two pairs is actually checked.
 */
using Lantedor.Sentinel.Common.Config.Enumerations;

namespace Lantedor.Archiver.Common
{
    /// <summary>
    /// Useful functions to work with know resolutions
    /// </summary>
    public static class KnownResolutionsHelpers
    {
        public static KnownResolutions GetKnownResolution(int x, int y, int xp, int yp, bool crop, VideoSignalRate videoSignalRate)
        {
            // Unknown is returned when all four sizes are zero or when no branch matches.
            KnownResolutions resolution = KnownResolutions.Unknown;

            if (x != 0 || y != 0 || xp != 0 || yp != 0)
            {
                bool NTSC = videoSignalRate == VideoSignalRate.NTSC;
                bool PAL = videoSignalRate == VideoSignalRate.PAL;
                bool isYZero = x == 0 && y == 0;
                bool isYpZero = xp == 0 && yp == 0;

                // Under PAL the x/y pair is skipped, under NTSC the xp/yp pair is skipped, and an
                // all-zero pair is skipped too; with any other signal rate both pairs must match.
                bool equalYVsize = PAL || isYZero;
                bool equalYpVsize = NTSC || isYpZero;

                // Example: NTSC with x=352, y=240 and xp=yp=0 fails QCif and HalfCif on the x/y
                // test, then matches Cif because the xp/yp side is skipped under NTSC.
                if ((equalYVsize || (x == 176 && y == 120)) && (equalYpVsize || (xp == 176 && yp == 144)))
                {
                    resolution = KnownResolutions.QCif;
                }
                else if ((equalYVsize || (x == 176 && y == 240)) && (equalYpVsize || (xp == 176 && yp == 288)))
                {
                    resolution = KnownResolutions.HalfCif;
                }
                else if ((equalYVsize || (x == 352 && y == 240)) && (equalYpVsize || (xp == 352 && yp == 288)))
                {
                    resolution = KnownResolutions.Cif;
                }
                else if ((equalYVsize || (x == 704 && y == 240) && crop == false) && (equalYpVsize || (xp == 704 && yp == 288) && crop == false))
                {
                    resolution = KnownResolutions.TwoCif;
                }
                else if ((equalYVsize || (x == 352 && y == 384)) && (equalYpVsize || (xp == 352 && yp == 480)))
                {
                    // A second size pair, 352 by 384 with 352 by 480, also yields TwoCif.
                    resolution = KnownResolutions.TwoCif;
                }
                else if ((equalYVsize || (x == 704 && y == 240) && crop == true) && (equalYpVsize || (xp == 704 && yp == 288) && crop == true))
                {
                    // 704 by 240 reaches this branch only with crop true, because crop false was
                    // already taken by the TwoCif branch above.
                    resolution = KnownResolutions.TwoCifHorizontal;
                }
                else if ((equalYVsize || (x == 352 && y == 480)) && (equalYpVsize || (xp == 352 && yp == 576)))
                {
                    resolution = KnownResolutions.TwoCifVertical;
                }
                else if ((equalYVsize || (x == 704 && y == 480) && crop == true) && (equalYpVsize || (xp == 704 && yp == 576) && crop == true))
                {
                    // For 704 by 480, crop true gives TwoCifExp here and crop false falls through
                    // to FourCif below.
                    resolution = KnownResolutions.TwoCifExp;
                }
                else if ((equalYVsize || (x == 704 && y == 480) && crop == false) && (equalYpVsize || (xp == 704 && yp == 576) && crop == false))
                {
                    resolution = KnownResolutions.FourCif;
                }
                else if ((equalYVsize || (x == 480 && y == 480)) && (equalYpVsize || (xp == 480 && yp == 576)))
                {
                    resolution = KnownResolutions.TwoThirdD1;
                }
                else if ((equalYVsize || (x == 528 && y == 480)) && (equalYpVsize || (xp == 528 && yp == 576)))
                {
                    resolution = KnownResolutions.ThreeQuarterD1;
                }
                else if ((equalYVsize || (x == 720 && y == 480)) && (equalYpVsize || (xp == 720 && yp == 576)))
                {
                    resolution = KnownResolutions.D1;
                }
                else if ((equalYVsize || (x == 640 && y == 480)) && (equalYpVsize || (xp == 640 && yp == 480)))
                {
                    // Vga uses 640 by 480 on both sides, so under NTSC the x/y pair must be 640 by
                    // 480 and under PAL the xp/yp pair must be.
                    resolution = KnownResolutions.Vga;
                }
            }

            return resolution;
        }
    }
}
