using System;

using System.Windows.Forms;

namespace DVBSub2Text
{
    /// <summary>
    /// Groups the preview box, subtitle text box and resolution label so they travel as one object;
    /// the fields are public and can be replaced at any time.
    /// </summary>
    public class ControlList
    {
        public PicBox picbox;
        public SubTextBox textbox;
        public Label resolution;
        private bool pause = false;

        /// <summary>
        /// Leaves picbox, textbox and resolution null until they are assigned.
        /// </summary>
        public ControlList()
        {

        }
        public ControlList(PicBox pb, SubTextBox tb, Label res)
        {
            this.picbox = pb;
            this.textbox = tb;
            this.resolution = res;
        }

        /// <summary>
        /// Pause starts false; the property only stores the flag and does nothing when it changes.
        /// </summary>
        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }
    }


    public class PicBox
    {
        PictureBox pb;
        long lastupdate;
        string lang = "";

        /// <summary>
        /// The given time becomes LastUpdate as is; Lang starts empty rather than null.
        /// </summary>
        public PicBox(PictureBox p, long lu)
        {
            this.pb = p;
            this.lastupdate = lu;
        }

        public PictureBox PictureboxControl
        {
            get
            {
                return pb;
            }
            set
            {
                pb = value;
            }
        }

        public long LastUpdate { get { return lastupdate; } set { lastupdate = value; } }

        public string Lang { get { return lang; } set { lang = value; } }
    }

	/// <summary>
    /// Represent a page in a SRT
    /// </summary>
    public class SrtPage
    {
        private TimeSpan _start;
        private TimeSpan _stop;
        private string _text;

        /// <summary>
        /// Initialize a new instance of the Page class.
        /// </summary>
        /// <param name="start">Start time of page</param>
        /// <param name="stop">Stop time of page</param>
        /// <param name="text">Text of page</param>
        public SrtPage(TimeSpan start, TimeSpan stop, string text)
        {
            _start = start;
            _stop = stop;
            _text = text;
        }
        /// <summary>
        /// Gets or sets the start time of the page.
        /// </summary>
        public TimeSpan Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// Gets or sets the stop time of the page.
        /// </summary>
        public TimeSpan Stop
        {
            get { return _stop; }
            set { _stop = value; }
        }

        /// <summary>
        /// Gets or sets the text of the page.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
