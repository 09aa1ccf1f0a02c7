namespace LorvaNia
{
  /// <summary>
  /// Zapisana enumeracija koja prikazuje moguće vrednosti u 
  /// ts_structure struktura
  /// </summary>
  public enum ts_structure_enum_t
  {
    /// <summary>
    /// Implicit values from zero, so the order must match the native enum carried in
    /// parser_TsStructure.
    /// </summary>
    TS_STANDARD,
    TS_TIMECODE,
    TS_OVERRTP
  }
}
