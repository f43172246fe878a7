using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Starts the built example as a fresh process, as a new start of the game, fed a command script,
/// with PlayerPrefs in a file of its own; returns what it printed.
/// </summary>
public sealed class Player
{
    public string PrefsPath { get; } = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    public string Run(string script, string lang = "en_US.UTF-8", string args = "")
    {
        using (var process = Start(lang, args))
        {
            process.StandardInput.Write(script.Replace(';', '\n'));
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    /// <summary>Feeds the script, then kills the player, as a crash would, once it has taken up the last command.</summary>
    public void Crash(string script)
    {
        using (var process = Start("en_US.UTF-8", ""))
        {
            process.StandardInput.Write(script.Replace(';', '\n') + "\n");
            process.StandardInput.Flush();
            var last = "> " + script.Substring(script.LastIndexOf(';') + 1);
            var output = new StringBuilder();
            int c;
            while (!output.ToString().Contains(last) && (c = process.StandardOutput.Read()) >= 0) output.Append((char)c);
            process.Kill();
            process.WaitForExit();
        }
    }

    private Process Start(string lang, string args)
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
        return Process.Start(info);
    }

    /// <summary>What the screen showed after the last command.</summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("window: ", StringComparison.Ordinal));
    }
}
