using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A time source on this machine: answers every request with a Date header (now + Offset).</summary>
public sealed class TimeSource : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly TimeSpan offset;

    public TimeSource(TimeSpan offset)
    {
        this.offset = offset;
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; } }

    void Serve()
    {
        try
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    byte[] buffer = new byte[4096];
                    string request = string.Empty;
                    while (!request.Contains("\r\n\r\n"))
                    {
                        int n = stream.Read(buffer, 0, buffer.Length);
                        if (n == 0) break;
                        request += Encoding.ASCII.GetString(buffer, 0, n);
                    }
                    string reply = "HTTP/1.1 200 OK\r\nDate: " + (DateTime.UtcNow + offset).ToString("r")
                        + "\r\nContent-Length: 0\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(reply));
                }
            }
        }
        catch (SocketException)
        {
        }
    }

    public void Dispose() { listener.Stop(); }
}

/// <summary>One start of the game as host/ makes it, driven by the host's commands.</summary>
public sealed class Session : IDisposable
{
    public static string NewDir()
    {
        return Path.Combine(Path.GetTempPath(), "supermarket-test-" + Guid.NewGuid().ToString("N"));
    }

    readonly TimeSource time;
    readonly StringWriter output = new StringWriter();
    readonly Player player;
    public readonly string Dir;
    public readonly GameObject Root;

    /// <param name="enter">wait for the loading screen and enter the game</param>
    /// <param name="hoursAway">the time source runs this many hours ahead</param>
    public Session(string dir = null, bool enter = true, double hoursAway = 0, string timeUrl = null)
    {
        Dir = dir ?? NewDir();
        time = new TimeSource(TimeSpan.FromHours(hoursAway));
        Root = Scene.Build(Dir, timeUrl ?? time.Url);
        player = new Player(Root, output);
        Engine.Step(Player.FrameTime);
        if (enter)
        {
            Do("wait 11", "call loadui GoToGame");
        }
    }

    public static GameDataManager Data { get { return Game.GameDataManager; } }

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            player.Execute(line);
        }
        Assert.Empty(Engine.Errors);
        return output.ToString();
    }

    public void Dispose()
    {
        time.Dispose();
    }
}
