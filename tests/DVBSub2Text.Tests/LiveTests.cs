using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DVBSub2Text;
using Xunit;

public class LiveTests
{
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void Send(int port, string lines)
    {
        byte[] datagram = Encoding.UTF8.GetBytes(lines);
        using (UdpClient sender = new UdpClient())
            sender.Send(datagram, datagram.Length, "127.0.0.1", port);
    }

    // steps the live source until 257 has written a subtitle, then presses Stop
    static MainForm Decode(string source)
    {
        MainForm form = DecodeTests.Form(source);
        form.Show();
        form.StartDecoding();
        for (int i = 0; i < 200 && form.lists[257].textbox.Count == 0; i++)
        {
            form.Step();
            Thread.Sleep(25);
        }
        form.stop.PerformClick();
        return form;
    }

    [Fact]
    public void DecodesWhatComesOverUdp()
    {
        int port = FreePort();
        Task.Run(() =>
        {
            Thread.Sleep(500);
            Send(port, "257 eng 1000 4 Hello there\n258 eng 1000 4 Good morning\n");
            Thread.Sleep(500);
            Send(port, "257 eng 3000 4 See you\n");
        });
        MainForm form = Decode("udp://127.0.0.1:" + port);
        Assert.Equal("1\r\n00:00:00,000 --> 00:00:02,000\r\nHello there\r\n\r\n2\r\n00:00:02,000 --> 00:00:06,000\r\nSee you\r\n\r\n",
            form.lists[257].textbox.TextBoxControl.Text);
        Assert.Equal("1\r\n00:00:00,000 --> 00:00:04,000\r\nGood morning\r\n\r\n", form.lists[258].textbox.TextBoxControl.Text);
        Assert.StartsWith("Stopped", form.status.Text);
    }

    [Fact]
    public void DecodesWhatAnHttpSourceServesToItsUser()
    {
        int port = FreePort();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() =>
            {
                HttpListenerContext context = server.GetContext();
                bool asked = context.Request.Url.PathAndQuery == "/subs?ch=1"
                    && context.Request.Headers["Authorization"] == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user:secret"));
                context.Response.StatusCode = asked ? 200 : 403;
                byte[] lines = Encoding.UTF8.GetBytes("257 eng 1000 4 Hello there\n257 eng 2500 4\n");
                context.Response.OutputStream.Write(lines, 0, lines.Length);
                context.Response.Close();
            });
            MainForm form = Decode("http://user:secret@127.0.0.1:" + port + "/subs?ch=1");
            Assert.Equal("1\r\n00:00:00,000 --> 00:00:01,500\r\nHello there\r\n\r\n", form.lists[257].textbox.TextBoxControl.Text);
        }
    }

    [Fact]
    public void ToldWhereNothingComes()
    {
        MainForm form = DecodeTests.Form("udp://127.0.0.1:" + FreePort());
        form.StartDecoding();
        Assert.StartsWith("No subtitle stream in udp://", form.status.Text);
    }
}
