using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game afresh with its own data folder, as a player starts the example; a test fails
/// on any logged exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, dataPath);
        // A new run has not shown the logo yet.
        typeof(LogoFade).GetField("faded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Host.Start();
    }

    /// <summary>Runs the lines as the example does and returns the last screen.</summary>
    protected static string Play(params string[] lines)
    {
        string output = Host.Screen();
        foreach (string line in lines)
        {
            output = Host.Run(line);
            Assert.DoesNotContain("\n! ", "\n" + output);
        }
        return output;
    }

    protected static string NewGame(string name)
    {
        return Play("click New Game", "type Name " + name, "click Start", "wait 1");
    }

    public void Dispose()
    {
        Assert.Empty(Host.Exceptions);
        Directory.Delete(dataPath, true);
    }
}
