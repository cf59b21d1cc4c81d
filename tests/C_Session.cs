// A player's session: the start (host/) in its own process, fed commands, its output read back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Сеанс игрока.
/// </summary>
public sealed class C_Session : IDisposable
{
    /// <summary>
    /// Имена рыб пулла.
    /// </summary>
    public static readonly string[] fishNames = Enum.GetNames(typeof(Fish.SceneFishType));

    public readonly string prefsPath = Path.GetTempFileName();
    private readonly Process mc_process;
    private int mi_marks;

    /// <summary>
    /// Запускает игру с сохранением (или без него).
    /// </summary>
    public C_Session(string _save = null)
    {
        File.Delete(prefsPath);
        if (_save != null)
        {
            File.WriteAllText(prefsPath, "gameData=" + _save + "\n");
        }
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.ArgumentList.Add(typeof(C_Scene).Assembly.Location);
        info.ArgumentList.Add("--prefs");
        info.ArgumentList.Add(prefsPath);
        mc_process = Process.Start(info);
    }

    /// <summary>
    /// Выполняет команды и возвращает всё, что игра напечатала.
    /// </summary>
    public string f_Do(params string[] _commands)
    {
        string mark = "# mark" + ++mi_marks;
        foreach (string command in _commands.Append(mark))
        {
            mc_process.StandardInput.WriteLine(command);
        }
        var lines = new List<string>();
        string line;
        while ((line = mc_process.StandardOutput.ReadLine()) != null && line != "> " + mark)
        {
            lines.Add(line);
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Строка состояния.
    /// </summary>
    public string f_State() => f_Do("state").Split('\n').Last();

    /// <summary>
    /// Положение объекта и его строка show.
    /// </summary>
    public (float x, float y, string line) f_Show(string _name)
    {
        string line = f_Do("show " + _name).Split('\n').Last();
        Match m = Regex.Match(line, @"pos=\(([-\d.]+), ([-\d.]+)");
        return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), line);
    }

    /// <summary>
    /// Выбор медведя и запуск его уровня с карты, сдвинутой на _drags экранов.
    /// </summary>
    public string f_StartLevel(string _bear = "BBear", int _drags = 0)
    {
        return f_Do(new[] { "tap " + _bear, "wait 2" }.Concat(Enumerable.Repeat("drag 8 0 -8 0", _drags))
                    .Concat(new[] { "tap Map" + _bear, "wait 1.5", "state" }).ToArray());
    }

    /// <summary>
    /// Плывущие рыбы пулла (на экране, если _onScreen).
    /// </summary>
    public Dictionary<string, (float x, float y)> f_ActiveFish(bool _onScreen = true)
    {
        return fishNames.Select(f_Show).Where(s => s.line.Contains("active=True") && (!_onScreen || Math.Abs(s.x) < 7.5f))
                        .ToDictionary(s => s.line.Split(' ')[0], s => (s.x, s.y));
    }

    /// <summary>
    /// Забрасывает туда, где плывущая рыба будет к приходу крючка, пока счёт рыб не вырастет.
    /// </summary>
    public string f_Catch()
    {
        for (int i = 0; i < 20; i++)
        {
            Dictionary<string, (float x, float y)> before = f_ActiveFish();
            f_Do("wait 0.1");
            foreach (var (name, now) in f_ActiveFish().Where(f => before.ContainsKey(f.Key)).Take(1))
            {
                string fish = f_State().Split(' ')[3];
                // The hook runs 12 units a second from the anchor at (2, 2.5).
                float t = (float)Math.Sqrt((now.x - 2) * (now.x - 2) + (now.y - 2.5f) * (now.y - 2.5f)) / 12 + 0.05f;
                float x = now.x + (now.x - before[name].x) * 10 * t, y = now.y + (now.y - before[name].y) * 10 * t;
                f_Do(string.Format(CultureInfo.InvariantCulture, "tap {0:0.00} {1:0.00}", x, y), "wait 4");
                string state = f_State();
                if (state.Split(' ')[3] != fish || state.Contains("screen=Win"))
                {
                    return state;
                }
            }
        }
        return f_State();
    }

    public void Dispose()
    {
        if (!mc_process.HasExited)
        {
            mc_process.Kill();
        }
        File.Delete(prefsPath);
    }
}
