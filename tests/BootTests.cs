using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class BootTests
{
    [Fact]
    public void OfflineBootCountsDownTheOpeningAdAndOpensTheMainScreen()
    {
        string data = GameRun.NewDataFolder();
        GameRun run = GameRun.Play(data, "wait 2; screen; wait 6; screen");
        string[] screens = run.Screens;
        Assert.Contains("OpenScreenPanel", screens[0]);
        Assert.DoesNotContain("OpenScreenPanel", screens[1]);
        Assert.Contains("BuyBut", screens[1]);
    }

    // Every host answers with an error page: the version list shows its failure, the time is not
    // parsed from the page, and the game goes on.
    [Fact]
    public void ErrorPagesFromTheUpdateAndTimeHostsAreFailuresAndTheBootGoesOn()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            byte[] page = Encoding.ASCII.GetBytes("<html><body>Service Unavailable</body></html>");
            try
            {
                while (true)
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        var s = c.GetStream();
                        var r = new StreamReader(s);
                        while (!string.IsNullOrEmpty(r.ReadLine())) { }
                        s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 503 Service Unavailable\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n"));
                        s.Write(page);
                    }
            }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
        string data = GameRun.NewDataFolder();
        GameRun run = GameRun.Play(data, "wait 0.5; screen; wait 3; screen", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.Stop();
        Assert.Contains("State \"下载文件失败\"", run.Screens[0]);
        Assert.Contains("OpenScreenPanel", run.Screens[1]);
        Assert.DoesNotContain("Exception", run.Log);
    }
}
