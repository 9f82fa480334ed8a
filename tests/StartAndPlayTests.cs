/*
 * Starts the program through its Main with a book on the command line, then drives playback on an
 * open form: play, pause, timeline clicks, jumps to the ends and to chapters, fast forward, and
 * the timer's update of the timeline.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ChapterMaster.Tests
{
    public class StartAndPlayTests : TestBase
    {
        [Fact]
        public void StartShowsMainWindowWithTheCommandLineFileOpen()
        {
            string title = null;
            int chapters = 0, ticks = 0;
            // The timer ticks on the message loop Main runs, so it can inspect the form while Main
            // is still inside Invoke.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                frmMaster master = Application.OpenForms.OfType<frmMaster>().FirstOrDefault(f => f.Visible);
                if (master == null) return;
                if (!Get<bool>(master, "DoneIt")) Activate(master);
                // The tick waits for the title label to fill, for up to 50 ticks of 200 ms (10 s).
                // Closing the form then ends Main's loop, and Invoke returns.
                if (Get<Label>(master, "labTitle").Text == "" && ++ticks < 50) return;
                timer.Stop();
                title = master.Text;
                chapters = Get<ListBox>(master, "lstTimeLabels").Items.Count;
                master.Close();
            };
            timer.Start();
            // Main is static and non-public, so it is found by reflection and given the book path
            // as its argument list.
            typeof(frmMaster).Assembly.GetType("ChapterMaster.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { new[] { DataFile("book.m4a") } });
            timer.Dispose();
            Assert.Equal("book", title);
            Assert.Equal(3, chapters);
        }

        [Fact]
        public void PlayPauseSeekAndChapterJumpsMoveThePlayer()
        {
            frmMaster master = OpenMaster(DataFile("book.m4a"));
            var player = Get<WMPLib.WindowsMediaPlayer>(master, "player");
            Call(master, "picPlay_Click", master, EventArgs.Empty);
            Pump(400);
            Call(master, "picPause_Click", master, EventArgs.Empty);
            // After about 400 ms of play, the paused position must lie between 0.3 and 2 s, and it
            // must not move over the next 200 ms.
            double paused = player.controls.currentPosition;
            Assert.InRange(paused, 0.3, 2);
            Pump(200);
            Assert.Equal(paused, player.controls.currentPosition);
            // The picture buttons keep the size they can be seen and clicked at, with the small
            // images that replace theirs on play and pause.
            foreach (string name in new[] { "picPlay", "picPause", "picFastForward", "picFastBackward", "picPrevChap", "picNextChap", "picPlus", "picMinus", "picXClose", "picMinimize" })
                Assert.Equal(new System.Drawing.Size(20, 20), Get<PictureBox>(master, name).Size);

            var timeline = Get<ContinuousBar>(master, "progTimeline");
            // A click at half the timeline's width is half of the 12-second book, so 6 s.
            Call(master, "progTimeline_MouseClick", timeline, new MouseEventArgs(MouseButtons.Left, 1, timeline.Width / 2, 5, 0));
            Assert.InRange(player.controls.currentPosition, 5.9, 6.1);
            Assert.Equal("00:00:06", Get<Label>(master, "labCurrent").Text);

            // Ctrl+Right goes to the end at 12 s, and Ctrl+Shift+Left back to 0.
            Call(master, "frm_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.Right));
            Assert.Equal(12, player.controls.currentPosition);
            Call(master, "frm_KeyDown", master, new KeyEventArgs(Keys.Control | Keys.Shift | Keys.Left));
            Assert.Equal(0, player.controls.currentPosition);

            // From 0 the next-chapter jumps land on 4 and then 8, and previous goes back to 4,
            // checked to three decimals.
            Call(master, "picNextChap_Click", master, EventArgs.Empty);
            Assert.Equal(4, player.controls.currentPosition, 3);
            Call(master, "picNextChap_Click", master, EventArgs.Empty);
            Assert.Equal(8, player.controls.currentPosition, 3);
            Call(master, "picPrevChap_Click", master, EventArgs.Empty);
            Assert.Equal(4, player.controls.currentPosition, 3);

            // Holding fast forward for 500 ms must move past 4.01 s, and after the mouse is
            // released the position stays put.
            Call(master, "picFastForward_MouseDown", master, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Pump(500);
            Call(master, "picFastForward_MouseUp", master, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            double forwarded = player.controls.currentPosition;
            Assert.True(forwarded > 4.01, "fast forward moved to " + forwarded);
            Pump(300);
            Assert.Equal(forwarded, player.controls.currentPosition);

            // A player that reports a position a little past the book's length leaves the
            // timeline full.
            player.controls.currentPosition = 12;
            // DurationInSecs is set to 11.8 below the player's 12 s, about 101.7 percent, and the
            // timer tick must still leave the bar at 100.
            typeof(frmMaster).GetField("DurationInSecs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(master, 11.8);
            Call(master, "timer1_Tick", master, EventArgs.Empty);
            Assert.Equal(100, timeline.Value);
        }
    }
}
