using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the built host as a child process with a command script and its own GAME_DATA_PATH.
/// </summary>
public class Host
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public string Output { get; private set; }
    public int ExitCode { get; private set; }

    public string Run(string script)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.WorkingDirectory = AppContext.BaseDirectory;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.RedirectStandardError = true;
        start.Environment["GAME_DATA_PATH"] = DataPath;
        start.Environment.Remove("GAME_SERVER");
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(script);
            p.StandardInput.Close();
            string error = p.StandardError.ReadToEndAsync().Result;
            Output = p.StandardOutput.ReadToEnd() + error;
            p.WaitForExit();
            ExitCode = p.ExitCode;
        }
        return Output;
    }

    public string Prefs
    {
        get { return File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")); }
    }
}
