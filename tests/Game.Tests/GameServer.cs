/*
 * Starts the game server from GameServer.dll under dotnet on a loopback port picked when the
 * object is built. It gathers the process's standard output lines into one locked log, and Stop or
 * Dispose kill the process. Start can run again after Stop on the same port, which lets a test
 * bring the server back while a host is still pointed at it. Each Start blocks until the process
 * prints a new line or exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The game-server stand-in (stubs/GameServer) run as a child process on a free loopback port.
/// </summary>
public class GameServer : IDisposable
{
    public readonly int Port;
    readonly string m_Version;
    Process m_Process;
    readonly System.Text.StringBuilder m_Log = new System.Text.StringBuilder();

    // The line the stand-in prints for each request.
    public string Log { get { lock (m_Log) return m_Log.ToString(); } }

    public GameServer(string version = null)
    {
        // Port 0 asks the system for any free port. The listener stops at once so the child
        // process can bind that same number.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        m_Version = version;
        Start();
    }

    public string Url { get { return "http://127.0.0.1:" + Port; } }

    public void Start()
    {
        string args = Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + " " + Port + (m_Version != null ? " --version " + m_Version : string.Empty);
        ProcessStartInfo start = new ProcessStartInfo("dotnet", args);
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        m_Process = Process.Start(start);
        // The lines are counted before the handler is attached, so a second Start waits for a line
        // beyond those logged by earlier runs. The log is never cleared, so lines from every run
        // stay in it.
        int lines = Log.Split('\n').Length;
        m_Process.OutputDataReceived += (sender, e) => { lock (m_Log) m_Log.AppendLine(e.Data); };
        m_Process.BeginOutputReadLine();
        // The stand-in prints one line when it listens.
        while (Log.Split('\n').Length == lines && !m_Process.HasExited)
        {
            System.Threading.Thread.Sleep(20);
        }
    }

    public void Stop()
    {
        m_Process.Kill();
        m_Process.WaitForExit();
        m_Process.Dispose();
        m_Process = null;
    }

    public void Dispose()
    {
        if (m_Process != null)
        {
            Stop();
        }
    }
}
