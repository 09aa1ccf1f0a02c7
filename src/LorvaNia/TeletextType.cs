/*
 * Names teletext page kinds by their numeric type code.
 */
namespace LorvaNia
{
    public enum TeletextType
    {
        /// <summary>
        /// Numbering starts at 1, so a zeroed value matches no member.
        /// </summary>
        InitialTTXPage = 1,
        TeletextSubtitlePage = 2,
        AditionalInformationPage = 3,
        ProgrameSchedulePage = 4,
        TeletextSubtitleHI = 5
    }
 }
