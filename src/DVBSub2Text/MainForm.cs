using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using LorvaNia;
using tesseract;

namespace DVBSub2Text
{
    public class MainForm : Form
    {
        internal TextBox source = new TextBox { Width = 300 };
        internal Button start = new Button { Text = "Start" };
        internal Button stop = new Button { Text = "Stop" };
        internal CheckBox streamTime = new CheckBox { Text = "Stream time" };
        internal TextBox udpOut = new TextBox();
        internal Label status = new Label { AutoSize = true };
        internal TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        internal Dictionary<int, ControlList> lists = new Dictionary<int, ControlList>();
        private Timer timer = new Timer { Interval = 40 };
        private IDbvSubsToText parser;

        public MainForm()
        {
            Text = "DVBSub2Text";
            Size = new Size(900, 600);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { new Label { Text = "Source", AutoSize = true }, source, start, stop, streamTime,
                new Label { Text = "UDP out", AutoSize = true }, udpOut, status });
            Controls.Add(tabs);
            Controls.Add(bar);
            start.Click += delegate
            {
                if (new Register().isRegistered()) StartDecoding();
                else status.Text = "This copy is not registered.";
            };
            stop.Click += delegate
            {
                if (parser == null) return;
                parser.StopLiveSource();
                Finish("Stopped: " + source.Text);
            };
            timer.Tick += delegate { Step(); };
        }

        /// <summary>
        /// What Start sets going once the licence check has passed.
        /// </summary>
        internal void StartDecoding()
        {
            timer.Stop();
            if (parser != null) parser.StopLiveSource();
            tabs.TabPages.Clear();
            lists.Clear();
            parser = new DbvSubsToText();
            if (OpenSource(source.Text) != 0)
            {
                status.Text = "Cannot open " + source.Text;
                return;
            }
            int progs, pids;
            if (parser.Parse() == 0 && parser.GetProgCount(out progs) == 0)
                for (int p = 0; p < progs; p++)
                {
                    parser.GetPidCount(p, out pids);
                    for (int i = 0; i < pids; i++)
                    {
                        parser_StreamInfo info = new parser_StreamInfo();
                        parser_SubtitleDesc desc = new parser_SubtitleDesc();
                        parser.GetParsedData(p, i, ref info);
                        if (info.StreamType != (ushort)StreamType.PrivateDvbSub || parser.GetSubDesc(p, i, 0, ref desc) != 0) continue;
                        parser.AddSubtitleToDecode(i, 0, false, false, 0, false);
                        AddTab(info.PID, desc.Language);
                    }
                }
            if (lists.Count == 0)
            {
                status.Text = "No subtitle stream in " + source.Text;
                return;
            }
            status.Text = "Decoding " + source.Text;
            timer.Start();
        }

        /// <summary>
        /// Hands udp://[INTERFACE_IP@]GROUP:PORT and http://[USER:PASSWORD@]HOST:PORT/PATH?QUERY to the
        /// parser as live sources, and anything else as a file path.
        /// </summary>
        private int OpenSource(string text)
        {
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri) || uri.Scheme != "udp" && uri.Scheme != "http") return parser.SetSrcFile(text);
            if (uri.Scheme == "http")
            {
                HttpSource http = new HttpSource(uri.Host, uri.Port.ToString(), Uri.UnescapeDataString(uri.UserInfo), uri.AbsolutePath, uri.Query.TrimStart('?'));
                return parser.SetHttpSource(http.m_host, http.m_port, http.m_auth, http.m_path, http.m_query);
            }
            UdpSource udp = new UdpSource(Ip(uri.Host), uri.UserInfo == "" ? 0 : Ip(uri.UserInfo), 0, (ushort)uri.Port);
            return parser.SetUdpSource(udp.lMip, udp.lNip, udp.nic_index, udp.sPort);
        }

        private static uint Ip(string address)
        {
            return BitConverter.ToUInt32(IPAddress.Parse(address).GetAddressBytes(), 0);
        }

        private void AddTab(int pid, string lang)
        {
            UdpClient udp = null;
            if (udpOut.Text != "")
            {
                string[] hostPort = udpOut.Text.Split(':');
                udp = new UdpClient();
                udp.Connect(hostPort[0], int.Parse(hostPort[1]));
            }
            PictureBox picture = new PictureBox { Dock = DockStyle.Top, Height = 120, SizeMode = PictureBoxSizeMode.Zoom };
            TextBox srt = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Left, Width = 440 };
            TextBox vtt = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = "WEBVTT\r\n\r\n" };
            Label size = new Label { AutoSize = true }, resolution = new Label { AutoSize = true };
            CheckBox pause = new CheckBox { Text = "Pause", Name = "pause" };
            ControlList list = new ControlList(new PicBox(picture, 0) { Lang = lang },
                new SubTextBox(srt, lang, size, vtt, udp, streamTime.Checked), resolution);
            pause.CheckedChanged += delegate { list.Pause = pause.Checked; };
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { pause, resolution, size });
            TabPage page = new TabPage(pid + " " + lang);
            page.Controls.AddRange(new Control[] { vtt, srt, bar, picture });
            tabs.TabPages.Add(page);
            lists[pid] = list;
        }

        /// <summary>
        /// Takes the parser's next page; false once the source has ended.
        /// </summary>
        internal bool Step()
        {
            int pid, textSize, width, height, progress;
            IntPtr text, image;
            long time, stream, pcr;
            byte duration;
            if (parser.OCRNextSubtitle(out pid, out text, out textSize, out time, out stream, out pcr, out duration, out image, out width, out height, out progress) == 0)
                ShowPage(pid, text, textSize, time, stream, duration, image, width, height);
            else if (progress == 100)
            {
                Finish("Done: " + source.Text);
                return false;
            }
            return true;
        }

        private void ShowPage(int pid, IntPtr text, int textSize, long time, long stream, byte duration, IntPtr image, int width, int height)
        {
            ControlList list;
            if (!lists.TryGetValue(pid, out list) || list.Pause) return;
            SubTextBox tb = list.textbox;
            long t = tb.UseStreamTime ? stream : time;
            Bitmap picture = null;
            if (width > 0 && height > 0)
                using (Bitmap native = new Bitmap(width, height, width * 4, PixelFormat.Format32bppArgb, image))
                    picture = new Bitmap(native);
            list.picbox.PictureboxControl.Image = picture;
            list.picbox.LastUpdate = t;
            list.resolution.Text = width + "x" + height;
            string s = text != IntPtr.Zero ? Marshal.PtrToStringAnsi(text, textSize) : picture == null ? "" : Recognize(tb, picture);
            if (s == null) return;
            if (tb.Start != Int64.MaxValue)
            {
                tb.Stop = Math.Min(tb.Stop, t);
                tb.StopDetermined = true;
                Write(tb);
            }
            if (s == "") return;
            tb.Start = t;
            tb.Stop = t + duration * 1000;
            tb.StopDetermined = false;
            tb.text = s;
            if (tb.Udpclient != null)
            {
                byte[] datagram = Encoding.UTF8.GetBytes(s);
                tb.Udpclient.Send(datagram, datagram.Length);
            }
        }

        private string Recognize(SubTextBox tb, Bitmap picture)
        {
            if (tb.proc == null || tb.ActualOCRLanguage != tb.SelectedLanguage)
            {
                tb.proc = new TesseractProcessor();
                if (!tb.proc.Init(tb.SelectedLanguage))
                {
                    tb.proc = null;
                    status.Text = "The OCR has no language " + tb.SelectedLanguage;
                    return null;
                }
                tb.ActualOCRLanguage = tb.SelectedLanguage;
            }
            return tb.proc.Apply(picture);
        }

        private void Write(SubTextBox tb)
        {
            SrtPage page = new SrtPage(TimeSpan.FromMilliseconds(tb.Start), TimeSpan.FromMilliseconds(tb.Stop), tb.text);
            tb.TextBoxControl.AppendText(Cue(++tb.Count, page, @"hh\:mm\:ss\,fff"));
            tb.TextBoxContrloWebVtt.AppendText(Cue(++tb.CountVtt, page, @"hh\:mm\:ss\.fff"));
            tb.Sizelabel.Text = tb.Count + " written";
            tb.Start = Int64.MaxValue;
        }

        /// <summary>
        /// One numbered cue, as SRT and WebVTT both write it, with the time format of each.
        /// </summary>
        private static string Cue(uint number, SrtPage page, string timeFormat)
        {
            return number + "\r\n" + page.Start.ToString(timeFormat) + " --> " + page.Stop.ToString(timeFormat) + "\r\n" + page.Text + "\r\n\r\n";
        }

        private void Finish(string message)
        {
            timer.Stop();
            foreach (ControlList list in lists.Values)
                if (list.textbox.Start != Int64.MaxValue) Write(list.textbox);
            status.Text = message;
        }
    }
}
