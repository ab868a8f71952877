using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide state, as Unity's is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game through the host, with its saves in a new folder.</summary>
public abstract class HostTest : IDisposable {
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;
    protected readonly string started;

    protected HostTest() {
        started = Host.Start(saves);
    }

    protected static string Tap(params string[] lines) {
        return string.Concat(lines.Select(Host.Tap));
    }

    protected static int Count(string output, string line) {
        return output.Split('\n').Count(l => l.Contains(line));
    }

    protected static string[] Children(string name) {
        return GameObject.Find(name).transform.Cast<Transform>().Select(t => t.name).ToArray();
    }

    public void Dispose() {
        Directory.Delete(saves, true);
    }
}
