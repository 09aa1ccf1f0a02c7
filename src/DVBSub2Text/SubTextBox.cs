/*
 * Holds per-stream state for turning subtitles into text: the text boxes for plain and WebVTT
 * output, a size label, an OCR processor, start and stop times, output counters, the requested and
 * actual OCR language and an optional UDP client. It does no work itself, and callers read and
 * update it through its properties.
 */
using System;

using System.Windows.Forms;

using tesseract;

namespace DVBSub2Text
{
    public class SubTextBox
    {
        private TextBox textBoxControl;
        private TextBox textboxControlWebvtt;
        private Label sizeLabel;
        public TesseractProcessor proc = null;
        /// <summary>
        /// Start holds Int64.MaxValue until a caller assigns it, so an unset start can be told
        /// apart from a time of zero.
        /// </summary>
        private long start = Int64.MaxValue;
        private long stop;
        /// <summary>
        /// Plain-text and WebVTT output are counted separately, and both counters start at zero.
        /// </summary>
        private uint count = 0, countvtt = 0;
        public string text = "";
        private bool stopfound = false;
        /// <summary>
        /// selang is the requested language; actlang is set separately through ActualOCRLanguage,
        /// so the two can differ.
        /// </summary>
        private string selang = "";
        private string actlang = "";
        private System.Net.Sockets.UdpClient udplc = null;
        private bool use_stream_time = false;

        /// <summary>
        /// stream_time only sets UseStreamTime, which has no setter, so it stays fixed for the life
        /// of the object.
        /// </summary>
        public SubTextBox(TextBox tb, string lang, Label sz, TextBox tb_vtt, System.Net.Sockets.UdpClient udpclient, bool stream_time)
        {
            this.textBoxControl = tb;
            this.sizeLabel = sz;
            this.selang = lang;
            this.textboxControlWebvtt = tb_vtt;
            this.udplc = udpclient;
            this.use_stream_time = stream_time;
        }

        public long Start
        {
            get { return this.start; }
            set { this.start = value; }
        }
        public long Stop
        {
            get { return this.stop; }
            set { this.stop = value; }
        }
        public uint Count
        {
            get { return count; }
            set { count = value; }
        }
        public uint CountVtt
        {
            get { return countvtt; }
            set { countvtt = value; }
        }
        public bool StopDetermined { get { return stopfound; } set { stopfound = value; } }

        public TextBox TextBoxControl
        {
            get { return textBoxControl; }
            set { textBoxControl = value; }
        }
        /// <summary>
        /// Read-only, unlike TextBoxControl, which can be replaced after construction.
        /// </summary>
        public TextBox TextBoxContrloWebVtt
        {
            get { return textboxControlWebvtt; }
        }
        public Label Sizelabel { get { return sizeLabel; } }
        public string SelectedLanguage { get { return selang; } set { selang = value; } }
        public string ActualOCRLanguage { get { return actlang; } set { actlang = value; } }
        public System.Net.Sockets.UdpClient Udpclient { get { return udplc; } }
        public bool UseStreamTime { get { return use_stream_time; } }
    }
}
