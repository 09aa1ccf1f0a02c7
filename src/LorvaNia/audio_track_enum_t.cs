namespace LorvaNia
{
  /// <summary>
  /// Zapisana enumeracija koja prikazuje sve dozovljene audio stanje
  /// u parseru
  /// </summary>
  public enum audio_track_enum_t
  {
    /// <summary>
    /// Members take their StreamType values, so casting between the two keeps the same number;
    /// changing StreamType changes these too.
    /// </summary>
    AUD_TRCK_MPEG1 = StreamType.AudioMpeg1,
    AUD_TRCK_MPEG2 = StreamType.AudioMpeg2,
    AUD_TRCK_DOLBY = StreamType.AudioDolby,
    AUD_TRCK_AAC_LATM = StreamType.AudioMpeg4LATMAAC,
    AUD_TRCK_AAC_ADTS = StreamType.AudioMpeg2ADTSAAC
  }
}
