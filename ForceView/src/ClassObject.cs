/*
 * Maps inspection classifications to display names and colors. ClassObject pairs a Classification
 * with a name and returns that name from ToString, so a list control bound to instances shows the
 * name. The static GetClassColor overloads turn a classification, given as the enum or as a raw
 * int, into its ClassificationColors entry.
 */
using System.Drawing;
using Talrenix.Imaging;

namespace ForceView
{
    public class ClassObject
    {
        /// <summary>
        /// Values run from 0 to 15 without gaps. The int overload of GetClassColor casts straight
        /// into this enum, so stored numbers depend on these assignments staying as they are.
        /// </summary>
        public enum Classification {

            None = 0,
            Good = 1,
            Bad = 2,
            Headroom = 3,
            MissingStrand1 = 4,
            MissingStrand2 = 5,
            MissingStrand3 = 6,
            MissingStrand4 = 7,
            HI_Insul_15 = 8,
            HI_Insul_25 = 9,
            HI_Insul_50 = 10,
            NoStrip = 11,
            Other1 = 12,
            Other2 = 13,
            Deleted = 14,
	        /// <summary>
	        /// Classes follows Deleted and has no case in GetClassColor, so it gets the None color.
	        /// </summary>
	        Classes = 15
        }

        public string ClassName { get; private set; }
        public Classification ClassID { get; private set; }
        /// <summary>
        /// Always refers back to this same instance, because the constructor assigns it from this.
        /// </summary>
        public ClassObject ClassObj { get; private set; }

        public override string ToString()
        {
            return ClassName;
        }

        public ClassObject(string name, ClassObject.Classification value)
        {
            ClassName = name;
            ClassID = value;
            ClassObj = this;
        }

        #region Static Methods

        /// <summary>
        /// The cast does no range check. An integer with no named value, such as 99, reaches the
        /// default case and returns the None color.
        /// </summary>
        public static Color GetClassColor(int classID)
        {
            return GetClassColor((Classification)classID);
        }
        public static Color GetClassColor(Classification classID)
        {
            // Every named value except None and Classes has its own case. Those two, and any
            // unnamed value, share the default.
            switch (classID)
            {
                case Classification.Bad:
                    return ClassificationColors.Bad;
                case Classification.Good:
                    return ClassificationColors.Good;
                case Classification.Headroom:
                    return ClassificationColors.Headroom;
                case Classification.HI_Insul_15:
                    return ClassificationColors.HI_Insul_15;
                case Classification.HI_Insul_25:
                    return ClassificationColors.HI_Insul_25;
                case Classification.HI_Insul_50:
                    return ClassificationColors.HI_Insul_50;
                case Classification.NoStrip:
                    return ClassificationColors.No_Strip;
                case Classification.Other1:
                    return ClassificationColors.Other1;
                case Classification.Other2:
                    return ClassificationColors.Other2;
                case Classification.MissingStrand1:
                    return ClassificationColors.MissingStrands_1;
                case Classification.MissingStrand2:
                    return ClassificationColors.MissingStrands_2;
                case Classification.MissingStrand3:
                    return ClassificationColors.MissingStrands_3;
                case Classification.MissingStrand4:
                    return ClassificationColors.MissingStrands_4;
                case Classification.Deleted:
                    return ClassificationColors.Deleted;
                default:
                    return ClassificationColors.None;
            }
        }
        #endregion
    }
}
