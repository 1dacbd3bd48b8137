/*
 * Runs a background tray app that shows a Windows toast reminding the user to look away from the
 * screen every N minutes. The constructor reads N from the first line of time.txt (default 20),
 * adds a tray icon with an Exit menu, announces startup and starts a repeating timer whose ticks
 * call Notif. Main runs a formless message loop that ends when OnExit calls Application.Exit.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using Microsoft.Toolkit.Uwp.Notifications;

public class CESMain
{
    private NotifyIcon? trayIcon;
    private ContextMenuStrip? trayMenu;
    private System.Threading.Timer? timer;
    /// <summary>
    /// Interval in minutes, used for both the timer period and the reminder text.
    /// </summary>
    private int timeDelay = 20;

    public CESMain()
    {
        string path = "time.txt";
        if (File.Exists(path))
        {
            string[] lines = File.ReadAllLines(path);
            if (lines.Length != 0)
            {
                // Values such as "0", "-5" or "abc" keep the default 20 and show a warning toast;
                // an empty file is skipped silently.
                if (int.TryParse(lines[0], out int result) && result > 0)
                {
                    timeDelay = result;
                }
                else
                {
                    Notif("Computer Eyes Safety", "The value from the time.txt file couldn't be read. Did you put a valid integer? (examples: 10; 20; 30; 80)");
                }
            }
        }

        trayMenu = new ContextMenuStrip();
        trayMenu.Items.Add("Exit", null, OnExit);

        trayIcon = new NotifyIcon
        {
            Text = "Computer Eyes Safety",
            Icon = new Icon(GetType().Assembly.GetManifestResourceStream("CES.icon.ico")),
            ContextMenuStrip = trayMenu,
            Visible = true
        };

        Notif("Computer Eyes Safety", "Hello! CES has started and is running in background. You can close the app by visiting the hidden icons.");

        // The first reminder comes one full interval after start, e.g. at 20 minutes, then every
        // 20 minutes.
        timer = new System.Threading.Timer(Timer_Tick, null, TimeSpan.FromMinutes(timeDelay), TimeSpan.FromMinutes(timeDelay));
    }

    private void Notif(string title, string content)
    {
        var notif = new ToastContentBuilder()
            .AddText(title)
            .AddText(content)
            .GetToastContent();

        ToastNotificationManagerCompat.CreateToastNotifier().Show(new Windows.UI.Notifications.ToastNotification(notif.GetXml()));
    }

    private void Timer_Tick(object? state)
    {
        Notif("Time to look away!", timeDelay.ToString() + " minutes have passed! It's time to look quickly at a distance of 20 meters for 20 seconds.");
    }

    private void OnExit(object? sender, EventArgs e)
    {
        if (trayIcon != null)
        {
            trayIcon.Visible = false;
        }
        if (timer != null)
        {
            // An infinite due time stops further ticks before the message loop ends.
            timer.Change(Timeout.Infinite, 0);
        }
        Application.Exit();
    }

    [STAThread]
    public static void Main()
    {
        var app = new CESMain();
        // No form is shown, so the tray menu's Exit item is the way to end the loop.
        Application.Run();
    }
}
