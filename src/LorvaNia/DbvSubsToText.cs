/*
 * Declares the managed layouts and the COM interface through which a native transport-stream
 * parser is driven and read. The interface picks a source (a file path, a UDP address pair with
 * network index and port, or HTTP request parts), parses it, and then answers indexed queries
 * about programs, streams, descriptors and timing. The structs are sequential, ANSI-string layouts
 * that the getters fill through ref parameters, so field order, types and sizes must match the
 * native definitions exactly.
 */
using System.Runtime.InteropServices;

namespace LorvaNia {
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_TsStructure {
    /// <summary>
    /// The enum's underlying type is int, so this field marshals as four bytes ahead of packet_len.
    /// </summary>
    public ts_structure_enum_t type;
    public int packet_len;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct service_list_desc {
    public ushort service_id;
    public byte service_type;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct network_name_desc {
    /// <summary>
    /// Inline fixed buffer of 255 characters, including the terminating null, so at most 254
    /// characters of name fit.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
    public string network_name;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_StreamInfo {
    public ushort StreamType;
    public ushort PID;
    /// <summary>
    /// Marshalled as a four-byte Win32 BOOL, where any nonzero value reads as true; a one-byte bool
    /// here would shift every later field.
    /// </summary>
    [MarshalAs(UnmanagedType.Bool)]
    public bool isPESSupported;
    /// <summary>
    /// Four-byte inline buffer: three characters plus the terminating null.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
    public string Language;
    public int SubtitlingDescCount;
    public int TeletextDescCount;
    public ushort PCR_PID;
    [MarshalAs(UnmanagedType.Bool)]
    public bool dataOK;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_SubtitleDesc {
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
    public string Language;
    public ushort Type;
    public ushort CompositionPageId;
    public ushort AncillaryPageId;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_TeletextDesc {
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
    public string Language;
    public ushort Type;
    public byte MagazineNumber;
    public byte PageNumber;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_VideoInfo {
    public int Width;
    public int Height;
    public uint ARorPARx;
    public uint ARorPARy;
    public byte Afd;
    /// <summary>
    /// With default packing this long is aligned to 8: Width 0, Height 4, ARorPARx 8, ARorPARy 12,
    /// Afd 16, then padding up to offset 24.
    /// </summary>
    public long AvgTimePerFrameNom;
    public long AvgTimePerFrameDenom;
    public uint Profile;
    public uint Level;
    public uint Bitrate;
    public ushort InterlacedIndicator;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct parser_AudioInfo {
    public ushort ChannelCount;
    public ushort MpegLayer;
    public ushort MpegVersion;
    public uint SampFrequency;
    public uint Bitrate;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct dvb_display_definition {
    public int display_width;
    public int display_height;
    public int display_window_horizontal_position_minimum;
    public int display_window_horizontal_position_maximum;
    public int display_window_vertical_position_minimum;
    public int display_window_vertical_position_maximum;
    [MarshalAs(UnmanagedType.Bool)]
    public bool display_window_flag;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct terrestial_delivery_system_desc {
    public uint centre_frequency;
    public byte bandwidth;
    public byte priority;
    public byte time_scalling_indicator;
    public byte MPE_FEC_indicator;
    public byte constellation;
    public byte hierarchy_information;
    public byte code_rate_HP_stream;
    public byte code_rate_LP_stream;
    public byte guard_interval;
    public byte transmission_mode;
    public byte other_frequency_use;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct cable_delivery_system_desc {
    public uint frequency;
    /// <summary>
    /// Offsets: frequency 0, FEC_outer 4, modulation 5, two padding bytes, symbol_rate 8, FEC_inner
    /// 12, padded to a total size of 16.
    /// </summary>
    public byte FEC_outer;
    public byte modulation;
    public uint symbol_rate;
    public byte FEC_inner;
  }
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  public struct satellite_delivery_system_desc {
    public uint frequency;
    public ushort orbital_position;
    public byte west_east_flag;
    public byte polarization;
    public byte rolloff;
    public byte modulation_system;
    public byte modulation_type;
    /// <summary>
    /// Offsets: orbital_position 4, the four flag bytes at 6 to 9, modulation_type 10, one padding
    /// byte, then symbol_rate at 12 and FEC_inner at 16.
    /// </summary>
    public uint symbol_rate;
    public byte FEC_inner;
  }
  /// <summary>
  /// The Guid is the interface identity used when casting the native object; as an IUnknown-based
  /// interface, its methods occupy vtable slots in declaration order, so reordering them calls the
  /// wrong native function.
  /// </summary>
  [Guid("82421522-1E1A-15E0-6F02-A24BE1D71015")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDbvSubsToText {
    /// <summary>
    /// PreserveSig returns the native HRESULT as an int instead of throwing, so callers must check
    /// each result themselves.
    /// </summary>
    [PreserveSig]
    int SetSrcFile([In, MarshalAs(UnmanagedType.LPWStr)] string pszFilePath);
    [PreserveSig]
    int SetUdpSource([In] uint lMip, [In] uint lNip, [In] uint nic_index, [In] ushort sPort);
    /// <summary>
    /// Unlike the UTF-16 path of SetSrcFile, these parts are passed as single-byte ANSI strings.
    /// </summary>
    [PreserveSig]
    int SetHttpSource([In, MarshalAs(UnmanagedType.LPStr)] string host, [In, MarshalAs(UnmanagedType.LPStr)] string port, [In, MarshalAs(UnmanagedType.LPStr)] string auth, [In, MarshalAs(UnmanagedType.LPStr)] string path, [In, MarshalAs(UnmanagedType.LPStr)] string query);
    [PreserveSig]
    int StopLiveSource();
    [PreserveSig]
    int Parse();
    /// <summary>
    /// Text and image come back as unmanaged pointers, read through Marshal with iTextSize and with
    /// pImageWidth by pImageHeight as their extents.
    /// </summary>
    [PreserveSig]
    int OCRNextSubtitle(out int pPid, out System.IntPtr pText, out int iTextSize, out long iTime, out long pStreamTime, out long pPCRTime, out byte bDuration, out System.IntPtr ppImage, out int pImageWidth, out int pImageHeight, out int pProgress);
    [PreserveSig]
    int MoveToTsStart();
    /// <summary>
    /// Each bool crosses as a four-byte BOOL; contrast_value is one byte, so it ranges from 0 to
    /// 255.
    /// </summary>
    [PreserveSig]
    int AddSubtitleToDecode([In] int iPidIndex, [In] int iOverridenOCRLanguageCode, [In, MarshalAs(UnmanagedType.Bool)] bool bBlackAndWhite, [In, MarshalAs(UnmanagedType.Bool)] bool bEnhanceContrast, [In] byte contrast_value, [In, MarshalAs(UnmanagedType.Bool)] bool bClearDirtyRegionsOnly);
    /// <summary>
    /// The caller's struct is copied in, and the native writes are copied back into it after the
    /// call.
    /// </summary>
    [PreserveSig]
    int GetParsedData([In] int iProgIndex, [In] int iStreamIndex, [In, Out] ref parser_StreamInfo pStreamInfo);
    [PreserveSig]
    int GetProgCount(out int piCount);
    [PreserveSig]
    int GetPidCount([In] int iProgIndex, out int piCount);
    [PreserveSig]
    int GetSubDesc([In] int iProgIndex, [In] int iStreamIndex, [In] int iSubIndex, [In, Out] ref parser_SubtitleDesc pSubtitleDesc);
    [PreserveSig]
    int GetTtxDesc([In] int iProgIndex, [In] int iStreamIndex, [In] int iTtxIndex, [In, Out] ref parser_TeletextDesc pTeletextDesc);
    [PreserveSig]
    int GetVideoInfo([In] int iProgIndex, [In] int iStreamIndex, [In, Out] ref parser_VideoInfo pVidInfo);
    [PreserveSig]
    int GetAudioInfo([In] int iProgIndex, [In] int iStreamIndex, [In, Out] ref parser_AudioInfo pAudInfo);
    [PreserveSig]
    int GetPATPid([In] int iProgIndex, out ushort pProgNumber, out ushort pPatPid);
    [PreserveSig]
    int GetPMTType([In] int iProgIndex, [In] int iStreamIndex, out ushort pPid, out int pType);
    [PreserveSig]
    int ServicesCount(out int pCount);
    /// <summary>
    /// The native side writes into the builders' buffers, so each needs enough capacity set before
    /// the call.
    /// </summary>
    [PreserveSig]
    int GetServiceDescriptor([In] int iIndex, [Out] System.Text.StringBuilder pProvider, [Out] System.Text.StringBuilder pName, out ushort pProg);
    [PreserveSig]
    int GetPCRTime([In] int prog_index, out long pcr_time);
  }
}
