using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the built host as a child process with a command script and its own GAME_DATA_PATH,
/// either all at once (Run) or a step at a time (Start, Send, Finish).
/// </summary>
public class Host
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    // The game server stand-in to point GAME_SERVER at; none means offline.
    public GameServer Server;

    Process m_Process;
    readonly StringBuilder m_Output = new StringBuilder();

    public string Output { get { return m_Output.ToString(); } }
    public int ExitCode { get; private set; }

    public string Run(string script)
    {
        Start();
        m_Process.StandardInput.Write(script);
        return Finish();
    }

    public void Start()
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.WorkingDirectory = AppContext.BaseDirectory;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.Environment["GAME_DATA_PATH"] = DataPath;
        start.Environment.Remove("GAME_SERVER");
        if (Server != null)
        {
            start.Environment["GAME_SERVER"] = Server.Url;
        }
        m_Process = Process.Start(start);
    }

    // Sends commands and returns what they printed; "show Main" marks where their output ends.
    public string Send(string script)
    {
        m_Process.StandardInput.Write(script + "\nshow Main\n");
        m_Process.StandardInput.Flush();
        StringBuilder text = new StringBuilder();
        string line;
        while ((line = m_Process.StandardOutput.ReadLine()) != null && !line.StartsWith("Main active"))
        {
            text.AppendLine(line);
        }
        m_Output.Append(text);
        return text.ToString();
    }

    public string Finish()
    {
        m_Process.StandardInput.Close();
        string error = m_Process.StandardError.ReadToEndAsync().Result;
        m_Output.Append(m_Process.StandardOutput.ReadToEnd() + error);
        m_Process.WaitForExit();
        ExitCode = m_Process.ExitCode;
        m_Process.Dispose();
        return Output;
    }

    public string Prefs
    {
        get { return File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")); }
    }

    // A guest save at the given level, as the game writes it.
    public void Save(int level, Action<LocalData> edit = null)
    {
        Directory.CreateDirectory(DataPath);
        LocalData data = new LocalData();
        data.SetDataInit();
        data.SetLevelClear(level - 1);
        if (edit != null)
        {
            edit(data);
        }
        AESPlayerPrefs.SaveNormalData(Path.Combine(DataPath, "LocalData.dat"), data);
    }

    /// <summary>
    /// Plays the level on screen until it ends: each move is a swap that makes a match, read from
    /// the board's cells (obstacles, whose sprites start "b_" or "ob_", and wrapped cells stay put;
    /// while the board shows no move, as in a shuffle, it waits). To clear, moves that match the
    /// goal colour come first; to fail, moves without it, as high on the board as can be.
    /// Returns the output of the last move; the show commands, if any, run after each move.
    /// </summary>
    public string Play(string colour, bool clear, string show = "")
    {
        string last = string.Empty;
        for (int move = 0; move < 60; move++)
        {
            Dictionary<(int, int), string> board = new Dictionary<(int, int), string>();
            HashSet<(int, int)> stay = new HashSet<(int, int)>();
            foreach (Match m in Regex.Matches(Send("show UseBlock"), @"^  \d+_\d+(_OBS)? active \((-?\d+), (-?\d+)\) sprite=([a-z]+)", RegexOptions.Multiline))
            {
                (int, int) cell = ((int.Parse(m.Groups[2].Value) + 265) / 76, (295 - int.Parse(m.Groups[3].Value)) / 76);
                if (m.Groups[1].Success || m.Groups[4].Value == "b" || m.Groups[4].Value == "ob")
                {
                    stay.Add(cell);
                }
                else
                {
                    board[cell] = m.Groups[4].Value;
                }
            }
            var swaps = from a in board.Keys
                        from b in new[] { (a.Item1 + 1, a.Item2), (a.Item1, a.Item2 + 1) }
                        where board.ContainsKey(b) && !stay.Contains(a) && !stay.Contains(b)
                        let colours = Matched(board, a, b)
                        where colours.Count > 0
                        orderby colours.Contains(colour) == clear descending, clear ? 0 : b.Item2
                        select (a, b);
            if (!swaps.Any())
            {
                Send("wait 1");
                continue;
            }
            var (from, to) = swaps.First();
            last = Send(string.Format("drag {0} {1} {2} {3}\nwait 2.5\nshow InGame\nshow Popup_Game_Failed\nshow Popup_Game_Success\n{4}",
                55 + 76 * from.Item1, 775 - 76 * from.Item2, 55 + 76 * to.Item1, 775 - 76 * to.Item2, show));
            if (last.Contains("InGame inactive") || last.Contains("Popup_Game_Failed active") || last.Contains("Popup_Game_Success active"))
            {
                return last;
            }
        }
        return last;
    }

    // The colours of the lines of three or more that swapping a and b would make.
    static HashSet<string> Matched(Dictionary<(int, int), string> board, (int, int) a, (int, int) b)
    {
        Dictionary<(int, int), string> after = new Dictionary<(int, int), string>(board);
        after[a] = board[b];
        after[b] = board[a];
        HashSet<string> colours = new HashSet<string>();
        foreach ((int x, int y) in new[] { a, b })
        {
            foreach ((int dx, int dy) in new[] { (1, 0), (0, 1) })
            {
                int run = 1;
                for (int k = 1; after.TryGetValue((x + dx * k, y + dy * k), out string c) && c == after[(x, y)]; k++) run++;
                for (int k = 1; after.TryGetValue((x - dx * k, y - dy * k), out string c) && c == after[(x, y)]; k++) run++;
                if (run >= 3)
                {
                    colours.Add(after[(x, y)]);
                }
            }
        }
        return colours;
    }
}
