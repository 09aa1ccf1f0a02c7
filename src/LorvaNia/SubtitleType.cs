/*
 * Names subtitle kinds by the numeric type a subtitle descriptor carries.
 */
namespace LorvaNia
{
    public enum SubtitleType
    {
        EBUTeletext = 1,
        EBUAsocTeletext = 2,

        /// <summary>
        /// In hex these are 0x10 to 0x14, and the HI group below is 0x20 to 0x23.
        /// </summary>
        DVB_NoAr = 16,
        DVB_4_3 = 17,
        DVB_16_9 = 18,
        DVB_2_21 = 19,
        DVB_HD = 20,

        DVB_HI_NoAr = 32,
        DVB_HI_4_3 = 33,
        DVB_HI_16_9 = 34,
        DVB_HI_2_21 = 35
    }
}
