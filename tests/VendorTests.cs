/*
 * Tests the update check, registration, trial, About box and web-page menu items by calling the
 * main window's private handlers. Web requests go through a proxy on a fresh loopback port. A
 * Python script there reports a given current version, or nothing listens there at all. The server
 * process is killed in finally, so a failed assertion does not leave it running. Dialogs that the
 * handlers open are answered in turn by the base class's Answer queues.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ChapterMaster.Tests
{
    /// <summary>
    /// Update check and registration against the vendor stand-in server, reached through a proxy
    /// as the start command's http_proxy does; the trial; about; the web pages.
    /// </summary>
    public class VendorTests : TestBase
    {
        /// <summary>
        /// The running vendor server process, or null when none runs; Vendor replaces it and
        /// StopServer kills it.
        /// </summary>
        private Process server;

        private static int FreePort()
        {
            // Binding port 0 lets the system pick an unused port, which is read back and released
            // so the server can bind it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Starts the stand-in with this current version, or points the proxy at a closed port.</summary>
        private void Vendor(string version)
        {
            // The previous server goes first, so an earlier version is never what answers.
            StopServer();
            int port = FreePort();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            // With null, the proxy points at a port where nothing listens, so requests fail as a
            // network error.
            if (version == null) return;
            server = Process.Start(new ProcessStartInfo("python3", Path.Combine(Application.StartupPath, "vendor_server.py") + " " + port + " " + version) { UseShellExecute = false });
            // Tries up to 100 times, 50 ms apart (about five seconds), until a connection
            // succeeds; if none does, it returns anyway and the test's assertions report the
            // failure.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); return; }
                catch (SocketException) { System.Threading.Thread.Sleep(50); }
            }
        }

        private void StopServer()
        {
            // HasExited keeps Kill from being called on a process that already ended.
            if (server != null && !server.HasExited) server.Kill();
            server = null;
        }

        [Fact]
        public void CheckForUpdatesOffersANewerVersionElseSaysUpToDateAndTellsOnlyAManualCheckOfFailure()
        {
            frmMaster master = OpenMaster();
            try
            {
                string asked = null, told = null, failed = null;
                // 1.4.0 is newer than the 1.3.0 the About test expects, so the check should offer
                // it; "No" declines.
                Vendor("1.4.0");
                using (var a = Answer(f => { asked = Text(f); Click(f, "No"); }))
                {
                    Call(master, "mnuCheckVersion_Click", master, EventArgs.Empty);
                    a.Wait(10000);
                }
                Assert.Contains("Version 1.4.0", asked);
                // Equal to the program's version, so the check should say it is up to date.
                Vendor("1.3.0");
                using (var a = Answer(f => { told = Text(f); Click(f, "OK"); }))
                {
                    Call(master, "mnuCheckVersion_Click", master, EventArgs.Empty);
                    a.Wait(10000);
                }
                Assert.Contains("up to date", told);
                Vendor(null);
                using (var a = Answer(f => { failed = Text(f); Click(f, "OK"); }))
                {
                    Call(master, "mnuCheckVersion_Click", master, EventArgs.Empty);
                    a.Wait(10000);
                }
                Assert.StartsWith("Unable to check for updates", failed);
                using (var a = Answer())
                {
                    // Per the test's name, false marks a check not started by the user; a failed
                    // check must then show no dialog within two seconds, and the empty Answer
                    // still records any dialog in Seen.
                    Call(master, "CheckNewVersion", false);
                    Pump(2000);
                    Assert.Empty(a.Seen);
                }
            }
            finally
            {
                StopServer();
            }
        }

        [Fact]
        public void RegisterRefusesAnEmptyKeyAndAKeyTheLicenceServerRefuses()
        {
            frmMaster master = OpenMaster();
            try
            {
                Vendor("1.3.0");
                string[] messages = new string[2];
                // OK with empty fields raises the name message, which the second answer handles
                // through the nested timer. The filled key is then refused by the server (third
                // answer), and Cancel closes the dialog.
                using (Answer(f =>
                {
                    Click(f, "OK");
                    Find(f, "txtName").Text = "A. User";
                    Find(f, "txtKey").Text = "1234-5678";
                    Click(f, "OK");
                    Click(f, "Cancel");
                }, m => { messages[0] = Text(m); Click(m, "OK"); }, m => { messages[1] = Text(m); Click(m, "OK"); }))
                    Call(master, "mnuRegister_Click", master, EventArgs.Empty);
                Assert.StartsWith("Please enter your name", messages[0]);
                Assert.Contains("refused", messages[1]);
                Assert.False(Registration.IsRegistered());
            }
            finally
            {
                StopServer();
            }
        }

        [Fact]
        public void TrialIsRecordedAtTheFirstStartAndOverAfterThirtyDays()
        {
            // Each test has its own app-data folder through XDG_CONFIG_HOME, so this first query
            // records the start and reports 30 days.
            Assert.Equal(30, Registration.TrialDaysLeft());
            Assert.False(Registration.IsExhausted());
            Assert.True(File.Exists(Path.Combine(Globals.GetAppDataPath(), "Trial.txt")));
            // Backdating the recorded start by 31 days, in round-trip format, passes the 30-day
            // limit.
            File.WriteAllText(Path.Combine(Globals.GetAppDataPath(), "Trial.txt"), DateTime.Now.AddDays(-31).ToString("o"));
            Assert.True(Registration.IsExhausted());

            string splash = null;
            bool whole = false;
            // Program.Main runs its own message loop, so this timer reads the first splash shown
            // from inside that loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                frmSplash f = Application.OpenForms.OfType<frmSplash>().FirstOrDefault();
                if (splash != null || f == null) return;
                splash = Text(f);
                // The licence text wraps within the window and is read whole.
                Control lab = Find(f, "labLicence");
                whole = lab.Right <= f.ClientSize.Width && lab.Bottom <= f.ClientSize.Height &&
                    TextRenderer.MeasureText(lab.Text, lab.Font, new System.Drawing.Size(lab.Width, 0), TextFormatFlags.WordBreak).Height <= lab.Height;
            };
            timer.Start();
            // Main is not public and blocks until the program ends; the last assertion checks that
            // no main window was opened.
            typeof(frmMaster).Assembly.GetType("ChapterMaster.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new string[0] });
            timer.Dispose();
            Assert.Contains("trial period is over", splash);
            Assert.True(whole);
            Assert.Empty(Application.OpenForms.OfType<frmMaster>());
        }

        [Fact]
        public void AboutShowsTheSplashWithVersionAndTrialDays()
        {
            frmMaster master = OpenMaster();
            string about = null;
            var clock = Stopwatch.StartNew();
            // The answer only reads the text, so the splash closes itself; its display time must
            // fall between 2 and 10 seconds.
            using (Answer(f => about = Text(f)))
                Call(master, "mnuAbout_Click", master, EventArgs.Empty);
            Assert.Contains("Version 1.3.0", about);
            Assert.Contains("30 days left", about);
            Assert.InRange(clock.ElapsedMilliseconds, 2000, 10000);
        }

        [Fact]
        public void WebPagesThatCannotBeOpenedAreReported()
        {
            frmMaster master = OpenMaster();
            // Each item's page cannot be opened here, so each must show a message; Answers fails
            // on disposal if none appeared.
            foreach (string item in new[] { "mnuTutorial_Click", "mnuSupport_Click", "mnuPurchase_Click", "mnuChapterMasterHome_Click" })
            {
                using (Answer(Press("OK")))
                    Call(master, item, master, EventArgs.Empty);
            }
        }
    }
}
