namespace LorvaNia
{
  /// <summary>
  /// Zapusana enumeracija koja prikazuje sva dozovljena video stanja
  /// u parseru
  /// </summary>
  public enum video_track_enum_t
  {
    /// <summary>
    /// Each member reuses its StreamType value, so the two enums convert by plain cast.
    /// </summary>
    VID_TRCK_MPEG1 = StreamType.VideoMpeg1,
    VID_TRCK_MPEG2 = StreamType.VideoMpeg2,
    VID_TRCK_H264 = StreamType.VIdeoH264,
    VID_TRCK_H265 = StreamType.VIdeoH265,
  }
}
