using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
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
        // The seed is sent before Start, so everything Start sets up follows it.
        Host.Command($"seed {seed}");
        Host.Start();
    }

    /// <summary>Types the lines and returns what the example printed for them.</summary>
    public string Do(params string[] lines)
    {
        // Clears the output, so each call returns only what its own lines printed.
        output.GetStringBuilder().Clear();
        foreach (var l in lines) Host.Command(l);
        return output.ToString();
    }

    public string State => Do("state");

    /// <summary>The state line that starts with the given words.</summary>
    public string Line(string start) => State.Split('\n').First(l => l.StartsWith(start)).TrimEnd();

    public static GameObject Player => GameObject.FindWithTag("Player");

    public static IEnumerable<T> All<T>() where T : Component =>
        UnityHost.AllObjects().Select(g => g.GetComponent<T>()).Where(c => c != null && c);

    /// <summary>Walks with the joystick, along x then along y, a sixth of a unit a frame.</summary>
    public void WalkTo(float x, float y)
    {
        var p = Player.transform.position;
        // One unit is six frames, e.g. 4 units → 24 frames. All of x is walked before y.
        Steps(Math.Sign(x - p.x), 0, (int)Math.Round(Math.Abs(x - p.x) * 6));
        Steps(0, Math.Sign(y - p.y), (int)Math.Round(Math.Abs(y - p.y) * 6));
    }

    /// <summary>Turns that way with one frame of walking.</summary>
    public void Face(int x, int y) => Steps(x, y, 1);

    void Steps(int x, int y, int frames)
    {
        // With zero frames nothing is sent, so the facing stays as it was.
        if (frames == 0) return;
        Do($"drag {x} {y}");
        // The drag itself is one frame. The rest are waited at 1/30 s each, e.g. 24 frames → drag,
        // then 23/30 s.
        if (frames > 1) Do($"wait {(frames - 1) / 30.0}");
        Do("release");
    }
}
