/*
 * Drives scenes and command lines through Host and Program and reads back named objects, their
 * visibility, texts and components. The static constructor registers scenes once and collects
 * every Unity log message into log, which Open clears so each test sees only its own messages.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes and commands, as the start does, and reads what they hold.
static class Game
{
    public static List<string> log = new List<string>();

    static Game()
    {
        Scenes.Register();
        Application.logMessageReceived += (message, stackTrace, type) => log.Add(message);
    }

    public static void Open(string scene)
    {
        log.Clear();
        Host.Open(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Program.Do(line);
    }

    /// <summary>
    /// First throws if no object has that name, so a wrong name fails the test.
    /// </summary>
    public static GameObject Get(string name) => Host.Objects.First(g => g.name == name);
    public static bool Shown(string name) => Get(name).activeInHierarchy;
    public static string Text(string name) => Get(name).GetComponent<Text>().text;
    public static T Script<T>(string name) => Get(name).GetComponent<T>();
}
