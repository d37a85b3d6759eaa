using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does and types commands into it.
public sealed class Play
{
    readonly StringWriter output = new StringWriter();
    public readonly Host Host;

    public Play(int seed = 1)
    {
        Host = new Host(output);
        Host.Command($"seed {seed}");
        Host.Start();
    }

    /// <summary>Types the lines and returns what the example printed for them.</summary>
    public string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (var l in lines) Host.Command(l);
        return output.ToString();
    }

    /// <summary>The state line that starts with the given words.</summary>
    public string Line(string start) => Do("state").Split('\n').FirstOrDefault(l => l.StartsWith(start))?.TrimEnd();
}
