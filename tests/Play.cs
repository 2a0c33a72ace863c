using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as the start does, with its own persistentDataPath,
/// and reads what the game prints.</summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string data = Path.Combine(Path.GetTempPath(), "room-escape-" + Guid.NewGuid());

    protected Play()
    {
        Console.SetOut(output);
        Game.Start(data);
    }

    /// <summary>A new run of the program on the same data.</summary>
    protected void Restart() => Game.Start(data);

    /// <summary>Runs the commands and gives back what was printed meanwhile.</summary>
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
        {
            var said = Game.Run(command);
            if (said != null) output.WriteLine(said);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static bool Shown(string name) => Find(name).activeInHierarchy;
    protected static string Texture(string name) => Find(name).GetComponent<RawImage>().texture?.name;
    protected static string Parent(string name) => Find(name).transform.parent.name;

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }
}
