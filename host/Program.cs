// The start: builds the scene, runs frames and reads a player's commands from standard input.
using System;
using UnityEngine;

/// <summary>
/// Запуск игры.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int prefs = Array.IndexOf(args, "--prefs");
        if (prefs >= 0)
        {
            PlayerPrefs.path = args[prefs + 1];
        }
        C_Scene.f_Build();
        Engine.f_Load();
        Engine.f_Frame();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            C_Commands.f_Run(line);
        }
    }
}
