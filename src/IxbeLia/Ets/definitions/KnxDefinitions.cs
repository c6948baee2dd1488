/*
 * Numeric codes for KNX access modes and datapoint types, with each enum backed by int.
 */
namespace IxbeLia.Ets.definitions
{
    // ----------------------------------------------------------------------------

    // ----------------------------------------------------------------------------
    public enum AccessType : int
    {
        AT_eUndefined = 0,
        AT_eRead = 1,
        AT_eWrite = 2,
        /// <summary>
        /// Read 1 and write 2 combine bitwise into 3.
        /// </summary>
        AT_eReadWrite = 3
    }
    // ----------------------------------------------------------------------------
    public enum KnxType : int
    {
        KNX_enot_used = 0,
        KNX_eDPT1 = 1,
        KNX_eDPT2 = 2,
        KNX_eDPT3 = 3,
        KNX_eDPT4 = 4,
        /// <summary>
        /// The low byte holds 5 like the other DPT5 entries, and multiples of 256 tell the variants
        /// apart, e.g. 5 + 256*3 = 773, and 773 &amp; 0xFF = 5.
        /// </summary>
        KNX_eDPT5_100 = 5 + 256 * 1,
        KNX_eDPT5_360 = 5 + 256 * 3,
        KNX_eDPT5_255 = 5 + 256 * 4,
        KNX_eDPT6 = 6,
        KNX_eDPT7 = 7,
        KNX_eDPT8 = 8,
        KNX_eDPT9 = 9,
        KNX_eDPT10 = 10,
        KNX_eDPT11 = 11,
        KNX_eDPT12 = 12,
        KNX_eDPT13 = 13,
        KNX_eDPT14 = 14,
        KNX_eDPT16 = 16,
        KNX_eDPT17 = 17,
        KNX_eDPT18 = 18,
        KNX_eDPT19 = 19,
        KNX_eDPT20 = 20,
        KNX_eDPT232 = 232,
    }
}
