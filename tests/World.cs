// The host's part for each test: a fresh world in the named scene and a fresh history record, then
// frames of a tenth of a second and waits for what the database's continuations write.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Firebase.Database;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
    protected static readonly DatabaseReference History = FirebaseDatabase.DefaultInstance.GetReference("history/cyrovel");

    protected World(string scene)
    {
        Host.Clear(scene);
        History.SetValueAsync(new Dictionary<string, int>
        {
            ["battleRecord"] = 0, ["chapterRecord"] = 0, ["achievementRecord"] = 0, ["currentCheckpoint"] = 0,
        });
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(0.1f);
    }

    protected static object Stored(string key)
    {
        IDictionary<string, object> record = (IDictionary<string, object>)History.GetValueAsync().Result.Value;
        return record != null && record.TryGetValue(key, out object value) ? value : null;
    }

    /// <summary>Waits up to five seconds for a database continuation to make the condition hold.</summary>
    protected static void WaitFor(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(10);
        Assert.True(condition());
    }

    /// <summary>What the action prints, once it holds the awaited text.</summary>
    protected static string Output(Action action, string awaited = "")
    {
        StringWriter console = new StringWriter();
        TextWriter output = Console.Out;
        Console.SetOut(TextWriter.Synchronized(console));
        try
        {
            action();
            WaitFor(() => console.ToString().Contains(awaited));
        }
        finally
        {
            Console.SetOut(output);
        }
        return console.ToString();
    }
}
