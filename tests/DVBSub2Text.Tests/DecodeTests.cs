using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using DVBSub2Text;
using Xunit;

public class DecodeTests
{
    const string Pages = "257 eng 10000 4 Hello there\n258 eng 11000 3 Good morning\n257 eng 12000 4\n258 eng 20000 2 See you\n";

    internal static MainForm Form(string source)
    {
        MainForm form = new MainForm();
        form.source.Text = source;
        return form;
    }

    static MainForm FileForm(string pages)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, pages);
        return Form(file);
    }

    static void Run(MainForm form)
    {
        form.StartDecoding();
        while (form.Step()) { }
    }

    static string Srt(MainForm form, int pid) { return form.lists[pid].textbox.TextBoxControl.Text; }

    [Fact]
    public void ShowsEachStreamInATabAsSrtAndWebVtt()
    {
        MainForm form = FileForm(Pages);
        Run(form);
        Assert.Equal(new[] { "257 eng", "258 eng" }, new[] { form.tabs.TabPages[0].Text, form.tabs.TabPages[1].Text });
        // 257 stops at the page that clears it, 258's first page at its timeout, its last at the end of the file
        Assert.Equal("1\r\n00:00:00,000 --> 00:00:02,000\r\nHello there\r\n\r\n", Srt(form, 257));
        Assert.Equal("WEBVTT\r\n\r\n1\r\n00:00:01.000 --> 00:00:04.000\r\nGood morning\r\n\r\n2\r\n00:00:10.000 --> 00:00:12.000\r\nSee you\r\n\r\n",
            form.lists[258].textbox.TextBoxContrloWebVtt.Text);
        Assert.Null(form.lists[257].picbox.PictureboxControl.Image);
        Assert.NotNull(form.lists[258].picbox.PictureboxControl.Image);
        Assert.StartsWith("Done", form.status.Text);
    }

    [Fact]
    public void StreamTimeTakesTheTimesAsWritten()
    {
        MainForm form = FileForm(Pages);
        form.streamTime.Checked = true;
        Run(form);
        Assert.StartsWith("1\r\n00:00:10,000 --> 00:00:12,000\r\n", Srt(form, 257));
    }

    [Fact]
    public void APausedStreamWritesNothing()
    {
        MainForm form = FileForm(Pages);
        form.StartDecoding();
        ((CheckBox)form.tabs.TabPages[0].Controls.Find("pause", true)[0]).Checked = true;
        while (form.Step()) { }
        Assert.Equal("", Srt(form, 257));
        Assert.Equal(2u, form.lists[258].textbox.Count);
    }

    [Fact]
    public void SendsEachTextToUdpOut()
    {
        using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            MainForm form = FileForm("257 eng 0 4 Hello there\n");
            form.udpOut.Text = "127.0.0.1:" + ((IPEndPoint)listener.Client.LocalEndPoint).Port;
            Run(form);
            listener.Client.ReceiveTimeout = 5000;
            IPEndPoint from = null;
            Assert.Equal("Hello there", Encoding.UTF8.GetString(listener.Receive(ref from)));
        }
    }

    [Fact]
    public void ToldWhatIsWrongWithTheSource()
    {
        MainForm form = Form("/no/such/file");
        form.StartDecoding();
        Assert.Equal("Cannot open /no/such/file", form.status.Text);
        form = FileForm("no page here\n");
        form.StartDecoding();
        Assert.StartsWith("No subtitle stream in", form.status.Text);
        form = FileForm("257 xyz 0 4 Hello there\n");
        form.StartDecoding();
        form.Step();
        Assert.Equal("The OCR has no language xyz", form.status.Text);
        while (form.Step()) { }
        Assert.Equal("", Srt(form, 257));
    }
}
