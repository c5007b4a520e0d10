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

    /// <summary>While set, every request gets a server error.</summary>
    public bool Down;
    public int Requests;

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
                    Requests++;
                    string reply = (Down ? "HTTP/1.1 500 Error" : "HTTP/1.1 200 OK") + "\r\nDate: " + (DateTime.UtcNow + offset).ToString("r")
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

    public readonly TimeSource Time;
    readonly StringWriter output = new StringWriter();
    readonly Player player;
    public readonly string Dir;
    public readonly GameObject Root;

    /// <param name="enter">wait for the loading screen and enter the game</param>
    /// <param name="hoursAway">the time source runs this many hours ahead</param>
    /// <param name="timeDown">the time source answers with errors</param>
    public Session(string dir = null, bool enter = true, double hoursAway = 0, bool timeDown = false)
    {
        Dir = dir ?? NewDir();
        Time = new TimeSource(TimeSpan.FromHours(hoursAway)) { Down = timeDown };
        Root = Scene.Build(Dir, Time.Url);
        player = new Player(Root, output);
        Engine.Step(Player.FrameTime);
        if (enter)
        {
            Do("wait 11", "call loadui GoToGame");
        }
    }

    public static GameDataManager Data { get { return Game.GameDataManager; } }

    public static string Money { get { return Data.GetPersionMoney().ToString(); } }

    /// <summary>The shelf cell N of the main screen's list, as a quoted path.</summary>
    public static string Shelf(int n)
    {
        return "\"funcUI/Scroll View/content/#" + n + "\"";
    }

    /// <summary>The goods cell N of the warehouse list, as a quoted path.</summary>
    public static string Goods(int n)
    {
        return "\"goodsmanagerUI/Scroll View/content/#" + n + "\"";
    }

    /// <summary>Unlocks shelf 0 and puts the first goods of the warehouse on it.</summary>
    public void StockFirstShelf()
    {
        Do("call " + Shelf(0) + " ClickEvent -1", "call " + Shelf(0) + " ClickEvent 3",
            "call " + Goods(0) + " ClickEvent 0", "call popBox BtnClickEvent 0");
    }

    public bool Active(string path)
    {
        return Scene.Child(Root, path).activeInHierarchy;
    }

    /// <summary>Plays about S seconds as a player who closes every box that pops up.</summary>
    public void Play(int seconds)
    {
        for (int t = 0; t < seconds; t += 5)
        {
            Do("wait 5");
            if (Active("signinUI")) Do("call signinUI CloseClick");
            if (Active("popBox")) Do("call popBox BtnClickEvent -1");
        }
    }

    /// <summary>Everything the game logs to standard error while the commands run.</summary>
    public string Log(params string[] lines)
    {
        TextWriter old = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Do(lines);
        }
        finally
        {
            Console.SetError(old);
        }
        return log.ToString();
    }

    /// <summary>A new data folder holding the save of a new game played by PLAY, then quit.</summary>
    public static string Saved(Action<Session> play = null)
    {
        string dir = NewDir();
        using (Session s = new Session(dir))
        {
            play?.Invoke(s);
            s.Do("quit");
        }
        return dir;
    }

    /// <summary>Runs host commands and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            player.Execute(line);
        }
        Assert.Empty(Engine.Errors);
        Assert.DoesNotContain("no object at", output.ToString());
        Assert.DoesNotContain("no method", output.ToString());
        return output.ToString();
    }

    public void Dispose()
    {
        Time.Dispose();
    }
}
