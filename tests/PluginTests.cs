/*
 * Tests of the plug-in's jobs through AppPlugin, as the host calls it, against the stand-in site
 * started on a free local port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared;
using Xunit;

/// <summary>
/// Site finds a free local port and starts the python site script on it. It points SiteUrl at the
/// script through VIVASTREET_URL and waits until the port accepts connections. The process is
/// killed on dispose. PluginTests shares one Site, gets a fresh AppPlugin for each test, zeroes all
/// waits, and drives the plug-in form through controls found by name.
/// </summary>
public class Site : IDisposable
{
    private readonly Process Server;

    public Site()
    {
        // Port 0 makes the system pick a free port. The listener is stopped so the script can bind
        // that port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Server = Process.Start(new ProcessStartInfo("python3", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/vivastreet.py ") + port) { UseShellExecute = false });
        Environment.SetEnvironmentVariable("VIVASTREET_URL", "http://127.0.0.1:" + port);
        // Up to 50 tries 100 ms apart, about five seconds. If the port never opens, construction
        // still returns.
        for (int i = 0; i < 50; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); break; }
            catch (SocketException) { Thread.Sleep(100); }
        }
    }

    public void Dispose() => Server.Kill();
}

public class PluginTests : IClassFixture<Site>
{
    /// <summary>
    /// xUnit builds a new PluginTests for each test, so every test starts with its own plug-in,
    /// session and counters.
    /// </summary>
    private readonly AppPlugin Plugin = new AppPlugin(new Account { Code = "ACC", Id = 7 }, null);
    private AppSession Session => Plugin.FrmPlugin.Session;

    public PluginTests()
    {
        var cfg = Session.Cfg;
        // With every interval at 0, Wait(0, 0) returns after no delay.
        cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
    }

    private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

    private void Run(string keyword, string limit = "10", bool stop = false)
    {
        Find<TextBox>(Plugin.FrmPlugin, "SearchKeyword").Text = keyword;
        Find<TextBox>(Plugin.FrmPlugin, "TargetLimit").Text = limit;
        // Start is not awaited and returns at its first await. The loop below pumps messages so
        // that the run's continuations execute, and it ends once the run clears IsProcessing.
        Plugin.Start();
        if (stop) Plugin.Stop();
        while (Session.IsProcessing) Application.DoEvents();
    }

    [Fact]
    public void NameAndPluginForm()
    {
        // The name must begin with the account code and end with its Id.
        Assert.Matches("^ACC.+7$", Plugin.Name());
        Assert.Same(Plugin.PluginForm(), Plugin.FrmPlugin.Parent);
    }

    [Fact]
    public void StartKeepsTheLeadsThatPassTheFilters()
    {
        var cfg = Session.Cfg;
        cfg.PhoneFormat = "+44";
        cfg.IsSaveOnlyHasPhone = true;
        cfg.FilterPhoneInitial = "7,20";
        cfg.FilterUrls = "/ad/103";
        Run("ford");
        // Only two of the six ads read pass the blocked URL, the phone-only rule and the initials;
        // the other four count as ignored.
        Assert.Equal(new[] { "James Smith +447911123456", "Jack Roberts +442079460999" }, Session.Results.Select(r => r.Name + " " + r.Phone));
        Assert.Equal("Inserted: 2  Updated: 0  Ignored: 4", Find<Label>(Plugin.FrmPlugin, "LblCount").Text);
    }

    [Fact]
    public void StartStopsAtTheLimitAndASecondRunUpdates()
    {
        Run("sofa", "2");
        Assert.Equal(new[] { "102", "104" }, Session.Results.Select(r => r.Id));
        // The second run reads the same two ads again, so both become updates. The counters carry
        // over, giving two inserts and two updates.
        Run("sofa", "2");
        Assert.Equal(2, Session.Results.Count);
        Assert.Equal((2, 2), (Session.JmlInsert, Session.JmlUpdate));
    }

    [Fact]
    public void StopEndsARun()
    {
        // A one-second wait after the list request lets Stop act before any ad is read.
        Session.Cfg.IntervalListMin = Session.Cfg.IntervalListMax = 1;
        Run("ford", stop: true);
        Assert.True(Plugin.FrmPlugin.IsDisposed);
        Assert.Empty(Session.Results);
    }

    [Fact]
    public void ResetCountSetsTheCountersToZero()
    {
        Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 3;
        Plugin.ResetCount();
        Assert.Equal("Inserted: 0  Updated: 0  Ignored: 0", Find<Label>(Plugin.FrmPlugin, "LblCount").Text);
    }

    [Fact]
    public void SettingsDialogLoadsResetsAndStores()
    {
        var cfg = Session.Cfg;
        cfg.FilterUrls = "/ad/9";
        string loaded = null, reset = null, info = null;
        var refused = (DialogResult.OK, 1);
        void CloseError(object sender, EventArgs e)
        {
            Application.Idle -= CloseError;
            Application.OpenForms.Cast<Form>().Last().Close();
        }
        void OnIdle(object sender, EventArgs e)
        {
            // Idle also fires inside the dialog's modal loop, so the dialog's fields are driven
            // while ShowDialog is still open.
            var dialog = Application.OpenForms.OfType<FrmVivastreetCoUkSetting>().SingleOrDefault();
            if (dialog == null) return;
            Application.Idle -= OnIdle;
            Control field(string name) => Find<Control>(dialog, name);
            loaded = field("FilterUrls").Text;
            ((Button)field("BtnReset")).PerformClick();
            reset = field("IntervalDetailMax").Text + field("FilterUrls").Text;
            field("FilterPhoneInitial").Text = "7,20";
            info = field("FilterPhoneInitialInfo").Text;
            field("IntervalListMin").Text = field("IntervalDetailMax").Text = "";
            field("FilterUrls").Text = "/ad/1;/ad/2;";
            field("IntervalListMax").Text = "x";
            // The invalid "x" brings up an error window, which CloseError closes on the next idle.
            // The dialog stays open with DialogResult None, and the settings stay unchanged.
            Application.Idle += CloseError;
            Find<Button>(dialog, "btnOK").PerformClick();
            refused = (dialog.DialogResult, cfg.IntervalListMin);
            field("IntervalListMax").Text = "90";
            Find<Button>(dialog, "btnOK").PerformClick();
        }
        Application.Idle += OnIdle;
        Plugin.PluginForm().Show();
        // Returns only after the dialog closes, so the asserts below see the stored settings.
        Find<Button>(Plugin.FrmPlugin, "BtnOptions").PerformClick();
        Plugin.PluginForm().Close();
        Assert.Equal(("/ad/9", "5"), (loaded, reset));
        Assert.StartsWith("7) ｜ 20)", info);
        Assert.Equal((DialogResult.None, 0), refused);
        Assert.Equal((60, 10, "/ad/1;/ad/2", "7,20"), (cfg.IntervalListMin, cfg.IntervalDetailMax, cfg.FilterUrls, cfg.FilterPhoneInitial));
    }
}
