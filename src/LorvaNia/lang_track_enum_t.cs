namespace LorvaNia
{
  /// <summary>
  /// Zapusana enumeracija koji prikazuje sva dozovljena jezicka stanja
  /// u parseru
  /// </summary>
  public enum lang_track_enum_t
  {
    /// <summary>
    /// The explicit zero and one must stay equal to what the native parser uses.
    /// </summary>
    LANGTRACK_AUDIO = 0,
    LANGTRACK_SUBTITLE = 1
  }
}
