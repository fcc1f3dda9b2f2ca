using System.IO;
using UnityEngine;
using Xunit;

// One scene, one player loop: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a game through the example host's commands and keeps what it prints.</summary>
sealed class Play
{
    readonly StringWriter output = new StringWriter();
    int read;

    public Play(string game, int seed = 1)
    {
        Host.Output = output;
        Assert.True(Commands.Start(game, seed));
    }

    public string All => output.ToString();

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Do(line);
        string fresh = All.Substring(read);
        read = All.Length;
        return fresh;
    }
}
