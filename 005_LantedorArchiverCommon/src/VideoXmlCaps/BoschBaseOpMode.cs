using System;
using System.Collections.Generic;

namespace Lantedor.Archiver.Common.VideoXmlCaps
{
    /// <summary>
    /// Extension methods for BoschBaseOpModeType
    /// </summary>
    public static class BoschBaseOpModeTypeExt
    {
        /// <summary>
        /// Determines whether this resolution specification is less than 720p.
        /// </summary>
        public static bool IsLessThan720p(this BoschBaseOpModeType value)
        {
            // Ordering uses the position in the comparer's list, not the numeric enum value. Modes
            // missing from that list compare equal to everything, so they never count as below
            // 720p.
            var comparer = new BoschBaseOpModeTypeComparer();
            return comparer.Compare(value, BoschBaseOpModeType.Mode720PSKIP3) == -1;
        }

        /// <summary>
        /// Determines whether this resolution specification is <see cref="BoschBaseOpModeType.Mode720P60" />.
        /// </summary>
        public static bool IsHighFrameRate(this BoschBaseOpModeType value)
        {
            // Only this one mode counts as high frame rate. The other 720p modes do not.
            return value == BoschBaseOpModeType.Mode720P60;
        }
    }

    /// <summary>
    /// Tuple of stream1,stream2
    /// </summary>
    public class BaseOpModeTuple : IComparable<BaseOpModeTuple>
    {
        /// <summary>
        /// Gets the base op mode for stream1
        /// </summary>
        public BoschBaseOpModeType Stream1 { get; private set; }

        /// <summary>
        /// Gets the base op mode for stream2
        /// </summary>
        public BoschBaseOpModeType Stream2 { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseOpModeTuple" /> class.
        /// </summary>
        public BaseOpModeTuple(string tupple)
        {
            // The text must be two enum names or numbers separated by a comma, for example "1,2".
            // With fewer than two parts, the indexing throws. An undefined name makes Enum.Parse
            // throw.
            var vals = tupple.Split(',');
            Stream1 = (BoschBaseOpModeType)Enum.Parse(typeof(BoschBaseOpModeType), vals[0]);
            Stream2 = (BoschBaseOpModeType)Enum.Parse(typeof(BoschBaseOpModeType), vals[1]);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseOpModeTuple" /> class.
        /// </summary>
        public BaseOpModeTuple(BoschBaseOpModeType stream1, BoschBaseOpModeType stream2)
        {
            Stream1 = stream1;
            Stream2 = stream2;
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        public int CompareTo(BaseOpModeTuple other)
        {
            // Stream 1 decides the order, and stream 2 only breaks ties.
            var comparer = new BoschBaseOpModeTypeComparer();
            var result = comparer.Compare(Stream1, other.Stream1);
            if (result == 0)
            {
                result = comparer.Compare(Stream2, other.Stream2);
            }

            return result;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        public override string ToString()
        {
            // Writes the numeric enum values, not their names. Enum.Parse accepts this form, so
            // the constructor that takes a string can read it back.
            return string.Format("{0},{1}", (uint)Stream1, (uint)Stream2);
        }
    }

    /// <summary>
    /// Custom comparison of BoschBaseOpModeType
    /// </summary>
    public class BoschBaseOpModeTypeComparer : IComparer<BoschBaseOpModeType>
    {
        /// <summary>
        /// The order of this list defines the ranking from lowest to highest. Inserting a mode in
        /// the wrong spot changes IsLessThan720p and the tuple sorting.
        /// </summary>
        private static BoschBaseOpModeType[] s_Order = new[]
        {
                BoschBaseOpModeType.ModeCopy, 
                BoschBaseOpModeType.ModeCompat, 
                BoschBaseOpModeType.ModeSD_Upright, 
                BoschBaseOpModeType.ModeSd, 
                BoschBaseOpModeType.ModeSD_D1_43, 
                BoschBaseOpModeType.ModeSD_DualROI, 
                BoschBaseOpModeType.ModeSD_ROI_PTZ, 
                BoschBaseOpModeType.Mode720PSKIP3, 
                BoschBaseOpModeType.Mode720PSKIP4, 
                BoschBaseOpModeType.Mode720P, 
                BoschBaseOpModeType.Mode720P60, 
                BoschBaseOpModeType.Mode1280x960, 
                BoschBaseOpModeType.Mode1440x1080, 
                BoschBaseOpModeType.Mode1080PSKIP7, 
                BoschBaseOpModeType.Mode1080P, 
                BoschBaseOpModeType.ModeHD_5MP
        };

        /// <summary>
        /// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
        /// </summary>
        public int Compare(BoschBaseOpModeType x, BoschBaseOpModeType y)
        {
            // Whichever of x or y shows up first in the list is the smaller one. Only -1, 0 or 1
            // is ever returned.
            foreach (var item in s_Order)
            {
                if (item == x && item == y)
                {
                    return 0;
                }

                if (item == x)
                {
                    return -1;
                }

                if (item == y)
                {
                    return 1;
                }
            }

            // This is reached when neither value is in the list. An unlisted value compared with a
            // listed one still returns from inside the loop.
            return 0;
        }
    }
}
