/*
 * Names stream kinds by numeric code, and the audio and video track enums reuse these values.
 */
namespace LorvaNia
{
    public enum StreamType
    {
        /// <summary>
        /// The values are the decimal stream_type codes of an MPEG-2 transport stream, so 27 is
        /// 0x1B and 36 is 0x24.
        /// </summary>
        VideoMpeg1 = 1,
        VideoMpeg2 = 2,
        VIdeoH264 = 27,
        VIdeoH265 = 36,

        AudioMpeg1 = 3,
        AudioMpeg2 = 4,
        AudioMpeg4LATMAAC = 17,
        AudioMpeg2ADTSAAC = 15,
        AudioDolby = 129,

        /// <summary>
        /// These exceed one byte, so they cannot collide with the standard codes above.
        /// </summary>
        PrivateDvbSub = 34817,
        PrivateTTXSub = 34818,
        PrivateTTXPage = 34819
    };
}
