/*
 * Drives CESMain through time.txt in the working directory, captured console output and private
 * members read by reflection. Start sets up the file and redirects Console before constructing the
 * app, so the constructor's messages go into this test's own fresh writer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// One class only: under Mono, WinForms objects made by two test classes in parallel can crash libgdiplus.
public class CESTests
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly StringWriter output = new StringWriter();

    private CESMain Start(string? time)
    {
        if (time == null) File.Delete("time.txt");
        else File.WriteAllText("time.txt", time);
        Console.SetOut(output);
        return new CESMain();
    }

    private static object? Field(CESMain app, string name) => typeof(CESMain).GetField(name, Private)!.GetValue(app);

    /// <summary>
    /// Non-numeric, zero and negative values fall back to 20 minutes with a warning, while an empty
    /// or missing file gives 20 silently.
    /// </summary>
    [Theory]
    [InlineData("30", 30, false)]
    [InlineData("abc", 20, true)]
    [InlineData("0", 20, true)]
    [InlineData("-5", 20, true)]
    [InlineData("", 20, false)]
    [InlineData(null, 20, false)]
    public void StartReadsMinutesFromTimeFile(string? time, int minutes, bool warned)
    {
        var app = Start(time);
        Assert.Equal(minutes, Field(app, "timeDelay"));
        Assert.Equal(warned, output.ToString().Contains("couldn't be read"));
        Assert.Contains("Hello! CES has started", output.ToString());
    }

    [Fact]
    public void TickRemindsWithConfiguredMinutes()
    {
        var app = Start("45");
        typeof(CESMain).GetMethod("Timer_Tick", Private)!.Invoke(app, new object?[] { null });
        Assert.Contains("Time to look away!", output.ToString());
        Assert.Contains("45 minutes have passed!", output.ToString());
    }

    [Fact]
    public void ExitEndsRunAndHidesIcon()
    {
        var icon = (NotifyIcon)Field(Start(null), "trayIcon")!;
        var exit = icon.ContextMenuStrip.Items[0];
        Assert.Equal("Exit", exit.Text);
        // Run blocks in a message loop, so the click is raised from the first Idle event; the test
        // continues only once the Exit handler ends that loop.
        Application.Idle += (sender, e) => exit.PerformClick();
        Application.Run();
        Assert.False(icon.Visible);
    }
}
