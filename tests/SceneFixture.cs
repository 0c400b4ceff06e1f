using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// Starts the "Main Menu" scene once for the run, as the example does, and keeps what is printed.
public class SceneFixture
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console;
    public readonly string started;

    public SceneFixture()
    {
        console = TextWriter.Synchronized(output);
        Console.SetOut(console);
        Program.StartMainMenu();
        var watch = Stopwatch.StartNew();
        while (!Printed().Contains("OnInitialized: PASS") && watch.Elapsed < TimeSpan.FromSeconds(20))
        {
            Thread.Sleep(100);
        }
        started = Take();
    }

    string Printed()
    {
        lock (console)
        {
            return output.ToString();
        }
    }

    // What was printed since the last call.
    public string Take()
    {
        lock (console)
        {
            var printed = output.ToString();
            output.GetStringBuilder().Clear();
            return printed;
        }
    }

    public static int Count(string printed, string line)
    {
        return printed.Split(line).Length - 1;
    }
}

[CollectionDefinition("Scene")]
public class SceneCollection : ICollectionFixture<SceneFixture>
{
}
