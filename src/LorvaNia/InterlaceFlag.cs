/*
 * Lists the interlace orders and repeat patterns a video field can report.
 */
namespace LorvaNia
{
    public enum InterlaceFlag
    {
        /// <summary>
        /// Implicit values run from 0 to 9 in order, so a zeroed value reads as Unknown.
        /// </summary>
        Unknown,
        Progressive,
        TopFirst,
        BottomFirst,
        TopBottomRep,
        BottomTopRep,
        TopBottomTopRep,
        BottomTopBottomRep,
        FrameDoubling,
        FrameTripling
    };
}
