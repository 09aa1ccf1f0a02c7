// A plain stand-in for the native transport stream parser and DVB subtitle decoder, a COM component
// that can't be had here. In place of a transport stream it reads UTF-8 text, one subtitle page a
// line: PID LANG TIME_MS TIMEOUT_S TEXT, where an empty TEXT clears the page. It draws each page's
// TEXT black on white as the page's picture. A live source (UDP or HTTP) brings lines of the same
// form as they come.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LorvaNia
{
    public class DbvSubsToText : IDbvSubsToText
    {
        private const int S_FALSE = 1, E_NOTIMPL = unchecked((int)0x80004001), E_FAIL = unchecked((int)0x80004005);

        private class Page
        {
            public int Pid;
            public string Lang;
            public long Time;
            public byte Timeout;
            public string Text;
        }

        private readonly List<string> lines = new List<string>();
        private readonly List<Page> streams = new List<Page>();
        private readonly HashSet<int> decoded = new HashSet<int>();
        private string file;
        private bool done;
        private int next;
        private long first = -1;
        private Bitmap image;
        private BitmapData bits;
        private IDisposable live;

        private static Page Read(string line)
        {
            string[] f = line.TrimEnd('\r').Split(new[] { ' ' }, 5);
            Page p = new Page();
            if (f.Length < 4 || !int.TryParse(f[0], out p.Pid) || !long.TryParse(f[2], out p.Time) || !byte.TryParse(f[3], out p.Timeout)) return null;
            p.Lang = f[1];
            p.Text = f.Length > 4 ? f[4] : "";
            return p;
        }

        public int SetSrcFile(string pszFilePath)
        {
            file = pszFilePath;
            return File.Exists(file) ? 0 : E_FAIL;
        }

        public int SetUdpSource(uint lMip, uint lNip, uint nic_index, ushort sPort)
        {
            try
            {
                UdpClient udp = new UdpClient(sPort);
                // the first byte of the address, in the low byte, is 224 to 239 for a multicast group
                if ((lMip & 0xF0) == 0xE0) udp.JoinMulticastGroup(new IPAddress(lMip), new IPAddress(lNip));
                IPEndPoint from = null;
                Receive(udp, () => Encoding.UTF8.GetString(udp.Receive(ref from)));
                return 0;
            }
            catch (SocketException) { return E_FAIL; }
        }

        public int SetHttpSource(string host, string port, string auth, string path, string query)
        {
            try
            {
                WebRequest request = WebRequest.Create(new UriBuilder("http", host, int.Parse(port), path) { Query = query }.Uri);
                if (auth != "") request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(auth));
                WebResponse response = request.GetResponse();
                Receive(response, new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadLine);
                return 0;
            }
            catch (WebException) { return E_FAIL; }
        }

        /// <summary>
        /// Adds what the live source brings to the lines, in the background, until it is closed.
        /// </summary>
        private void Receive(IDisposable source, Func<string> read)
        {
            live = source;
            new Thread(() =>
            {
                try
                {
                    for (string data = read(); data != null; data = read())
                        lock (lines) lines.AddRange(data.Split('\n'));
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public int StopLiveSource()
        {
            lock (lines) done = true;
            if (live != null) live.Dispose();
            return 0;
        }

        public int Parse()
        {
            if (file != null)
            {
                lines.AddRange(File.ReadAllLines(file, Encoding.UTF8));
                done = true;
            }
            for (int i = 0; i < 30 && !done && lines.Count == 0; i++) Thread.Sleep(100);
            lock (lines)
                foreach (string line in lines)
                {
                    Page p = Read(line);
                    if (p != null && !streams.Exists(s => s.Pid == p.Pid)) streams.Add(p);
                }
            return streams.Count > 0 ? 0 : E_FAIL;
        }

        public int GetProgCount(out int piCount)
        {
            piCount = 1;
            return 0;
        }

        public int GetPidCount(int iProgIndex, out int piCount)
        {
            piCount = streams.Count;
            return 0;
        }

        public int GetParsedData(int iProgIndex, int iStreamIndex, ref parser_StreamInfo pStreamInfo)
        {
            pStreamInfo.StreamType = (ushort)StreamType.PrivateDvbSub;
            pStreamInfo.PID = (ushort)streams[iStreamIndex].Pid;
            pStreamInfo.Language = streams[iStreamIndex].Lang;
            pStreamInfo.SubtitlingDescCount = 1;
            pStreamInfo.isPESSupported = pStreamInfo.dataOK = true;
            return 0;
        }

        public int GetSubDesc(int iProgIndex, int iStreamIndex, int iSubIndex, ref parser_SubtitleDesc pSubtitleDesc)
        {
            pSubtitleDesc.Language = streams[iStreamIndex].Lang;
            pSubtitleDesc.Type = (ushort)SubtitleType.DVB_NoAr;
            return 0;
        }

        public int AddSubtitleToDecode(int iPidIndex, int iOverridenOCRLanguageCode, bool bBlackAndWhite, bool bEnhanceContrast, byte contrast_value, bool bClearDirtyRegionsOnly)
        {
            decoded.Add(streams[iPidIndex].Pid);
            return 0;
        }

        /// <summary>
        /// The next page of a decoded stream; its picture stays valid until the next call.
        /// </summary>
        public int OCRNextSubtitle(out int pPid, out IntPtr pText, out int iTextSize, out long iTime, out long pStreamTime, out long pPCRTime, out byte bDuration, out IntPtr ppImage, out int pImageWidth, out int pImageHeight, out int pProgress)
        {
            if (image != null)
            {
                image.UnlockBits(bits);
                image.Dispose();
                image = null;
            }
            pPid = iTextSize = pImageWidth = pImageHeight = 0;
            pText = ppImage = IntPtr.Zero;
            iTime = pStreamTime = pPCRTime = bDuration = 0;
            Page p = null;
            lock (lines)
            {
                while (p == null && next < lines.Count)
                {
                    p = Read(lines[next++]);
                    if (p != null && first < 0) first = p.Time;
                    if (p != null && !decoded.Contains(p.Pid)) p = null;
                }
                pProgress = done ? next * 100 / lines.Count : 0;
            }
            if (p == null) return S_FALSE;
            pPid = p.Pid;
            iTime = p.Time - first;
            pStreamTime = pPCRTime = p.Time;
            bDuration = p.Timeout;
            if (p.Text != "")
            {
                using (Font font = new Font(FontFamily.GenericSansSerif, 24))
                {
                    Size size = TextRenderer.MeasureText(p.Text, font);
                    image = new Bitmap(size.Width + 20, size.Height + 20, PixelFormat.Format32bppArgb);
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.White);
                        g.DrawString(p.Text, font, Brushes.Black, 10, 10);
                    }
                }
                bits = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                ppImage = bits.Scan0;
                pImageWidth = image.Width;
                pImageHeight = image.Height;
            }
            return 0;
        }

        public int MoveToTsStart() { return E_NOTIMPL; }

        public int GetTtxDesc(int iProgIndex, int iStreamIndex, int iTtxIndex, ref parser_TeletextDesc pTeletextDesc) { return E_NOTIMPL; }
        public int GetVideoInfo(int iProgIndex, int iStreamIndex, ref parser_VideoInfo pVidInfo) { return E_NOTIMPL; }
        public int GetAudioInfo(int iProgIndex, int iStreamIndex, ref parser_AudioInfo pAudInfo) { return E_NOTIMPL; }
        public int ServicesCount(out int pCount) { pCount = 0; return E_NOTIMPL; }

        public int GetPATPid(int iProgIndex, out ushort pProgNumber, out ushort pPatPid)
        {
            pProgNumber = pPatPid = 0;
            return E_NOTIMPL;
        }

        public int GetPMTType(int iProgIndex, int iStreamIndex, out ushort pPid, out int pType)
        {
            pPid = 0;
            pType = 0;
            return E_NOTIMPL;
        }

        public int GetServiceDescriptor(int iIndex, StringBuilder pProvider, StringBuilder pName, out ushort pProg)
        {
            pProg = 0;
            return E_NOTIMPL;
        }

        public int GetPCRTime(int prog_index, out long pcr_time)
        {
            pcr_time = 0;
            return E_NOTIMPL;
        }
    }
}
