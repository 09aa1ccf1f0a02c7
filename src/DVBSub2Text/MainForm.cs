using System;
using System.Drawing;
using System.Windows.Forms;

namespace DVBSub2Text
{
    public class MainForm : Form
    {
        internal TextBox source = new TextBox { Width = 300 };
        internal Button start = new Button { Text = "Start" };
        internal Label status = new Label { AutoSize = true };

        public MainForm()
        {
            Text = "DVBSub2Text";
            Size = new Size(900, 600);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { new Label { Text = "Source", AutoSize = true }, source, start, status });
            Controls.Add(bar);
            start.Click += delegate
            {
                if (new Register().isRegistered()) StartDecoding();
                else status.Text = "This copy is not registered.";
            };
        }

        /// <summary>
        /// What Start sets going once the licence check has passed.
        /// </summary>
        internal void StartDecoding()
        {
        }
    }
}
