using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the built example as a fresh process, as a new start of the game, fed a command script,
/// with PlayerPrefs in a file of its own; returns what it printed.
/// </summary>
public sealed class Player
{
    public string PrefsPath { get; } = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    public string Run(string script, string lang = "en_US.UTF-8", string args = "")
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            WorkingDirectory = Path.GetTempPath(),
        };
        info.Environment["PLAYERPREFS_PATH"] = PrefsPath;
        info.Environment["LANG"] = lang;
        using (var process = Process.Start(info))
        {
            process.StandardInput.Write(script.Replace(';', '\n'));
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>What the screen showed after the last command.</summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("window: ", StringComparison.Ordinal));
    }
}
