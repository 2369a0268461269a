namespace LanveTec.ChemScript17
{
    /// <summary>
    /// Lists stereo bond drawing codes as integers, several names sharing another member's value.
    /// </summary>
    public enum GStereoCode
    {
        GSTER_NONE = 0,
        GSTER_UP = 1,
        GSTER_DOWN = 2,
        GSTER_EITHER = 3,
        GSTER_RECTANGHASH = 4,
        GSTER_RECTANGSOLID = 5,
        GSTER_WEDGEHOLLOW = 6,
        GSTER_LINEDASH = 7,
        GSTER_SCHEMATICDASH = 8,
        GSTER_WAVYCUT = 9,
        /// <summary>
        /// These, and GSTER_TOTAL, reuse values 3, 1 and 2, so each compares equal to EITHER, UP or
        /// DOWN.
        /// </summary>
        GSTER_LINEWAVY = 3,
        GSTER_WEDGESOLID = 1,
        GSTER_WEDGEHASH = 2,
        GSTER_TOTAL = 3
    }
}
