/*
 * Runs the main window of an audio chapter editor. It opens an AAC file through AACfile and
 * mirrors its chapter stops as TimeMark objects, shown both in the list box and as small labels
 * above the timeline bar. It plays the audio through a Windows Media Player object, whose position
 * drives the bar, the time label and the chapter navigation. Chapter edits go to AACfile first,
 * and the on-screen marks are then rebuilt or repositioned from what it holds, so MarkList and the
 * list box are views of AAC's chapters. Times move between three scales: AAC time units
 * (AACunitsPerSecond per second), seconds for the player, and whole percentages of the bar. Text
 * and cue files can be imported and exported, images pass through ModImage and the image import
 * dialog, and saving either writes a new file or first renames the original.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AAClib;

namespace ChapterMaster {
	public partial class frmMaster : Form
	{
		/// <summary>
		/// Pixel width that ApplyText shortens the painted title to, trimming characters and adding
		/// "...".
		/// </summary>
		const int MaxTitleWidth = 250;
		/// <summary>
		/// TitleLeft and TitleTop give the point where frm_Paint draws the title straight onto the
		/// borderless form.
		/// </summary>
		const int TitleLeft = 210;
		const int TitleTop = 8;
		/// <summary>
		/// Created in frm_Load; every play, pause and seek goes through its controls, and its
		/// positions are in seconds, not AAC units.
		/// </summary>
		private WMPLib.WindowsMediaPlayer player = null;
		/// <summary>
		/// Set only by the argument constructor and only when arguments exist; frm_Activated
		/// handles it once, like a drop.
		/// </summary>
		private readonly string[] CommandLineFileList;
		/// <summary>
		/// The loaded book. It stays null until OpenFile, and ProcessBatch and CorrectHeader set it
		/// back to null, so nearly every handler first checks it and LoadedOK.
		/// </summary>
		private AACfile AAC = null;
		/// <summary>
		/// Snapshot of the grab options taken before the options dialog opens; butOptions_Click
		/// compares against it to decide whether to offer a reimport.
		/// </summary>
		private Options.ImageGrabOptions initGrabOptions;
		/// <summary>
		/// Images that already went through the import dialog, looked up by path so that a later
		/// edit or chapter import reuses the same ModImage.
		/// </summary>
		private ModImages ModifiedImages = new ModImages();
		/// <summary>
		/// Final path of the last edited cover image, used as the lookup key in ModifiedImages the
		/// next time the cover is edited.
		/// </summary>
		private string myCoverPath = "";
		private VersionCheck currentVersion;
		private VersionCheck myVersion;
		/// <summary>
		/// Guards the one-time setup in frm_Activated, because the form is activated many times.
		/// </summary>
		private bool DoneIt = false;
		/// <summary>
		/// Window message and hit-test result used by WndProc to let the borderless window be
		/// dragged.
		/// </summary>
		private const int WM_NCHITTEST   = 0x84;
		private const int HTCAPTION      = 0x02;
		/// <summary>
		/// Starts at 1 so early conversions do not divide by zero. OpenFile and LoadAudioFile
		/// replace it with the file's time scale.
		/// </summary>
		private uint AACunitsPerSecond = 1;
		/// <summary>
		/// Book length in AAC units; it is the base for bar percentages, click seeking and
		/// fast-seek step sizes.
		/// </summary>
		private uint AACtotalUnits = 0;
		private double DurationInSecs = 0;
		/// <summary>
		/// True while playback is stopped or paused; the hover handlers and the chapter jumps read
		/// it to decide which icon to show and whether to resume.
		/// </summary>
		private bool Paused = true;
		/// <summary>
		/// Direction read by timerFast_Tick, set by whichever fast button was pressed.
		/// </summary>
		private bool Forwarding = true;
		/// <summary>
		/// One TimeMark per chapter shown. Each mark's label is also a child control of the form,
		/// so removal must take both the label and the list entry.
		/// </summary>
		private readonly List<TimeMark> MarkList = new List<TimeMark>();
		/// <summary>
		/// Current fast-seek step in AAC units. timerFast_Tick grows it by tickIncrement on each
		/// tick and the mouse-up handlers reset it to zero.
		/// </summary>
		private uint tickDist = 0;
		private uint tickIncrement = 5;
		/// <summary>
		/// Progress form from the last DoSave, kept so that CorrectHeader can close it afterwards.
		/// </summary>
		private frmMessage MessageForm = null;
		private delegate void CompareCurrentVersionDelegate();
		/// <summary>
		/// Pad colour recorded before the options dialog, compared afterwards like initGrabOptions.
		/// </summary>
		private Color initPadColor = Color.Black;

		/// <summary>
		/// Accumulator for one cue-sheet track while ImportTimesFromCueFile reads the lines that
		/// follow its TRACK line.
		/// </summary>
		private struct Track {
			public string title;
			public double startTime;
		}

		public frmMaster()
		{
			this.InitializeComponent();
		}

		public frmMaster(string[] args)
		{
			// An empty argument array leaves the list null, so frm_Activated skips the
			// command-line handling.
			if (args.Length > 0) {
				this.CommandLineFileList = args;
			}
			this.InitializeComponent();
		}

		/// <summary>
		/// Only the Stopped state (1) has an effect: it turns off the position poll timer so the
		/// bar and time label stop updating. Every other state is ignored.
		/// </summary>
		private void Player_PlayStateChange(int NewState)
		{
			switch (NewState)
			{
				case 0: // Undefined
					break;

				case 1: // Stopped
					this.tmrPlayQT.Enabled = false;
					break;

				case 2: // Paused
					break;

				case 3: // Playing
					break;

				case 4: // ScanForward
					break;

				case 5: // ScanReverse
					break;

				case 6: // Buffering
					break;

				case 7: // Waiting
					break;

				case 8: // MediaEnded
					break;

				case 9: // Transitioning
					break;

				case 10: // Ready
					break;

				case 11: // Reconnecting
					break;

				case 12: // Last
					break;
			}
		}

		private void Player_MediaError(object pMediaObject)
		{
			// Reports the URL the player was given; nothing is reset, so the form keeps whatever
			// chapters are loaded.
			MessageBox.Show("An error occurred in loading the media " + player.URL);
		}

		/// <summary>
		/// Stores whether the check was asked for by hand, then requests the current version; the
		/// answer arrives later through the GotVersion event.
		/// </summary>
		private void CheckNewVersion(bool manualcheck) {
			Globals.ManualUpdateCheck = manualcheck;
			currentVersion = new VersionCheck();
			currentVersion.GotVersion += this.GotCurrentVersion;
			currentVersion.RequestCurrentVersion(@"http://www.vendor.example/products/chaptermaster/getversion.php");
		}

		private void GotCurrentVersion() {
			// BeginInvoke queues the comparison onto the form's thread, so the dialogs it shows
			// are created there whatever thread raised GotVersion.
			this.BeginInvoke(new CompareCurrentVersionDelegate(this.CompareCurrentVersion));
		}

		/// <summary>
		/// Compares the built-in version with the fetched one. If the fetched one is newer, it
		/// offers the download page; otherwise it shows an up-to-date message, and both dialogs
		/// hide or show the main window with their own state.
		/// </summary>
		private void CompareCurrentVersion() {
			myVersion = new VersionCheck("1.3.0");
			if (myVersion.CompareTo(currentVersion) < 0) {
				frmAsk fa = new frmAsk(currentVersion.ToString());
				fa.WindowStateChange += this.frm_WindowStateChange;
				DialogResult dr = fa.ShowDialog();
				if (dr == DialogResult.Yes) {
					System.Diagnostics.Process.Start(@"http://www.vendor.example/products/chaptermaster/download.php");
				}
			} else {
				frmMessage fm = new frmMessage("Your version of Chapter Master is up to date.", true);
				fm.SetHeader("No Updates Available");
				fm.WindowStateChange += this.frm_WindowStateChange;
				fm.ShowDialog();
			}
		}

		private void frm_Load(object sender, EventArgs e)
		{
			// The player and its events are set up here, before any file can be opened from the
			// command line or a drop.
			this.player = new WMPLib.WindowsMediaPlayer();
			this.player.PlayStateChange += this.Player_PlayStateChange;
			this.player.MediaError += this.Player_MediaError;
			// Load runs before the first Activated, so this reads Globals.MyOptions as it stands
			// before frm_Activated loads Options.xml.
			if (Globals.MyOptions.CheckForUpdates) this.CheckNewVersion(false);
		}

		private void frm_Activated(object sender, EventArgs e)
		{
			if (!this.DoneIt) {
				this.DoneIt = true;
				this.AllowDrop = true;
				// Options are read from Options.xml beside the executable; frm_FormClosing writes
				// them back to the same place.
				Globals.MyOptions = Options.Load(Path.Combine(Application.StartupPath, "Options.xml"));
				// Index 3 of imagesSmall is the lit pause icon, matching the initial Paused state.
				this.picPause.Image = this.imagesSmall.Images[3];
				this.nudInterval.Value = (decimal)Globals.MyOptions.DefaultInterval;
				if (Registration.IsRegistered()) {
					this.mnuPurchase.Visible = false;
					this.mnuRegister.Visible = false;
				}
				// A single argument takes the same path as a single dropped file, chosen by
				// extension, and several take the multiple-drop checks.
				if (this.CommandLineFileList != null) {
					if (this.CommandLineFileList.Length > 0) {
						if (this.CommandLineFileList.Length == 1) {
							string f = CommandLineFileList[0];
							this.ProcessDroppedFile(f);
						} else {
							this.ProcessMultipleDroppedFiles(this.CommandLineFileList);
						}
					}
				}
			}
		}

		private void picXClose_Click(object sender, EventArgs e)
		{
			this.CloseMe();
		}

		/// <summary>
		/// The form closes at once only when a loaded file has no unsaved changes. Every other path
		/// closes through timerCloseMe, one second later, and Cancel leaves the form open.
		/// </summary>
		private void CloseMe() {
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				if (!this.AAC.NeedsSave) {
					this.Close();
				} else {
					switch (MessageBox.Show("File has changed.  Save the file?", "Changed file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)) {
						case (DialogResult.Cancel):
							break;
						case (DialogResult.Yes):
							// The save runs to completion first, and then the close is deferred to
							// the timer.
							this.SaveFile();
							this.timerCloseMe.Enabled = true;
							break;
						case (DialogResult.No):
							this.timerCloseMe.Enabled = true;
							break;
					}
				}
			} else {
				this.timerCloseMe.Enabled = true;
			}
		}

		/// <summary>
		/// Answering HTCAPTION for any point inside the client area lets the user drag the
		/// borderless window from its background. Child controls receive their own hit tests, so
		/// clicks on them still work.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NCHITTEST) {
				// LParam carries the screen x and y in its low and high words, which the
				// Point(int) constructor splits apart before conversion to client coordinates.
				Point clientPos = this.PointToClient(new Point((int)m.LParam.ToInt64()));
				if (ClientRectangle.Contains(clientPos)) {
					m.Result = new IntPtr(HTCAPTION);
					return;
				}
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Draws text straight onto the window's surface rather than through a label, so the text
		/// must be redrawn on every paint (see frm_Paint).
		/// </summary>
		private void ApplyText(int x, int y, string drawString, Color textColor) {
			Font drawFont = new Font("Tahoma", 12, FontStyle.Regular);
			using (Graphics graphics = Graphics.FromHwnd(this.Handle)) {
				graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				SolidBrush drawBrush = new SolidBrush(textColor);
				StringFormat drawFormat = new StringFormat();
				PointF drawPoint = new PointF(x, y);
				drawFormat.Alignment = StringAlignment.Near;
				drawFormat.LineAlignment = StringAlignment.Near;
				string workString = drawString;
				SizeF stringSize = graphics.MeasureString(workString, drawFont);
				int l = drawString.Length;
				// Drops one character at a time and appends "..." until the measured width fits
				// MaxTitleWidth or only three characters remain. For example, a title measuring
				// 300 px loses trailing characters until "Some long tit..." measures 250 px or
				// less.
				while (stringSize.Width > MaxTitleWidth && l > 3) {
					l -= 1;
					workString = drawString.Substring(0, l) + "...";
					stringSize = graphics.MeasureString(workString, drawFont);
				}
				drawString = workString;
				graphics.DrawString(drawString, drawFont, drawBrush, drawPoint, drawFormat);
				graphics.Dispose();
				drawFormat.Dispose();
				drawBrush.Dispose();
				drawFont.Dispose();
			}
		}

		/// <summary>
		/// Reads a cue sheet line by line. Each TRACK line saves the track gathered so far and
		/// starts a new one, TITLE and INDEX 01 lines fill in the current track, and the last track
		/// is saved after the loop. Tracks whose start is zero are never added.
		/// </summary>
		private void ImportTimesFromCueFile(string file) {
			if (this.AAC != null) {
				if (this.AAC.LoadedOK) {
					try {
						using (TextReader CF = new StreamReader(file, true)) {
							string s = CF.ReadLine();
							Track track = new Track();
							bool doIt = false;
							char[] nq = {'"', ' '};
							char[] colon = {':'};
							while (s != null) {
								s = s.Trim();
								// Before the first TRACK line, doIt is false, so sheet-level lines
								// such as the album TITLE are ignored.
								if (doIt && !s.Contains("TRACK")) {
									if (s.Contains("TITLE")) {
										// Substring(6) skips "TITLE " and the trim removes quotes
										// and spaces, so TITLE "Part One" gives Part One.
										track.title = s.Substring(6).Trim(nq);
									}
									if (s.Contains("INDEX 01")) {
										// Substring(9) skips "INDEX 01 " and the rest splits as
										// mm:ss:ff. For example, 12:30:45 gives 12 × 60 + 30 +
										// 45/75 = 750.6 seconds.
										string[] ar = s.Substring(9).Split(colon);
										if (ar.Length >= 3) {
											// A number that fails to parse leaves startTime
											// unchanged, so the track can still be skipped by the
											// zero test.
											try {
												double mins = Convert.ToDouble(ar[0]);
												double secs = Convert.ToDouble(ar[1]);
												double frames = Convert.ToDouble(ar[2]);
												// Cue frames are 75 per second, so the frame count
												// adds a fraction of a second.
												track.startTime = (double)(mins * 60) + secs + (frames / 75);
											} catch (Exception) { }
										}
									}
								} else {
									if (s.Contains("TRACK")) {
										// Saves the finished previous track before this TRACK line
										// starts a new one.
										if (track.startTime > 0) {
											TimeSpan ts = TimeSpan.FromSeconds(track.startTime);
											this.AAC.AddChapterStop(ts, track.title);
										}
										doIt = true;
										track = new Track();
									}
								}
								s = CF.ReadLine();
							}
							CF.Close();
							// The final track has no following TRACK line to save it, so it is
							// added here.
							if (track.startTime > 0) {
								TimeSpan ts = TimeSpan.FromSeconds(track.startTime);
								this.AAC.AddChapterStop(ts, track.title);
							}
						}
					} catch (Exception err) {
						MessageBox.Show("Error reading text file " + err.Message, "Error");
					} finally {
						// Runs even after an error, so any stops added before the failure appear
						// in the list.
						this.RebuildChapterList();
					}
				}
			}
		}

		/// <summary>
		/// Reads the format that ExportTimesToTextFile writes. Lines starting with "//" are
		/// comments, except the "Cover artwork | path" line, which sets the artwork. Every other
		/// line is "time title", optionally followed by "| image path".
		/// </summary>
		private void ImportTimesFromTextFile(string file) {
			if (this.AAC != null) {
				if (this.AAC.LoadedOK) {
					try {
						using (TextReader TI = new StreamReader(file, true)) {
							string s = TI.ReadLine();
							while (s != null) {
								s = s.Trim();
								if (s.StartsWith("//")) {
									if (s.Contains("Cover artwork")) {
										// Splitting on '|' and dropping empty parts leaves the
										// image path as the second part.
										String[] ar = s.Split(new char[] {'|'}, StringSplitOptions.RemoveEmptyEntries);
										if (ar.Length > 1) {
											string imgpath = ar[1].Trim();
											if (File.Exists(imgpath)) {
												try {
													// An unreadable image is skipped silently and the
													// rest of the file is still imported.
													Image i = Image.FromFile(imgpath);
													AAC.PutArtwork(i);
													ShowExampleImage(i);
												} catch { }
											}
										}
									}
								} else {
									// The time ends at the first space or tab. A line with no
									// separator, or one that starts with one, gives i ≤ 0 and is
									// skipped.
									int i = s.IndexOfAny(new char[] {' ', '\t'});
									if (i > 0) {
										string a = s.Substring(0, i).Trim();
										string b = s.Substring(i).Trim();
										string img = "";
										int j = b.IndexOf('|');
										// An image part is taken only when '|' is not the first
										// character of the title part and at least two characters
										// follow it.
										if ((j > 0) & (j < b.Length-2)) {
											img = b.Substring(j + 1).Trim();
											// Keeps the title before the separator, minus the
											// character just ahead of it, which is the space in
											// the exported "title | path" form.
											b = b.Substring(0, j-1).Trim();
										}
										TimeSpan ts;
										// If the first parse fails, commas become dots and the
										// parse is tried again, so "00:12:30,5" and "00:12:30.5"
										// both give the same stop.
										if (TimeSpan.TryParse(a, out ts)) {
											this.AAC.AddChapterStop(ts, b);
											// An image is attached only if its file exists;
											// File.Exists returns false for the empty string used
											// when there is no image part.
											if (File.Exists(img)) {
												AAC.AddImage(ts, img);
											}
										} else {
											a = a.Replace(',', '.');
											if (TimeSpan.TryParse(a, out ts)) {
												this.AAC.AddChapterStop(ts, b);
												if (File.Exists(img)) {
													AAC.AddImage(ts, img);
												}
											}
										}
									}
								}
								s = TI.ReadLine();
							}
							TI.Close();
						}
					} catch (Exception err) {
						MessageBox.Show("Error reading text file " + err.Message, "Error");
					} finally {
						this.RebuildChapterList();
					}
				}
			}
		}

		/// <summary>
		/// Writes a header of "//" comment lines, an optional cover line, one line per chapter in
		/// list order, and a footer. This is the layout ImportTimesFromTextFile reads back. With
		/// IncludeImages set, the cover and chapter images are copied beside the output file.
		/// </summary>
		private void ExportTimesToTextFile(string filename, bool IncludeImages) {
			if (this.AAC != null) {
				if (this.AAC.LoadedOK) {
					string fn = Globals.ExtractFilename(this.AAC.SourcePath, false);
					try {
						using (TextWriter TO = new StreamWriter(filename, false, Encoding.UTF8)) {
							TO.WriteLine("// ---------------------------------------------------------------------------------------");
							TO.WriteLine("// " + this.labTitle.Text.ToUpper());
							TO.WriteLine("// ---------------------------------------------------------------------------------------");
							TO.WriteLine("// Chapter Master Export File (UTF-8 Encoded)");
							TO.WriteLine("// Syntax is as follows:   HH:MM:SS.F Chapter name | (optional) Path to image file");
							TO.WriteLine("//       where: HH=hours, MM=minutes SS=seconds .F=(optional fraction of a second)");
							TO.WriteLine("// ---------------------------------------------------------------------------------------");
							string dpath = Globals.GetAppDataPath();
							if (IncludeImages) {
								System.Drawing.Image i = this.AAC.GetArtwork();
								if (i != null) {
									// The cover is saved as PNG beside the export file, named
									// after the source file with "_cover.png". Any existing file
									// of that name is deleted first, and failures silently leave
									// out the cover line.
									string artname = Path.Combine(Globals.ExtractPath(filename), Globals.SafeFileName(fn) + "_cover.png");
									try {
										if (System.IO.File.Exists(artname)) {
											System.IO.File.Delete(artname);
										}
										i.Save(artname, System.Drawing.Imaging.ImageFormat.Png);
										TO.WriteLine("// Cover artwork | " + artname);
										TO.WriteLine("// ---------------------------------------------------------------------------------------");
									} catch (Exception) { }
								}
							}
							TO.WriteLine();
                            foreach (TimeMark tm in this.lstTimeLabels.Items) {
                                StringBuilder b = new StringBuilder();
                                if (tm.Chapter != null) {
                                    // The fraction is milliseconds rounded to one decimal. For
                                    // example, 01:02:03.470 gives msecs 0.5, secs 3.5 and the line
                                    // "01:02:03.5 Title".
                                    double msecs = Math.Round(tm.Chapter.StartTime.Milliseconds/1000d, 1);
                                    double secs = tm.Chapter.StartTime.Seconds + msecs;
                                    b.Append(tm.Chapter.StartTime.Hours.ToString("00") + ":");
                                    b.Append(tm.Chapter.StartTime.Minutes.ToString("00") + ":");
                                    // A fraction that rounds below a tenth is written as whole
                                    // seconds, such as "01:02:03 Title".
                                    if (msecs < 0.1)
                                        b.Append(tm.Chapter.StartTime.Seconds.ToString("00") + " ");
                                    else
                                        b.Append(secs.ToString("00.0") + " ");
                                    b.Append(tm.Chapter.Text);
                                    if (IncludeImages) {
                                        ChapterInfo ci = tm.Chapter;
                                        if (!string.IsNullOrEmpty(ci.ImagePath)) {
                                            try {
                                                // Each chapter image is copied into the export
                                                // folder under its own file name, overwriting any
                                                // file there. The chapter's ImagePath and
                                                // SourceImagePath are then pointed at the copy, so
                                                // exporting changes the in-memory chapters.
                                                string imgpath = Path.Combine(Globals.ExtractPath(filename), Globals.ExtractFilename(ci.ImagePath));
                                                // The copy is skipped when the image is already in
                                                // the export folder, since copying a file onto
                                                // itself would fail.
                                                if (ci.ImagePath != imgpath)
                                                    System.IO.File.Copy(ci.ImagePath, imgpath, true);
                                                ci.SourceImagePath = imgpath;
                                                ci.ImagePath = ci.SourceImagePath;
                                                b.Append(" | " + ci.SourceImagePath);
                                            } catch (System.IO.IOException err) {
                                                MessageBox.Show("Unable to extract image file: " + err.Message, "Error");
                                            }
                                        }
                                    }
                                    TO.WriteLine(b.ToString());
                                }
                            }
							TO.WriteLine();
							TO.WriteLine("// ---------------------------------------------------------------------------------------");
							TO.WriteLine("// Generated by Chapter Master http://www.vendor.example/products/chaptermaster");
							TO.WriteLine("// ---------------------------------------------------------------------------------------");
							TO.Flush();
							TO.Close();
						}
					} catch (Exception err) {
						MessageBox.Show("Error writing text file " + err.Message, "Error");
					}
				}
			}
		}

		private void DialogOpenFile() {
			// Several files may be chosen; one opens normally, and more lead to the batch question
			// below.
			this.dlgOpen.Multiselect = true;
			dlgOpen.Title = "Open AAC audio file or files";
			// Starts in the last folder audio was opened from, or in the user's music folder if
			// that folder no longer exists.
			this.dlgOpen.InitialDirectory = Directory.Exists(Globals.MyOptions.LastOpenAudioPath) ? Globals.MyOptions.LastOpenAudioPath : Globals.GetMyMusic();
			if (this.dlgOpen.ShowDialog() == DialogResult.OK) {
				if (this.dlgOpen.FileNames.Length == 1) {
					Globals.MyOptions.LastOpenAudioPath = Globals.ExtractPath(this.dlgOpen.FileNames[0]);
					if (this.OpenFile(this.dlgOpen.FileNames[0])) {
						this.Show();
					} else {
						// A failed open closes the whole window rather than leaving an empty
						// editor.
						this.Close();
						return;
					}
					this.lstTimeLabels.Focus();
				}
				if (dlgOpen.FileNames.Length > 1) {
					Globals.MyOptions.LastOpenAudioPath = Globals.ExtractPath(this.dlgOpen.FileNames[0]);
					if (MessageBox.Show("You have selected multiple files.\r\n\r\nDo you want to process them all as a batch?", "Multiple files", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						// ProcessBatch clears the current book and hands all chosen files to the
						// batch form.
						this.ProcessBatch(this.dlgOpen.FileNames);
					} else {
						MessageBox.Show("Loading only the first file selected.", "Single file", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						this.OpenFile(this.dlgOpen.FileNames[0]);
						this.Show();
						this.lstTimeLabels.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Resets the window from the previous book, replaces the AACfile, and reads the new file.
		/// It then sets the save target, the time scale and the player source, rebuilds the marks,
		/// makes sure a Start chapter exists and picks the image view. It returns false on any
		/// exception; if the audio cannot be given to the player, it also closes the form.
		/// </summary>
		private bool OpenFile(string filename) {
			this.labTitle.Text = "";
			this.Text = "Chapter Master";
			// ClearAll must run while the old AACfile is still loaded, because it returns early
			// when AAC is null or not loaded.
			this.ClearAll();
			// ClearAll gave the old book a Start mark; the new book makes its own.
			foreach (TimeMark m in this.MarkList) {
				this.Controls.Remove(m.MarkLabel);
			}
			this.MarkList.Clear();
			this.ReloadListBox();
			if (this.AAC != null) {
				this.AAC.Dispose();
				this.AAC = null;
			}
			// InterpretMetaData is set before ReadFile so the metadata is read with the file.
			this.AAC = new AACfile {InterpretMetaData = true};
			// The progress handler pumps messages during the long read, and the error handler logs
			// and shows AACfile's messages.
			this.AAC.ProcessingProgress += this.AAC_ProcessingProgress;
			this.AAC.ReportError += this.AAC_ReportError;
			ModImage.CleanOutTempImages();
            this.Cursor = Cursors.WaitCursor;
			bool worked;
			// The wait form is modeless; DoEvents lets it paint before ReadFile blocks the thread.
			frmMessage FM = new frmMessage("Please wait while file is processed.");
			FM.SetHeader("Please wait...");
			FM.SetFormText("Opening");
			FM.WindowStateChange += this.frm_WindowStateChange;
			FM.Show();
			Application.DoEvents();
			string filepath = filename;
			try {
                this.AAC.ReadFile(filepath);
                if (this.AAC.LoadedOK) {
					// Any source that is not .m4b gets a save target of the same name with .m4b in
					// the same folder; for example, book.m4a saves as book.m4b.
					if (Globals.ExtractExtension(this.AAC.SourcePath) != "m4b") {
						this.AAC.DestPath = Path.Combine(Globals.ExtractPath(this.AAC.SourcePath), Globals.ExtractFilename(this.AAC.SourcePath, false) + ".m4b");
					}
					this.AAC.SetDefaultImage(Path.Combine(Application.StartupPath, "default.png"));
					FM.SetMessage("Processed AAC, preparing audio");
					FM.SetFormText("Preparing audio");
					// The same values are read again in LoadAudioFile; both are needed before
					// RebuildChapterList positions any mark.
					this.AACunitsPerSecond = this.AAC.GetMovieTimeUnitsPerSecond();
					this.AACtotalUnits = this.AAC.GetMovieDurationInTimeUnits();
					this.DurationInSecs = this.AACtimeToSeconds(this.AACtotalUnits);
					if (this.LoadAudioFile(filepath)) {
						this.RebuildChapterList();
						this.CheckStartChap();
						FM.SetHeader("Finished!");
						this.labTitle.Text = Globals.ExtractFilename(filepath, false);
						this.Text = this.labTitle.Text;
						// Selecting the first item raises SelectedIndexChanged, which seeks to
						// that chapter and shows its image.
						if (this.lstTimeLabels.Items.Count > 0)
							this.lstTimeLabels.SelectedIndex = 0;
					} else {
						MessageBox.Show("Unable to load file " + filepath, "Error!");
						this.Close();
						return false;
					}
				}
				// load cover art, or display first chapter
				if (this.CoverArtExists() || (this.AAC.GetVideoTrack() == null)) {
                    // Reached when the file has artwork or no video track; the chapter-image view
                    // is used only when there is a video track but no artwork.
                    this.radCoverArt.Checked = true;
                    this.GetCoverArt();
                } else {
                    this.radChapterArt.Checked = true;
                }
                worked = true;
			} catch (EndOfStreamException) {
				MessageBox.Show("Sorry, this file is too big to open.", "Error");
				this.labTitle.Text = "Error!";
				this.Text = "Chapter Master";
				worked = false;
			} catch (Exception err) {
				MessageBox.Show("Unable to open file: " + err.Message, "Error");
				this.labTitle.Text = "Error!";
				this.Text = "Chapter Master";
				worked = false;
			} finally {
				this.Cursor = Cursors.Default;
				try {
					FM.Close();
				} catch { }
				this.Refresh();
			}
			return worked;
		}

		/// <summary>
		/// Shows the artwork and returns true only when a loaded file has artwork; CoverArtExists
		/// performs the same test without displaying anything.
		/// </summary>
		private bool GetCoverArt() {
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				Image ext = this.AAC.GetArtwork();
				if (ext != null) {
					this.ShowExampleImage(ext);
					return true;
				}
			}
			return false;
		}

		private bool CoverArtExists() {
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				Image ext = this.AAC.GetArtwork();
				if (ext != null) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Child forms report their window state through this handler. Minimizing one hides the
		/// main window and restoring it brings the main window back, so the two act as one.
		/// </summary>
		private void frm_WindowStateChange (FormWindowState windowState)
		{
			if (windowState == System.Windows.Forms.FormWindowState.Minimized) {
				this.Hide();
			} else {
				this.Show();
				this.Refresh();
			}
		}

		private double AACtimeToSeconds(uint aactime) {
			// A zero time scale gives 0 seconds instead of a division by zero. For example, 441000
			// units at 44100 per second give 10 seconds.
			if (this.AACunitsPerSecond > 0)
				return ((double)aactime) / ((double)this.AACunitsPerSecond);
			else
				return 0;
		}

		private TimeSpan AACtimeToTimeSpan(uint aactime) {
			// TimeSpan ticks are 100 ns, so seconds are multiplied by 10,000,000.
			return new TimeSpan(System.Convert.ToInt64(this.AACtimeToSeconds(aactime) * 10000000));
		}

		private uint SecondsToAACtime(double seconds) {
			// The cast truncates; for example, 1.5 seconds at 44100 units per second gives 66150
			// units.
			return (uint)(this.AACunitsPerSecond * seconds);
		}

		/// <summary>
		/// The player's position in seconds over the book length, capped at 100 and truncated. For
		/// example, 90 seconds into a 360-second book gives 25.
		/// </summary>
		private int CurrentPositionAsPercentage() {
			double CurrPos = this.player.controls.currentPosition;
			double wanted = 100 * (CurrPos / this.DurationInSecs);
			if (wanted > 100)
				wanted = 100;
			return (int)wanted;
		}

		/// <summary>
		/// Integer percentage of the book, capped at 100, and 0 while the length is unknown; for
		/// example, 30000 of 120000 units gives 25.
		/// </summary>
		private int AACtimeToPercentage(uint aactime) {
			if (this.AACtotalUnits > 0) {
				double wanted = 100 * ((double)aactime / this.AACtotalUnits);
				if (wanted > 100)
					wanted = 100;
				return (int)wanted;
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Same ratio as AACtimeToPercentage but as an unrounded fraction between 0 and 1.
		/// </summary>
		private double AACtimeToRatio(uint aactime) {
			if (this.AACtotalUnits > 0) {
				double wanted = ((double)aactime / (double)this.AACtotalUnits);
				if (wanted > 1)
					wanted = 1;
				return wanted;
			} else {
				return 0;
			}
		}

		private bool LoadAudioFile(string filename) {
			if (this.AAC != null) {
				this.AACtotalUnits = this.AAC.GetMovieDurationInTimeUnits();
				this.AACunitsPerSecond = this.AAC.GetMovieTimeUnitsPerSecond();
				this.DurationInSecs = this.AACtimeToSeconds(this.AACtotalUnits);
				// The designer sets the bar maximum to 10000; it is reset to 100 here so that the
				// whole percentages used throughout fill it exactly.
				this.progTimeline.Maximum = 100;
				TimeSpan ts = this.AACtimeToTimeSpan(this.AACtotalUnits);
				this.labEndTime.Text = Globals.TimeCode(ts, 0);
			}
			// With autoStart off, assigning the URL loads the file without playing. The method
			// returns true on every path.
			this.player.settings.autoStart = false;
			this.player.URL = filename;
			return true;
		}

		/// <summary>
		/// Adds a "Start" chapter at zero when none exists, then restores NeedsSave, so that this
		/// automatic stop alone does not mark the file as changed.
		/// </summary>
		private void CheckStartChap() {
			if (this.AAC != null) {
				if (!this.StartTimeExists()) {
					bool oldNeedsSave = this.AAC.NeedsSave;
					this.AddStartChap();
					this.AAC.NeedsSave = oldNeedsSave;
				}
			}
		}

		/// <summary>
		/// Scans the list in order for a chapter at exactly zero, and returns false as soon as it
		/// meets a mark without a chapter.
		/// </summary>
		private bool StartTimeExists() {
			TimeSpan start = new TimeSpan(0, 0, 0);
			foreach (TimeMark m in this.lstTimeLabels.Items) {
				if (m.Chapter != null) {
					if (m.Chapter.StartTime == start) {
						return true;
					}
				} else {
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Replaces every mark from AAC's chapter list, removing the old labels from the form
		/// before adding the new ones. When AAC has no chapters, the existing marks are left as
		/// they are; in both cases the undo state is cleared.
		/// </summary>
		private void RebuildChapterList () {
			this.ClearUndo();
			List<ChapterInfo> Chaps = this.AAC.GetChapters();
			if ((Chaps != null) && (Chaps.Count > 0)) {
				this.SuspendLayout();
				foreach (TimeMark m in this.MarkList) {
					this.Controls.Remove(m.MarkLabel);
				}
				this.MarkList.Clear();
				foreach (ChapterInfo ci in Chaps) {
					TimeMark mark = this.MakeTimeMark(ci);
					this.MarkList.Add(mark);
				}
				foreach (TimeMark m in this.MarkList) {
					this.Controls.Add(m.MarkLabel);
				}
				this.ReloadListBox();
				this.ResumeLayout();
			}
		}

		private void ClearUndo() {
			// Equal before and after values make UnDoAdjust do nothing, so this disables the last
			// adjustment's undo.
			this.StartTimeBeforeAdjust = 0;
			this.StartTimeAfterAdjust = 0;
			this.ChapTextBeforeAdjust = "";
		}

		private void ReloadListBox() {
			this.lstTimeLabels.SuspendLayout();
			this.lstTimeLabels.Items.Clear();
			// MarkList is sorted before the list box is filled, so list order follows TimeMark's
			// own ordering, and every highlight is cleared.
			this.MarkList.Sort();
			foreach (TimeMark m in this.MarkList) {
				this.lstTimeLabels.Items.Add(m);
				m.Highlight (false);
			}
			this.lstTimeLabels.ResumeLayout();
		}

		/// <summary>
		/// Places a new mark at the bar's left edge plus the chapter's percentage times the pixels
		/// per percent. For example, on a 506-px bar at x = 22, a chapter halfway through lands at
		/// 22 + 50 × 5.06 = 275. It returns null if the time conversion throws.
		/// </summary>
		private TimeMark MakeTimeMark(ChapterInfo chap) {
			uint aactime = 0;
			try {
				aactime = this.AAC.ConvertTextTimeToMovieTime(chap.StartTimeInUnits);
			} catch {
				return null;
			}
			// The percentage is a whole number, so marks snap to 1% steps, about 5 px on the
			// designer's 506-px bar.
			double dblLeft = (double)this.AACtimeToPercentage(aactime) * this.GetPixelsPerPercentagePoint();
			int Left = this.progTimeline.Left + (int)dblLeft;
			// Moves the mark left, one pixel at a time, until its right edge is inside the bar, so
			// a chapter near the end stays visible.
			while (Left + TimeMark.StandardWidth >= this.progTimeline.Left + this.progTimeline.Width) {
				Left--;
			}
			// Marks sit 5 px above the bar's top edge.
			int Top = this.progTimeline.Top - 5;
			TimeMark mark = new TimeMark(Left, Top, Color.Black, Color.Yellow);
			mark.Chapter = chap;
			return mark;
		}

		/// <summary>
		/// Repositions an existing mark with the same arithmetic as MakeTimeMark. If the conversion
		/// fails, aactime stays 0 and the mark moves to the bar's start. DoEvents lets the moved
		/// label repaint at once.
		/// </summary>
		private void AdjustTimeMarkLabel(TimeMark mark) {
			if (mark.Chapter != null) {
				long chaptime = mark.Chapter.StartTimeInUnits;
				uint aactime = 0;
				try {
					aactime = this.AAC.ConvertTextTimeToMovieTime(chaptime);
				} catch { }
				int Left = this.progTimeline.Left + SafeConvertToInt32(this.AACtimeToPercentage(aactime) * this.GetPixelsPerPercentagePoint());
				while (Left + TimeMark.StandardWidth >= this.progTimeline.Left + this.progTimeline.Width) {
					Left--;
				}
				int Top = this.progTimeline.Top - 5;
				mark.SetPosition(Left, Top);
				Application.DoEvents();
			}
		}

		private int ConvertTextTimeToQuickTime(long timeunits) {
			double c = (double)timeunits / (double)this.AACtotalUnits * this.AACtotalUnits;
			return this.SafeConvertToInt32(c);
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest whole number. Values too large give Int32.MaxValue
		/// − 1, and any other failure gives 0.
		/// </summary>
		private int SafeConvertToInt32(double inval) {
			try {
				return Convert.ToInt32(inval);
			} catch (OverflowException) {
				return Int32.MaxValue - 1;
			} catch (Exception) {
				return 0;
			}
		}

		/// <summary>
		/// A uint above Int32.MaxValue overflows and is clamped the same way.
		/// </summary>
		private int SafeConvertToInt32(uint inval) {
			try {
				return Convert.ToInt32(inval);
			} catch (OverflowException) {
				return Int32.MaxValue - 1;
			} catch (Exception) {
				return 0;
			}
		}

		private double GetPixelsPerPercentagePoint() {
			// The bar width over 100; for example, 506 px gives 5.06 px per percent.
			return (double)this.progTimeline.Width / (double)100;
		}

		private void AAC_ReportError (string message)
		{
			Globals.AddToLog(message);
			MessageBox.Show(message, "ChapterMaster");
		}

		/// <summary>
		/// Pumps messages during AACfile's long processing so the window and the progress form keep
		/// repainting.
		/// </summary>
		private void AAC_ProcessingProgress (double percentage, AACfile.ProcessingPhases phase) {
			Application.DoEvents();
		}

		private void butOpen_Click(object sender, EventArgs e)
		{
			this.DialogOpenFile();
		}

		private void picSave_Click(object sender, EventArgs e)
		{
			this.SaveFile();
		}

		/// <summary>
		/// Saves with the chosen option, then reloads the player from SourcePath, because both save
		/// paths clear the player's URL to release the file. After a rename save, SourcePath points
		/// at the renamed original.
		/// </summary>
		private void SaveFile() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			switch (Globals.MyOptions.SaveOption) {
			case (Options.SaveOptions.PromptForNew):
				this.DoSavePromptForNew();
				this.LoadAudioFile(this.AAC.SourcePath);
				break;
			case (Options.SaveOptions.RenameOriginal):
				this.DoSaveRenameOriginal("~");
				this.LoadAudioFile(this.AAC.SourcePath);
				break;
			}
		}

		/// <summary>
		/// Suggests the source name with .m4b in the source folder. A different name releases the
		/// player, sets it as the target and saves. The same name offers to rename the original
		/// instead, and declining that saves nothing.
		/// </summary>
		private void DoSavePromptForNew() {
			this.dlgSave.FileName = Globals.ExtractFilename(this.AAC.SourcePath, false) + ".m4b";
			this.dlgSave.InitialDirectory = Globals.ExtractPath(this.AAC.SourcePath);
			if (this.dlgSave.ShowDialog() == DialogResult.OK) {
				if (this.dlgSave.FileName != this.AAC.SourcePath) {
					// Clearing the player's URL releases its hold on the audio file before AACfile
					// copies from it.
					this.player.URL = "";
					this.AAC.DestPath = this.dlgSave.FileName;
				} else {
					DialogResult dr = MessageBox.Show("You are trying to save with the same file name and location as the original.\r\n\r\nDo you want to rename the original file?", "Same file chosen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (dr == DialogResult.Yes) {
						this.AAC.DestPath = this.AAC.SourcePath;
						this.DoSaveRenameOriginal("~");
					}
					return;
				}
				this.DoSave();
			}
		}

		/// <summary>
		/// When the target is the source itself, the source is first moved to the prefix plus its
		/// name in the same folder, replacing any earlier file there, and becomes the file read
		/// from. For example, with "~", book.m4b is moved to ~book.m4b and the new book.m4b is
		/// written in its place.
		/// </summary>
		private void DoSaveRenameOriginal(string prefix) {
			this.player.URL = "";
			if (this.AAC.SourcePath == this.AAC.DestPath) {
				string origfile = Path.Combine(Globals.ExtractPath(this.AAC.SourcePath), prefix + Globals.ExtractFilename(this.AAC.SourcePath));
				try {
					if (File.Exists(origfile))
						File.Delete(origfile);
					File.Move(this.AAC.SourcePath, origfile);
				} catch (Exception e) {
					// If the original cannot be moved, the user is sent to the new-name prompt
					// instead of overwriting.
					MessageBox.Show("Unable to overwrite original source file: " + e.Message + "\r\n\r\nYou'll now be prompted for a new file name.", "Sorry!");
					this.DoSavePromptForNew();
					return;
				}
				this.AAC.SourcePath = origfile;
			}
			this.DoSave();
		}

		/// <summary>
		/// The progress form stays open after the save and reports the result; it is kept in
		/// MessageForm so that CorrectHeader can close it.
		/// </summary>
		private void DoSave() {
			this.Cursor = Cursors.WaitCursor;
            this.MessageForm = new frmMessage("Copying data from original file... this can take a few minutes");
            this.MessageForm.WindowStateChange += this.frm_WindowStateChange;
            this.MessageForm.Show();
            Application.DoEvents();
            if (this.AAC.SaveFile()) {
                this.MessageForm.SetHeader("Finished");
                this.MessageForm.SetMessage("Save completed!", true);
                this.MessageForm.WindowState = FormWindowState.Normal;
			} else {
                this.MessageForm.SetHeader("Failed!");
                this.MessageForm.SetMessage("Save failed!", true);
                this.MessageForm.WindowState = FormWindowState.Normal;
			}
            this.Cursor = Cursors.Default;
		}

		private void picPrevChap_MouseEnter(object sender, EventArgs e)
		{
			// imagesSmall holds icon pairs: the even index is the normal icon and the next odd
			// "R_" index its hover version. Here, 10 and 11 are for the previous-chapter icon.
			this.picPrevChap.Image = this.imagesSmall.Images[11];
		}

		private void picPrevChap_MouseLeave(object sender, EventArgs e)
		{
			this.picPrevChap.Image = this.imagesSmall.Images[10];
		}

		private void picNextChap_MouseEnter(object sender, EventArgs e)
		{
			this.picNextChap.Image = this.imagesSmall.Images[9];
		}

		private void picNextChap_MouseLeave(object sender, EventArgs e)
		{
			this.picNextChap.Image = this.imagesSmall.Images[8];
		}

		private void picFastBackward_MouseEnter(object sender, EventArgs e)
		{
			this.picFastBackward.Image = this.imagesSmall.Images[7];
		}

		private void picFastBackward_MouseLeave(object sender, EventArgs e)
		{
			this.picFastBackward.Image = this.imagesSmall.Images[6];
		}

		private void picFastForward_MouseEnter(object sender, EventArgs e)
		{
			this.picFastForward.Image = this.imagesSmall.Images[5];
		}

		private void picFastForward_MouseLeave(object sender, EventArgs e)
		{
			this.picFastForward.Image = this.imagesSmall.Images[4];
		}

		private void picPlus_MouseEnter(object sender, EventArgs e)
		{
			this.picPlus.Image = this.imagesSmall.Images[ 15];
		}

		private void picPlus_MouseLeave(object sender, EventArgs e)
		{
			this.picPlus.Image = this.imagesSmall.Images[ 14];
		}

		private void picMinus_MouseEnter(object sender, EventArgs e)
		{
			this.picMinus.Image = this.imagesSmall.Images[17];
		}

		private void picMinus_MouseLeave(object sender, EventArgs e)
		{
			this.picMinus.Image = this.imagesSmall.Images[16];
		}


		private void picPlay_MouseEnter(object sender, EventArgs e)
		{
			this.picPlay.Image = this.imagesSmall.Images[1];
		}

		private void picPlay_MouseLeave(object sender, EventArgs e)
		{
			// The plain play icon comes back only while paused, so the lit icon stays during
			// playback.
			if (this.Paused)
				this.picPlay.Image = this.imagesSmall.Images[0];
		}

		private void picPause_MouseEnter(object sender, EventArgs e)
		{
			this.picPause.Image = this.imagesSmall.Images[3];
		}

		private void picPause_MouseLeave(object sender, EventArgs e)
		{
			// Likewise, the pause icon is dimmed on leave only while playing; while paused, the
			// lit pause icon stays.
			if (!this.Paused)
				this.picPause.Image = this.imagesSmall.Images[2];
		}

		private void lstTimeLabels_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Every selection change seeks the player; code that sets SelectedIndex therefore also
			// moves playback.
			this.MoveToSelectedChapter();
		}

		/// <summary>
		/// Returns null with no selection and the single item when one is selected.
		/// </summary>
		private TimeMark FirstSelectedInList() {
			if (this.lstTimeLabels.SelectedItems.Count == 0) {
				return null;
			} else if (this.lstTimeLabels.SelectedItems.Count == 1) {
				return (TimeMark)lstTimeLabels.SelectedItems[0];
			} else {
				TimeSpan ts = TimeSpan.Zero;
				TimeMark mark = (TimeMark)this.lstTimeLabels.SelectedItems[0];
				foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
					if (m.StartTime() < ts) {
						ts = m.StartTime();
						mark = m;
					}
				}
				return mark;
			}
		}

		/// <summary>
		/// Returns the selected mark with the latest start. Because the comparison starts from
		/// zero, any later start replaces the first pick; for example, selected starts of 0:05 and
		/// 0:20 give 0:20.
		/// </summary>
		private TimeMark LastSelectedInList() {
			if (this.lstTimeLabels.SelectedItems.Count == 0) {
				return null;
			} else if (this.lstTimeLabels.SelectedItems.Count == 1) {
				return (TimeMark)this.lstTimeLabels.SelectedItems[0];
			} else {
				TimeSpan ts = TimeSpan.Zero;
				TimeMark mark = (TimeMark)this.lstTimeLabels.SelectedItems[0];
				foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
					if (m.StartTime() > ts) {
						ts = m.StartTime();
						mark = m;
					}
				}
				return mark;
			}
		}

		/// <summary>
		/// Highlights the latest selected chapter. In chapter-image view it shows that chapter's
		/// image, or the placeholder if its file is missing, or else the image of the nearest
		/// earlier chapter that has one. It then moves the player, the bar and the time label to
		/// the chapter's start.
		/// </summary>
		private void MoveToSelectedChapter()
		{
			TimeMark mark = this.LastSelectedInList();
			if (mark != null) {
				if (mark.Chapter != null) {
					foreach (TimeMark m in this.lstTimeLabels.Items) {
						m.Highlight(false);
					}
					mark.Highlight (true);
					uint aactime = this.AAC.ConvertAudioTimeToMovieTime(mark.Chapter.StartTimeInUnits);
					ChapterInfo ci = mark.Chapter;
					if (this.radChapterArt.Checked) {
						if (!string.IsNullOrEmpty(ci.ImagePath)) {
							if (System.IO.File.Exists(ci.ImagePath)) {
								// The picture box gets what ImageTools.FixedSize returns rather
								// than this image, and the using block releases the file
								// afterwards.
								using (Image image = Image.FromFile(ci.ImagePath)) {
									this.ShowExampleImage(image);
								}
							} else {
								this.ShowExampleImage(this.imgsLarge.Images[0]);
							}
						} else {
							bool found = false;
							string foundpath = "";
							// Scans the chapters before the lowest selected index, and a later hit
							// overwrites an earlier one. If chapters 0 and 2 have images and
							// chapter 4 has none, selecting 4 shows chapter 2's image.
							for (int i = 0; i < this.lstTimeLabels.SelectedIndex; i++) {
								TimeMark m = (TimeMark)this.lstTimeLabels.Items[i];
								if (m.Chapter != null) {
									if (!string.IsNullOrEmpty(m.Chapter.ImagePath)) {
										foundpath = m.Chapter.ImagePath;
										found = true;
									}
								}
							}
							if (found) {
								using (Image image = Image.FromFile(foundpath)) {
									this.ShowExampleImage(image);
								}
							} else {
								this.ShowExampleImage(this.imgsLarge.Images[0]);
							}
						}
					}
					this.player.controls.currentPosition = this.AACtimeToSeconds(aactime);
					this.progTimeline.Value = this.AACtimeToPercentage(aactime);
					this.SetCurrentTime(aactime);
				}
			}
		}

		private void picPlus_Click(object sender, EventArgs e)
		{
			this.PlusChapter();
		}

		/// <summary>
		/// Asks for a time and a name in the edit dialog and adds the stop only on OK.
		/// </summary>
		private void PlusChapter() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			if (this.AAC != null) {
				if (this.AAC.LoadedOK) {
					frmEditChapter f = new frmEditChapter();
					f.SetHeader("Add Chapter");
					if (f.ShowDialog() == DialogResult.OK) {
						TimeSpan chaptime = f.ChapTime;
						string chapname = f.ChapText;
						this.AddChapMarkToForm(chaptime, chapname);
					}
					f.Close();
				}
			}
		}

		/// <summary>
		/// AACfile takes the stop first, and the new mark is built from the chapter AAC then holds
		/// at that time, so the mark shows AAC's stored values.
		/// </summary>
		private void AddChapMarkToForm(TimeSpan chaptime, string chapname) {
			if (this.AAC.AddChapterStop(chaptime, chapname)) {
				ChapterInfo chap = this.AAC.GetChapter(chaptime);
				TimeMark mark = this.MakeTimeMark(chap);
				this.MarkList.Add(mark);
				this.Controls.Add(mark.MarkLabel);
				this.MarkList.Sort();
			}
			// Reloaded either way: a stop already at that time took the new title.
			this.ReloadListBox();
		}

		private void picMinus_Click(object sender, EventArgs e)
		{
			this.MinusChapter();
		}

		/// <summary>
		/// Removes every selected chapter, its image and its label. It then reselects the same
		/// index, if still in range, so the chapter that slid into that slot becomes current, and
		/// re-adds Start if it was removed. For example, removing item 3 of 6 leaves the old item 4
		/// selected at index 3.
		/// </summary>
		private void MinusChapter() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			if (this.lstTimeLabels.SelectedItems.Count == 0)
				return;
			if (this.lstTimeLabels.SelectedItems.Count > 1) {
				if (MessageBox.Show("Remove all selected chapters?", "Multiple selection", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return;
			}
			// SelectedIndex is the lowest selected index, so after a multiple removal the
			// selection lands where the first removed item was.
			int thisindex = this.lstTimeLabels.SelectedIndex;
			foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
				if (m.Chapter != null) {
					ChapterInfo chap = m.Chapter;
					this.RemoveChapter(chap);
					this.Controls.Remove(m.MarkLabel);
					this.MarkList.Remove(m);
				}
			}
			this.ReloadListBox();
			if (thisindex < this.lstTimeLabels.Items.Count) {
				this.lstTimeLabels.SelectedIndex = thisindex;
			}
			this.CheckStartChap();
		}

		/// <summary>
		/// Removes both the stop and any image stored at the same start time, then shows the
		/// placeholder image.
		/// </summary>
		private void RemoveChapter(ChapterInfo chap) {
			if (chap != null) {
				if ((this.AAC != null) && (this.AAC.LoadedOK)) {
					this.AAC.RemoveChapterStop(chap.StartTimeInUnits);
					this.AAC.RemoveImage(chap.StartTimeInUnits);
					this.ShowExampleImage(this.imgsLarge.Images[0]);
				}
			}
		}

		/// <summary>
		/// The "Start" stop goes through AddChapMarkToForm, so it gets a mark and a list entry like
		/// any other chapter.
		/// </summary>
		private void AddStartChap() {
			ChapterInfo chap = new ChapterInfo();
			chap.StartTime = new TimeSpan(0, 0, 0);
			chap.Text = "Start";
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				this.AddChapMarkToForm(chap.StartTime, chap.Text);
			}
		}

		private void butChangePic_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			// The dialog title follows the radio buttons, because the chosen file goes either to
			// the cover or to a chapter.
			this.dlgOpenPic.Title = this.radCoverArt.Checked ? "Select an image for cover artwork" : "Select an image for the current chapter";
			if (this.dlgOpenPic != null) {
				this.dlgOpenPic.InitialDirectory = Directory.Exists(Globals.MyOptions.LastOpenImagePath) ? Globals.MyOptions.LastOpenImagePath : Globals.GetMyPics();
				if (this.dlgOpenPic.ShowDialog() == DialogResult.OK) {
					// The extension is checked before the import dialog; a rejected file only
					// produces a message.
					if (this.IsImageFile(this.dlgOpenPic.FileName)) {
						Globals.MyOptions.LastOpenImagePath = Globals.ExtractPath(this.dlgOpenPic.FileName);
						ModImage mf = new ModImage(this.dlgOpenPic.FileName);
						this.ChangePic(mf);
					}
				}
			}
		}

		/// <summary>
		/// Needs at least one chapter in the list, even for cover art. It fills the overlay text,
		/// runs the import dialog, and on anything but Cancel marks the file changed and remembers
		/// the result. The final image then goes to the cover or to the first selected chapter; if
		/// nothing is selected, it goes to the first chapter, which is then selected.
		/// </summary>
		private void ChangePic(ModImage modImage) {
			if (this.lstTimeLabels.Items.Count <= 0) {
				return;
			}
			if (modImage == null) {
				return;
			}
			this.SetSuperText(modImage);
			frmImageImport import = new frmImageImport(modImage);
			DialogResult dr = import.ShowDialog();
			if (dr == DialogResult.Cancel) {
				import.Close();
				return;
			}
			AAC.NeedsSave = true;
			modImage = import.ModifiedImage;
			// The edited image is kept under its path so that ImportImageToChapter and later edits
			// find this ModImage rather than making a new one.
			this.ModifiedImages.Add(modImage);
			import.Close();
			if (this.radCoverArt.Checked) {
				Image img = modImage.FinalBitmap;
				if ((this.AAC != null) && (this.AAC.LoadedOK)) {
                    // When the book title is empty, the user may fill in metadata before the
                    // artwork is stored.
                    if (this.AAC.BookTitle == "" && MessageBox.Show("This file currently has no metadata (such as book title).\r\n\r\nAdd it at the same time as the artwork?", "No Metadata", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                        this.SetMetaData();
                    }
					this.AAC.PutArtwork(img);
				}
				this.ShowExampleImage(img);
			} else {
				ChapterInfo chap = null;
				if (this.lstTimeLabels.SelectedItems.Count == 0) {
					TimeMark mark = (TimeMark)this.lstTimeLabels.Items[0];
					if (mark.Chapter != null) {
						chap = mark.Chapter;
						this.ImportImageToChapter(modImage.FinalImagePath, modImage.SourceImagePath, chap);
					}
					// Selecting the first item runs MoveToSelectedChapter, which shows the
					// chapter's new image.
					this.lstTimeLabels.SelectedIndex = 0;
				} else {
					TimeMark mark = this.FirstSelectedInList();
					if (mark.Chapter != null) {
						chap = mark.Chapter;
						this.ImportImageToChapter(modImage.FinalImagePath, modImage.SourceImagePath, chap);
					}
				}
			}
		}

		/// <summary>
		/// Fills the overlay text only when it is empty. In cover mode it uses the book title,
		/// falling back to the title label, and an Undefined crop style becomes NoCropping. In
		/// chapter mode it uses the first selected chapter's text.
		/// </summary>
		private void SetSuperText(ModImage modImage) {
			if (string.IsNullOrEmpty(modImage.SuperText)) {
				if (this.radCoverArt.Checked) {
					modImage.SuperText = AAC.BookTitle;
					if (string.IsNullOrEmpty(modImage.SuperText))
						modImage.SuperText = this.labTitle.Text;
					if (modImage.CropStyle == Options.ImageGrabOptions.Undefined) {
						modImage.CropStyle = Options.ImageGrabOptions.NoCropping;
					}
				} else {
					TimeMark mark = this.FirstSelectedInList();
					if (mark != null) {
						ChapterInfo chap = mark.Chapter;
						if (chap != null) {
							modImage.SuperText = chap.Text;
						}
					}
				}
			}
		}

		private bool IsImageFile(string filename) {
			// The match is exact and case-sensitive on whatever ExtractExtension returns.
			string ext = "." + Globals.ExtractExtension(filename);
			// The extension, with a leading dot, is looked up among the whole ones. For example,
			// ".png" is found and ".tif", ".pn" and a missing one are not.
			if (Array.IndexOf(new string[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp" }, ext) == -1) {
				MessageBox.Show("Invalid graphic file:" + Globals.ExtractFilename(filename), "Error");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Opens the metadata dialog prefilled from AACfile. An empty title and part name default
		/// to the title label and an empty genre to "Audiobook". OK copies all four fields back and
		/// marks the file changed; cancelling changes nothing.
		/// </summary>
		private void SetMetaData() {
			if ((AAC != null) && (AAC.LoadedOK)) {
				frmMetaData f = new frmMetaData
				{
					BookTitle = this.AAC.BookTitle,
					Author = this.AAC.Author,
					PartName = this.AAC.PartName,
					Genre = this.AAC.Genre
				};
                if (string.IsNullOrEmpty(f.BookTitle))
					f.BookTitle = this.labTitle.Text;
				if (string.IsNullOrEmpty(f.PartName))
					f.PartName = this.labTitle.Text;
				if (string.IsNullOrEmpty(f.Genre))
					f.Genre = "Audiobook";
				if (f.ShowDialog() == DialogResult.OK) {
					this.AAC.BookTitle = f.BookTitle;
					this.AAC.Author = f.Author;
					this.AAC.PartName = f.PartName;
					this.AAC.Genre = f.Genre;
					this.AAC.NeedsSave = true;
					f.Close();
				} else {
					f.Close();
				}
			}
		}

		/// <summary>
		/// Reuses the ModImage already known under the path, or wraps the file in a new one with
		/// the given source path. It writes the final image, stores both paths on the chapter, and
		/// registers the image with AACfile at the chapter's start. SourceImagePath is kept so that
		/// butOptions_Click can reimport from the original after the options change.
		/// </summary>
		private void ImportImageToChapter(string modfile, string sourcefile, ChapterInfo chap) {
            try {
                ModImage modImage = this.ModifiedImages.GetModImage(modfile);
                if (modImage == null) {
                    modImage = new ModImage(modfile);
                    modImage.SourceImagePath = sourcefile;
                }
                // If the final image cannot be written, the chapter is left unchanged and the
                // error is shown.
                if (!modImage.SaveFinal()) {
                    MessageBox.Show("Unable to add image:" + modImage.LastError, "Sorry");
                    return;
                }
                this.ModifiedImages.Add(modImage);
                chap.ImagePath = modImage.FinalImagePath;
                chap.SourceImagePath = modImage.SourceImagePath;
                if (this.AAC.AddImage(chap.StartTime, chap.ImagePath))
                    this.ShowExampleImage(modImage.FinalBitmap);
                else
                    MessageBox.Show("Unable to add image", "Sorry");
            } catch (Exception e) {
                MessageBox.Show("Unable to add image:" + e.Message, "Sorry");
            }
		}

		private void ShowExampleImage(Image image) {
			if (image != null) {
				// Scales the image into the picture box's size with black padding; a null image
				// leaves the current picture unchanged.
				this.picChapPic.Image = ImageTools.FixedSize(image, this.picChapPic.Width, this.picChapPic.Height, Color.Black);
				this.picChapPic.Invalidate();
				this.picChapPic.Refresh();
			}
		}

		/// <summary>
		/// In cover mode it clears the artwork. In chapter mode it clears the image paths of each
		/// selected chapter that has an image and removes AAC's image at that time. The placeholder
		/// is shown afterwards, except when chapter mode has no selection.
		/// </summary>
		private void butClearPic_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			if (this.radCoverArt.Checked) {
				this.AAC.ClearArtwork();
			} else {
				if (this.lstTimeLabels.SelectedItems.Count == 0) {
					return;
				}
				foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
					if (m.Chapter != null) {
						ChapterInfo chap = m.Chapter;
						if (!string.IsNullOrEmpty(chap.ImagePath)) {
							chap.ImagePath = "";
							chap.SourceImagePath = "";
							this.AAC.RemoveImage(chap.StartTimeInUnits);
						}
					}
				}
			}
			this.ShowExampleImage(this.imgsLarge.Images[0]);
		}

		/// <summary>
		/// Lights both icons, starts the player, and starts the 250 ms poll timer that moves the
		/// bar.
		/// </summary>
		private void picPlay_Click(object sender, EventArgs e)
		{
			this.picPause.Image = this.imagesSmall.Images[2];
			this.picPlay.Image = this.imagesSmall.Images[1];
			this.Paused = false;
			this.player.controls.play();
			this.tmrPlayQT.Enabled = true;
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Polling stops within a tenth of a second of the end, so the timer does not keep
			// running once the book has finished.
			if (this.player.controls.currentPosition >= this.DurationInSecs - 0.1) {
				this.tmrPlayQT.Enabled = false;
			}
			double CurrPos = this.player.controls.currentPosition;
			this.progTimeline.Value = this.CurrentPositionAsPercentage();
			this.SetCurrentTime(CurrPos);
		}

		private void SetCurrentTime(double secs) {
			// Seconds are converted to 100 ns ticks, so 90.5 seconds becomes 905,000,000 ticks
			// before formatting.
			long ttt = System.Convert.ToInt64(secs * 10000000);
			TimeSpan ts = new TimeSpan(ttt);
			this.labCurrent.Text = Globals.TimeCode(ts, 0);
		}

		private void SetCurrentTime(uint aactime) {
			this.SetCurrentTime(this.AACtimeToSeconds(aactime));
		}

		private void picPause_Click(object sender, EventArgs e)
		{
			if (!this.Paused) {
				this.PauseIt();
			} else {
				this.UnPauseIt();
			}
		}

		/// <summary>
		/// Mirrors picPlay_Click: lit icons, Paused cleared, player started, poll timer on.
		/// </summary>
		private void UnPauseIt() {
			this.Paused = false;
			this.picPause.Image = this.imagesSmall.Images[2];
			this.picPlay.Image = this.imagesSmall.Images[1];
			this.player.controls.play();
			this.tmrPlayQT.Enabled = true;
		}

		/// <summary>
		/// Stops the poll timer as well, so the bar stays where the pause left it.
		/// </summary>
		private void PauseIt() {
			this.Paused = true;
			this.picPause.Image = this.imagesSmall.Images[3];
			this.picPlay.Image = this.imagesSmall.Images[0];
			this.player.controls.pause();
			this.tmrPlayQT.Enabled = false;
		}

		/// <summary>
		/// Runs every 150 ms while a fast button is held. The step grows by tickIncrement each
		/// tick; a forward step is taken only if it stays before the end, and a backward step only
		/// if the position is past it. The player is re-set to the result even when no step was
		/// taken.
		/// </summary>
		private void timerFast_Tick(object sender, EventArgs e)
		{
			this.tickDist += this.tickIncrement;
			uint aactime = this.SecondsToAACtime(this.player.controls.currentPosition);
			if (this.Forwarding) {
				if (aactime < this.AACtotalUnits - this.tickDist) {
					aactime += this.tickDist;
					this.progTimeline.Value = this.AACtimeToPercentage(aactime);
				}
			} else {
				if (aactime > this.tickDist) {
					aactime -= this.tickDist;
					this.progTimeline.Value = this.AACtimeToPercentage(aactime);
				}
			}
			this.SetCurrentTime(aactime);
			this.player.controls.currentPosition = this.AACtimeToSeconds(aactime);
		}

		/// <summary>
		/// The left button gives an accelerating step that starts at a two-thousandth of the book;
		/// any other button gives a fixed step of an eight-thousandth. For an 8,000,000-unit book
		/// and the left button, the first tick moves 5000 units, then 6000, then 7000.
		/// </summary>
		private void picFastForward_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			this.Forwarding = true;
			if (e.Button == MouseButtons.Left) {
				this.tickDist = this.AACtotalUnits/2000;
				this.tickIncrement = this.AACtotalUnits / 8000;
			} else {
				this.tickDist = this.AACtotalUnits/8000;
				this.tickIncrement = 0;
			}
			this.timerFast.Enabled = true;
		}

		private void picFastForward_MouseUp(object sender, MouseEventArgs e)
		{
			// Resetting tickDist makes the next press start from its initial step.
			this.timerFast.Enabled = false;
			this.tickDist = 0;
		}

		/// <summary>
		/// Rewind accelerates for any button. It starts at a thousandth of the book and grows by a
		/// two-thousandth each tick, so an 8,000,000-unit book moves back 12000, 16000, 20000
		/// units.
		/// </summary>
		private void picFastBackward_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			this.Forwarding = false;
			this.tickDist = this.AACtotalUnits/1000;
			this.tickIncrement = this.AACtotalUnits / 2000;
			this.timerFast.Enabled = true;
		}

		private void picFastBackward_MouseUp(object sender, MouseEventArgs e)
		{
			this.timerFast.Enabled = false;
			this.tickDist = 0;
		}

		private void butEdit_Click(object sender, EventArgs e)
		{
			this.EditSelectedChapters();
		}

		/// <summary>
		/// With one selection, the edit dialog changes the text and time. A changed time goes
		/// through UpdateChapMarkInForm with a reload, which re-sorts the list; a text-only change
		/// re-inserts the mark at the same index. With several selected, one dialog opens per
		/// chapter, Cancel stops the rest, and the list is reloaded once at the end.
		/// </summary>
		private void EditSelectedChapters() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			if (this.lstTimeLabels.SelectedItems.Count == 0)
				return;
			int currentindex = lstTimeLabels.SelectedIndex;
			if (lstTimeLabels.SelectedItems.Count == 1) {
				TimeMark mark = (TimeMark)this.lstTimeLabels.SelectedItem;
				if (mark != null) {
					ChapterInfo chap = mark.Chapter;
					if (chap != null) {
						frmEditChapter f = new frmEditChapter(chap.StartTime, chap.Text);
						if (f.ShowDialog() == DialogResult.OK) {
							long newtime = this.AAC.TimeSpanToTextUnits(f.ChapTime);
							// see if the actual time has changed, and adjust
							bool adjusted = f.ChapTime != chap.StartTime;
							this.UpdateChapMarkInForm(chap.StartTimeInUnits, newtime, f.ChapText, adjusted);
							if (!adjusted) {
								// The list box does not redraw an item whose text changed in
								// place, so the mark is removed and re-inserted at the same index.
								this.lstTimeLabels.Items.Remove(mark);
								mark.Chapter.Text = f.ChapText;
								mark.Chapter.StartTimeInUnits = newtime;
								this.lstTimeLabels.Items.Insert(currentindex, mark);
							}
						}
					}
				}
				// Restoring the index also seeks to that chapter through SelectedIndexChanged.
				this.lstTimeLabels.SelectedIndex = currentindex;
			} else {
				// The list box is not reloaded inside the loop, so SelectedItems keeps the same
				// items and order while each chapter is updated.
				for (int i = 0; i < this.lstTimeLabels.SelectedItems.Count; i++) {
					TimeMark mark = (TimeMark)this.lstTimeLabels.SelectedItems[i];
					if (mark != null) {
						ChapterInfo chap = mark.Chapter;
						if (chap != null) {
							frmEditChapter f = new frmEditChapter(chap.StartTime, chap.Text);
							// The dialog shows a Next choice on every chapter but the last.
							f.ShowNext(i < this.lstTimeLabels.SelectedItems.Count-1);
							if (f.ShowDialog() == DialogResult.OK) {
								long newtime = this.AAC.TimeSpanToTextUnits(f.ChapTime);
								this.UpdateChapMarkInForm(chap.StartTimeInUnits, newtime, f.ChapText, false);
							} else {
								break;
							}
						}
					}
				}
				this.ReloadListBox();
				this.lstTimeLabels.SelectedIndex = currentindex;
			}
		}

		/// <summary>
		/// Overload that always reloads the list box after the update.
		/// </summary>
		private void UpdateChapMarkInForm (long oldtime, long newtime, string newtext) {
			this.UpdateChapMarkInForm(oldtime, newtime, newtext, true);
		}

		/// <summary>
		/// Finds the mark by its old time in MarkList. AACfile then moves the stop and any image to
		/// the new time, the mark is rebound to AAC's chapter at that time and the label is
		/// repositioned. If no mark has the old time, nothing changes.
		/// </summary>
		private void UpdateChapMarkInForm (long oldtime, long newtime, string newtext, bool doReload) {
			TimeMark mark = this.GetMarkAtTime(oldtime);
			if (mark != null) {
				this.AAC.UpdateChapterStop(oldtime, newtime, newtext);
				this.AAC.UpdateImage(oldtime, newtime);
				mark.Chapter = this.AAC.GetChapter(newtime);
				this.AdjustTimeMarkLabel(mark);
				if (doReload)
					this.ReloadListBox();
			}
		}

		/// <summary>
		/// Changes only the label text and AAC's stop text; the time is passed as both the old and
		/// the new value, so the stop stays where it is.
		/// </summary>
		private void UpdateChapText (long oldtime, string newtext) {
			TimeMark mark = this.GetMarkAtTime(oldtime);
			if (mark != null) {
				mark.MarkLabel.Text = newtext;
				this.AAC.UpdateChapterStop(oldtime, oldtime, newtext);
			}
		}

		/// <summary>
		/// Returns the first mark whose chapter starts at exactly these units, or null if there is
		/// none.
		/// </summary>
		private TimeMark GetMarkAtTime(long timeinunits) {
			TimeMark mark = null;
			foreach (TimeMark m in this.MarkList) {
				ChapterInfo chap = m.Chapter;
				if (chap != null) {
					if (chap.StartTimeInUnits == timeinunits) {
						mark = m;
						break;
					}
				}
			}
			return mark;
		}

		private void butAddRegular_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			// Spreads stops from zero to the book's end every nudInterval minutes; with
			// overwriteStart true, the first stop falls at zero itself.
			this.InsertRegularChaps (new TimeSpan(0), AAC.GetMovieDurationAsTimeSpan(), (double)this.nudInterval.Value, true, false);
		}

		private void picClearAll_Click(object sender, EventArgs e)
		{
			DialogResult dr = MessageBox.Show("Clear all chapters and images?", "Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.Yes) {
				this.ClearAll();
			}
		}

		/// <summary>
		/// Needs a loaded file. It removes every chapter, image and label, clears the cover
		/// artwork, shows the placeholder and reloads the list; CheckStartChap then puts back a
		/// single Start chapter.
		/// </summary>
		private void ClearAll() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				return;
			}
			this.SuspendLayout();
			foreach (TimeMark m in this.lstTimeLabels.Items) {
				if (m.Chapter != null) {
					ChapterInfo chap = m.Chapter;
					this.RemoveChapter(chap);
					this.Controls.Remove(m.MarkLabel);
					this.MarkList.Remove(m);
				}
			}
			this.AAC.ClearArtwork();
			// Sets the placeholder directly rather than through ShowExampleImage, so it is not
			// rescaled.
			this.picChapPic.Image = this.imgsLarge.Images[0];
			this.ReloadListBox();
			this.CheckStartChap();
			this.ResumeLayout();
		}

		private void timerCloseMe_Tick(object sender, EventArgs e)
		{
			// The timer is disabled first, so the close happens once even if Close is cancelled.
			this.timerCloseMe.Enabled = false;
			this.Close();
		}

		/// <summary>
		/// Records the grab options and pad colour, shows the options dialog and reapplies the
		/// default interval. If either setting changed and chapters have images, it offers to
		/// reimport each chapter image whose source file still exists, then clears the selection
		/// and selects the first chapter.
		/// </summary>
		private void butOptions_Click(object sender, EventArgs e) {
			this.initGrabOptions = Globals.MyOptions.ImageGrab;
			this.initPadColor = Globals.MyOptions.PadColor;
			frmOptions f = new frmOptions();
			f.ShowDialog();
			f.Close();
			this.nudInterval.Value = (decimal)Globals.MyOptions.DefaultInterval;
			if ((Globals.MyOptions.PadColor != this.initPadColor) || (Globals.MyOptions.ImageGrab != this.initGrabOptions)) {
				if (this.CountImages() > 0) {
					DialogResult dr = MessageBox.Show("Image import options have changed.  Reimport all existing images?", "Reimport?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dr == DialogResult.Yes) {
						foreach (TimeMark m in this.lstTimeLabels.Items) {
							ChapterInfo chap = m.Chapter;
							if (chap != null) {
								if (!string.IsNullOrEmpty(chap.SourceImagePath)) {
									if (File.Exists(chap.SourceImagePath)) {
										// The original source image is passed as both paths, so
										// the reimport starts again from the unedited file.
										this.ImportImageToChapter(chap.SourceImagePath, chap.SourceImagePath, chap);
									}
								}
							}
						}
						if (this.lstTimeLabels.Items.Count > 0) {
							this.SelectAllChapters(false);
							this.lstTimeLabels.SelectedIndex = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Counts the chapters in the list that have an image path; it returns 0 when no file is
		/// loaded or the list is empty.
		/// </summary>
		private int CountImages() {
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				return 0;
			}
			if (this.lstTimeLabels.Items.Count == 0) {
				return 0;
			}
			int n = 0;
			foreach (TimeMark m in this.lstTimeLabels.Items) {
				ChapterInfo chap = m.Chapter;
				if (chap != null) {
					if (!string.IsNullOrEmpty(chap.ImagePath)) {
						n++;
					}
				}
			}
			return n;
		}

		/// <summary>
		/// Reads the open command for HTML files from HKEY_CLASSES_ROOT and returns the text
		/// between its first pair of double quotes, for example C:\App\browser.exe from
		/// "C:\App\browser.exe" "%1". It returns an empty string when the key is missing.
		/// </summary>
		private static string GetDefaultBrowserPath() {
			Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"htmlfile\shell\open\command", false);
			if (k != null) {
				return ((string)k.GetValue(null, null)).Split('"')[1];
			} else {
				return "";
			}
		}

		private void picHelp_Click(object sender, EventArgs e)
		{
		}

		private void frm_Paint (object sender, PaintEventArgs e)
		{
			// The title is not a visible label; it is painted onto the form on each Paint at
			// TitleLeft and TitleTop in white.
			this.ApplyText(TitleLeft, TitleTop, this.labTitle.Text, Color.White);
		}

		private void frm_DragEnter (object sender, DragEventArgs e)
		{
			// Only a file drop gets the Copy effect, and DragDrop is raised only when an effect is
			// allowed.
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
				e.Effect = DragDropEffects.Copy;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void frm_DragDrop (object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (files.Length == 0) {
				return;
			} else if (files.Length == 1) {
				string f = files[0];
				this.ProcessDroppedFile(f);
			} else {
				this.ProcessMultipleDroppedFiles(files);
			}
		}

		/// <summary>
		/// Routes one file by extension. Images go to ChangePic when a book is loaded, .m4a and
		/// .m4b open as a book, .cue and .txt import chapter times, and any other extension is
		/// ignored.
		/// </summary>
		private void ProcessDroppedFile (string file) {
			string ext = Globals.ExtractExtension(file);
			switch (ext) {
				case ("png"):
				case ("jpg"):
				case ("jpeg"):
				case ("gif"):
				case ("bmp"):
					if ((this.AAC != null) && (this.AAC.LoadedOK)) {
						ModImage modImage = new ModImage(file);
						this.ChangePic(modImage);
					}
					break;
				case ("m4a"):
				case ("m4b"):
					this.OpenFile(file);
					this.Show();
					break;
				case ("cue"):
					this.ImportTimesFromCueFile(file);
					break;
				case ("txt"):
					this.ImportTimesFromTextFile(file);
					break;
			}
		}

		/// <summary>
		/// Counts images, audio files and others. Audio mixed with anything else, or images mixed
		/// with anything else, is refused; for example, three .jpg files and one .txt give 3 of 4
		/// images and an error. Files that are all "other" do nothing.
		/// </summary>
		private void ProcessMultipleDroppedFiles (string[] files) {
			int a = 0;
			int g = 0;
			int o = 0;
			foreach (string f in files) {
				string ext = Globals.ExtractExtension(f);
				switch (ext) {
					case ("png"):
					case ("jpg"):
					case ("jpeg"):
					case ("gif"):
					case ("bmp"):
						a += 1;
						break;
					case ("m4a"):
					case ("m4b"):
						g += 1;
						break;
					default:
						o += 1;
						break;
				}
			}
			if ((g > 0) && (g < files.Length)) {
				MessageBox.Show("You have dropped files with differing file types.\r\n\r\nCan't process.", "Error");
			} else if ((a > 0) && (a < files.Length)) {
				MessageBox.Show("You have dropped files with differing file types.\r\n\r\nCan't process.", "Error");
			} else {
				if (g > 0) {
					if (MessageBox.Show("You've dropped multiple audio files.  Process these as a batch?", "Multiple drop", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						Globals.MyOptions.LastOpenAudioPath = Globals.ExtractPath(files[0]);
						this.ProcessBatch(files);
					}
				}
				if (a > 0) {
					if (MessageBox.Show("You've dropped multiple graphics files.  Add these to each chapter in turn?", "Multiple drop", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						int index = 0;
						Globals.MyOptions.LastOpenImagePath = Globals.ExtractPath(files[0]);
						// Images are paired with chapters in list order and the pairing stops at
						// the shorter of the two. For example, five images and three chapters fill
						// the first three chapters only.
						while ((index < this.lstTimeLabels.Items.Count) && (index < a)) {
							TimeMark mark = (TimeMark)this.lstTimeLabels.Items[index];
							ChapterInfo chap = mark.Chapter;
							this.ImportImageToChapter(files[index], files[index], chap);
							index++;
						}
						if (this.lstTimeLabels.Items.Count > 0) {
							this.SelectAllChapters(false);
							this.lstTimeLabels.SelectedIndex = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clears the current book, disposes and drops the AACfile so that the single-file handlers
		/// report no file, then hides this window while the batch form runs modally.
		/// </summary>
		private void ProcessBatch(string[] files) {
			this.Cursor = Cursors.WaitCursor;
			this.labTitle.Text = "";
			this.Text = "Chapter Master";
			this.ClearAll();
			this.BackgroundImage = Properties.Resources.ChapterMaster_Background2;
			if (this.AAC != null)
				this.AAC.Dispose();
			this.AAC = null;
			frmBatch f = new frmBatch();
			f.SetFiles(files);
			this.Cursor = Cursors.Default;
			this.Hide();
			f.ShowDialog();
			this.Show();
			f.Close();
		}

		/// <summary>
		/// Sets the movie time scale to 2400 and saves with the original renamed under the
		/// "~original~" prefix when the target is the source. It then reopens the written file. AAC
		/// is set to null first, so OpenFile skips clearing and disposing the old object.
		/// </summary>
		private bool CorrectHeader() {
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				this.AAC.ChangeMovieTimeScale(2400);
				this.DoSaveRenameOriginal("~original~");
				if (this.MessageForm != null)
					this.MessageForm.Close();
				string AACPath = this.AAC.DestPath;
				this.AAC = null;
				return this.OpenFile(AACPath);
			}
			return false;
		}

		private void lstTimeLabels_DoubleClick(object sender, EventArgs e)
		{
			this.EditSelectedChapters();
		}

		private void lstTimeLabels_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter edits the selection and Ctrl+A selects every chapter.
			if (e.KeyData == Keys.Return) {
				this.EditSelectedChapters();
			} else {
				if (e.Control && (e.KeyCode == Keys.A)) {
					this.SelectAllChapters(true);
				}
			}
		}

		private void SelectAllChapters(bool doSelect) {
			for (int i = 0; i < this.lstTimeLabels.Items.Count; i++) {
				// Passing false clears the whole selection; callers then set SelectedIndex to a
				// single chapter.
				this.lstTimeLabels.SetSelected(i, doSelect);
			}
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form before the focused control. Shifted
		/// combinations are tested before their plain forms: Ctrl+Shift+Left seeks 60 seconds and
		/// Ctrl+Left seeks 10, so moving a plain test above its shifted one would take over the
		/// shifted key. Escape without Ctrl closes the window as the close button does.
		/// </summary>
		private void frm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control) {
				// This test ignores Shift, so Ctrl+Shift+O also opens a file.
				if (e.KeyCode == Keys.O) {
					this.DialogOpenFile();
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.S) {
					this.SaveFile();
					e.Handled = true;
					return;
				}
				if (e.Shift && (e.KeyCode == Keys.A)) {
					this.AdjustPriorMarkToPlayTime();
					e.Handled = true;
					return;
				}
				if (e.Shift && (e.KeyCode == Keys.B)) {
					this.AdjustFollowingMarkToPlayTime();
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.I) {
					this.InsertMarkAtPlayTime();
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.Add) {
					this.PlusChapter();
					e.Handled = true;
					return;
				}
				if (e.KeyCode == Keys.Subtract) {
					this.MinusChapter();
					e.Handled = true;
					return;
				}
				if (e.Shift && (e.KeyCode == Keys.Z)) {
					this.UnDoAdjust();
					e.Handled = true;
					return;
				}
				// seek within track
				if (e.Shift && (e.KeyCode == Keys.Left)) {
					this.AdjustPlayTime(-60);
					e.Handled = true;
					return;
				} else {
					if (e.KeyCode == Keys.Left) {
						this.AdjustPlayTime(-10);
						e.Handled = true;
						return;
					}
				}
				if (e.Shift && (e.KeyCode == Keys.Right)) {
					this.AdjustPlayTime(60);
					e.Handled = true;
					return;
				} else {
					if (e.KeyCode == Keys.Right) {
						this.AdjustPlayTime(10);
						e.Handled = true;
						return;
					}
				}
			} else {
				if (e.KeyCode == Keys.Escape) {
					this.CloseMe();
				}
			}
		}

		/// <summary>
		/// Shifts the play position by whole seconds in AAC units, clamped to zero below and just
		/// under the uint maximum above. For example, at 44100 units per second and 30 seconds in,
		/// −60 seconds gives −1,323,000 and clamps to 0.
		/// </summary>
		private void AdjustPlayTime(int secs) {
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			uint aactime = this.SecondsToAACtime(this.player.controls.currentPosition);
			long addtime = secs * this.AACunitsPerSecond;
            if (addtime + aactime < uint.MaxValue) {
                aactime = System.Convert.ToUInt32(Math.Max(0L, addtime + aactime));
            } else {
				aactime = uint.MaxValue - 1;
            }
            this.progTimeline.Value = this.AACtimeToPercentage(aactime);
			this.SetCurrentTime(aactime);
			this.player.controls.currentPosition = this.AACtimeToSeconds(aactime);
		}

		private void InsertMarkAtPlayTime() {
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			TimeSpan playTime = this.CurrentPositionAsTimeSpan();
			// The stop is added with "." as its title, to be renamed later.
			this.AddChapMarkToForm(playTime, ".");
		}

		private TimeSpan CurrentPositionAsTimeSpan() {
			// The player's seconds are converted to 100 ns ticks.
			return new TimeSpan(System.Convert.ToInt64(this.player.controls.currentPosition * 10000000));
		}

		/// <summary>
		/// Pauses while it reselects and seeks, then resumes only if playback was running before
		/// the click.
		/// </summary>
		private void picPrevChap_Click(object sender, EventArgs e)
		{
			if (this.lstTimeLabels.Items.Count == 0)
				return;
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			int wantedListNum;
			ChapterInfo chap = this.GetPriorChapter(out wantedListNum);
			if (wantedListNum == -1)
				return;
			bool doRestart = this.Paused;
			if (!this.Paused)
				this.PauseIt();
			this.SelectAllChapters(false);
			this.lstTimeLabels.SelectedIndex = wantedListNum;
			this.MoveToSelectedChapter();
			if (!doRestart)
				this.UnPauseIt();
		}

		/// <summary>
		/// Returns the last chapter in list order that starts more than one second before the play
		/// position, or index −1 if there is none. The margin lets a press just after a chapter
		/// start go to the one before. For example, at 125.5 seconds with chapters at 0, 60 and
		/// 125, it picks 60.
		/// </summary>
		private ChapterInfo GetPriorChapter(out int wantedListNum) {
			double currpos = this.player.controls.currentPosition;
			ChapterInfo wantedChap = null;
			wantedListNum = -1;
			for (int i = 0; i < this.lstTimeLabels.Items.Count; i++) {
				TimeMark m = (TimeMark)this.lstTimeLabels.Items[i];
				ChapterInfo chap = m.Chapter;
				if (chap != null) {
					if (chap.StartTime.TotalSeconds < (currpos - 1)) {
						wantedListNum = i;
						wantedChap = chap;
					}
				}
			}
			return wantedChap;
		}

		private void picNextChap_Click(object sender, EventArgs e)
		{
			if (this.lstTimeLabels.Items.Count == 0)
				return;
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			int wantedListNum;
			ChapterInfo chap = this.GetFollowingChapter(out wantedListNum);
			if (wantedListNum == -1)
				return;
			bool doRestart = this.Paused;
			if (!this.Paused)
				this.PauseIt();
			this.SelectAllChapters(false);
			this.lstTimeLabels.SelectedIndex = wantedListNum;
			this.MoveToSelectedChapter();
			if (!doRestart)
				this.UnPauseIt();
		}

		/// <summary>
		/// Scans from the end toward the start, so the last match is the earliest chapter starting
		/// more than one second after the position. For example, at 61 seconds with chapters at 0,
		/// 60, 125 and 300, it picks 125. The scan stops before index 0.
		/// </summary>
		private ChapterInfo GetFollowingChapter(out int wantedListnum) {
			double currpos = this.player.controls.currentPosition;
			wantedListnum = -1;
			ChapterInfo wantedChap = null;
			for (int i = this.lstTimeLabels.Items.Count - 1; i > 0; i--) {
				TimeMark m = (TimeMark)this.lstTimeLabels.Items[i];
				ChapterInfo chap = m.Chapter;
				if (chap != null) {
					if (chap.StartTime.TotalSeconds > (currpos + 1)) {
						wantedListnum = i;
						wantedChap = chap;
					}
				}
			}
			return wantedChap;
		}

		/// <summary>
		/// The click's x over the bar width gives a fraction of the book; clicking at 253 on a
		/// 506-px bar seeks halfway. Playback pauses for the seek and resumes if it was running,
		/// and conversion errors are ignored.
		/// </summary>
		private void progTimeline_MouseClick(object sender, MouseEventArgs e)
		{
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			int x = e.X;
			bool doRestart = this.Paused;
			if (!this.Paused)
				this.PauseIt();
			try {
				uint aactime = System.Convert.ToUInt32(this.AACtotalUnits * ((double)x / (double)this.progTimeline.Width));
				this.progTimeline.Value = AACtimeToPercentage(aactime);
				this.player.controls.currentPosition = AACtimeToSeconds(aactime);
				this.SetCurrentTime(aactime);
			} catch { }
			if (!doRestart)
				this.UnPauseIt();
		}

		private void frm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The log and the options are written on every close, to Options.xml beside the
			// executable.
			Globals.SaveLog();
			Globals.MyOptions.Save(Path.Combine(Application.StartupPath, "Options.xml"));
		}

		private void picMinimize_Click(object sender, EventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
		}

		private void mnuTutorial_Click (object sender, EventArgs e)
		{
			// Opens the page in the default handler for web addresses and shows any failure's
			// message; the other link items below work the same way.
			try {
				System.Diagnostics.Process.Start(@"http://www.vendor.example/products/chaptermaster/help/default.html");
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuSupport_Click(object sender, EventArgs e)
		{
			try {
				System.Diagnostics.Process.Start(@"http://www.vendor.example/products/chaptermaster/support.html");
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuPurchase_Click(object sender, EventArgs e)
		{
			try {
				System.Diagnostics.Process.Start(@"http://www.vendor.example/products/chaptermaster/purchase.html");
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuRegister_Click(object sender, EventArgs e)
		{
            // Users already registered get a thank-you message instead of the key dialog.
            if (Registration.IsRegistered())
            {
                MessageBox.Show("You are already registered, thanks!", "Registration");
            }
            else
            {
                frmRegister FR = new frmRegister();
                FR.ShowDialog();
                FR.Close();
            }
		}

		private void mnuCheckVersion_Click(object sender, EventArgs e)
		{
			// A manual check goes through the same version request as the startup check.
			this.CheckNewVersion(true);
		}

		private void mnuChapterMasterHome_Click (object sender, EventArgs e)
		{
			try {
				System.Diagnostics.Process.Start(@"http://www.vendor.example/products/chaptermaster/default.php");
			} catch (Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuAbout_Click(object sender, EventArgs e)
		{
			frmSplash f = new frmSplash();
			f.ShowDialog();
			f.Close();
		}

		/// <summary>
		/// Picks the importer by the chosen file's extension; any extension other than .txt or .cue
		/// is ignored.
		/// </summary>
		private void mnuLoadText_Click(object sender, EventArgs e)
		{
			if (this.dlgOpenTextFile.ShowDialog() == DialogResult.OK) {
				string f = this.dlgOpenTextFile.FileName;
				if (Globals.ExtractExtension(f) == "txt")
					this.ImportTimesFromTextFile(f);
				if (Globals.ExtractExtension(f) == "cue")
					this.ImportTimesFromCueFile(f);
			}
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			this.CloseMe();
		}

		/// <summary>
		/// The last chapter moved to the play time, stored as its time before and after the move
		/// and its text. UnDoAdjust uses these fields, and they hold one step only.
		/// </summary>
		private long StartTimeBeforeAdjust = 0;
		private long StartTimeAfterAdjust = 0;
		private string ChapTextBeforeAdjust = "";
		/// <summary>
		/// Moves the prior chapter, chosen by the same one-second rule as picPrevChap_Click, to the
		/// current play time and records the move for UnDoAdjust.
		/// </summary>
		private void AdjustPriorMarkToPlayTime () {
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			if (this.AACunitsPerSecond > 0) {
				TimeSpan playtime = this.CurrentPositionAsTimeSpan();
				int index;
				ChapterInfo chap = this.GetPriorChapter(out index);
				if (chap == null)
					return;
				this.StartTimeBeforeAdjust = chap.StartTimeInUnits;
				long newVals = this.AAC.TimeSpanToTextUnits(playtime);
				this.StartTimeAfterAdjust = newVals;
				this.ChapTextBeforeAdjust = chap.Text;
				this.UpdateChapMarkInForm(chap.StartTimeInUnits, newVals, chap.Text);
			}
		}
		
		/// <summary>
		/// Moves the chapter back by finding the mark at the adjusted time; it does nothing once
		/// ClearUndo has made the two times equal.
		/// </summary>
		private void UnDoAdjust() {
			if (this.StartTimeBeforeAdjust != this.StartTimeAfterAdjust) {
				this.UpdateChapMarkInForm(this.StartTimeAfterAdjust, this.StartTimeBeforeAdjust, this.ChapTextBeforeAdjust);
			}
		}

		/// <summary>
		/// Like AdjustPriorMarkToPlayTime, but for the following chapter chosen by
		/// GetFollowingChapter.
		/// </summary>
		private void AdjustFollowingMarkToPlayTime()
		{
			if (this.AAC == null)
				return;
			if (!this.AAC.LoadedOK)
				return;
			if (this.AACunitsPerSecond > 0) {
				TimeSpan playtime = this.CurrentPositionAsTimeSpan();
				int index;
				ChapterInfo chap = this.GetFollowingChapter(out index);
				if (chap == null)
					return;
				this.StartTimeBeforeAdjust = chap.StartTimeInUnits;
				long newVals = this.AAC.TimeSpanToTextUnits(playtime);
				this.StartTimeAfterAdjust = newVals;
				this.ChapTextBeforeAdjust = chap.Text;
				this.UpdateChapMarkInForm(chap.StartTimeInUnits, newVals, chap.Text);
			}
		}

		private void mnuImportTimes_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			// Filter 1 preselects .txt files; the extension of the chosen file still decides the
			// importer.
			this.dlgOpenTextFile.FilterIndex = 1;
			if (this.dlgOpenTextFile.ShowDialog() == DialogResult.OK) {
				string f = this.dlgOpenTextFile.FileName;
				if (Globals.ExtractExtension(f) == "txt")
					this.ImportTimesFromTextFile(f);
				if (Globals.ExtractExtension(f) == "cue")
					this.ImportTimesFromCueFile(f);
			}
		}

		private void mnuExportTimes_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			this.dlgSaveTextFile.Title = "Export times to a text file";
			this.dlgSaveTextFile.InitialDirectory = Globals.ExtractPath(this.AAC.DestPath);
			// The suggested name comes from the save target with "_Times.txt" added, in the
			// target's folder.
			this.dlgSaveTextFile.FileName = Globals.ExtractFilename(this.AAC.DestPath, false) + "_Times.txt";
			this.dlgSaveTextFile.FilterIndex = 1;
			if (this.dlgSaveTextFile.ShowDialog() == DialogResult.OK) {
				string fn = this.dlgSaveTextFile.FileName;
				this.ExportTimesToTextFile(fn, false);
			}
		}

		private void mnuExportTimesAndImages_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			// FilterIndex is not set here, so the dialog keeps whichever filter it last used.
			this.dlgSaveTextFile.Title = "Export times and extract images";
			this.dlgSaveTextFile.InitialDirectory = Globals.ExtractPath(this.AAC.DestPath);
			this.dlgSaveTextFile.FileName = Globals.ExtractFilename(this.AAC.DestPath, false) + "_Times.txt";
			if (this.dlgSaveTextFile.ShowDialog() == DialogResult.OK) {
				string fn = this.dlgSaveTextFile.FileName;
				this.ExportTimesToTextFile(fn, true);
			}
		}

		private void picMinimize_MouseEnter(object sender, EventArgs e)
		{
			this.picMinimize.Image = this.imagesSmall.Images[21];
		}

		private void picMinimize_MouseLeave(object sender, EventArgs e)
		{
			// Errors while restoring the icon are swallowed.
			try {
				this.picMinimize.Image = this.imagesSmall.Images[20];
			} catch { }
		}

		private void picXClose_MouseEnter(object sender, EventArgs e)
		{
			this.picXClose.Image = this.imagesSmall.Images[23];
		}

		private void picXClose_MouseLeave(object sender, EventArgs e)
		{
			try {
				this.picXClose.Image = this.imagesSmall.Images[22];
			} catch { }
		}

		private void butAddNow_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			// Playback is paused first, so the time captured next is the one the user reacted to.
			this.PauseIt();
			if (this.AACunitsPerSecond > 0) {
				TimeSpan playtime = this.CurrentPositionAsTimeSpan();
				// The dialog is prefilled with the play time and an empty name, and the time may
				// still be changed before OK.
				frmEditChapter f = new frmEditChapter(playtime, "");
				if (f.ShowDialog() == DialogResult.OK) {
					this.AddChapMarkToForm(f.ChapTime, f.ChapText);
				}
			}
		}

		/// <summary>
		/// Fills the span from the selected chapter's start to the next chapter's start, or to the
		/// book's end when it is the last one or when nothing is selected. The stops are indented
		/// with "- ", and the first falls one interval after the selected start.
		/// </summary>
		private void butAppend_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			TimeSpan ts = this.AAC.GetMovieDurationAsTimeSpan();
			TimeSpan from = TimeSpan.Zero;
			int currentIndex = this.lstTimeLabels.SelectedIndex;
			if (currentIndex >= 0) {
				ChapterInfo chap = ((TimeMark)this.lstTimeLabels.Items[currentIndex]).Chapter;
				if (chap != null)
					from = chap.StartTime;
				if (currentIndex < this.lstTimeLabels.Items.Count - 1) {
					chap = ((TimeMark)this.lstTimeLabels.Items[currentIndex+1]).Chapter;
					if (chap != null)
						ts = chap.StartTime;
				}
			}
			double interval = (double)this.nudInterval.Value;
			this.InsertRegularChaps(from, ts, interval, false, true);
		}

		/// <summary>
		/// The interval is in minutes, and 600,000,000 ticks make one minute. Stops are added while
		/// the time is more than five seconds before the end, numbered from 01. For example, a
		/// 15-minute interval over a 40-minute book from zero gives stops at 0, 15 and 30 minutes;
		/// 45 is past 39:55.
		/// </summary>
		private void InsertRegularChaps (TimeSpan startTime, TimeSpan endTime, double interval, bool overwriteStart, bool indent) {
			if (interval <= 0)
				return;
			long unit = 0;
			try {
				// An interval too large for 64-bit ticks makes the method return without adding
				// anything.
				unit = Convert.ToInt64(interval * 600000000);
			} catch {
				return;
			}
			TimeSpan adjTime = new TimeSpan(0,0,5); // 5 secs
			if ((this.AAC != null) && (this.AAC.LoadedOK)) {
				TimeSpan tsUnits = new TimeSpan(unit);
				int i = 1;
				if (!overwriteStart) {
					startTime += tsUnits;
				}
				while (startTime < endTime - adjTime) {
					if (indent)
						this.AAC.AddChapterStop(startTime, "- " + Globals.MyOptions.AddRegularPrefix + " " + i.ToString("00"));
					else
						this.AAC.AddChapterStop(startTime, Globals.MyOptions.AddRegularPrefix + " " + i.ToString("00"));
					startTime += tsUnits;
					i++;
				}
				// AACfile already holds the new stops, so the list is rebuilt from it in one pass.
				this.RebuildChapterList();
			}
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.DialogOpenFile();
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same check as SaveFile, duplicated for the menu path.
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			this.SaveFile();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CloseMe();
		}

		private void addToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			this.PlusChapter();
		}

		private void editSelectedChapterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			this.EditSelectedChapters();
		}

		private void removeSelectedChapterToolStripMenuItem_Click (object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			this.MinusChapter();
		}

		private void clearAllChaptersToolStripMenuItem_Click (object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			DialogResult dr = MessageBox.Show("Clear all chapters and images?", "Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dr == DialogResult.Yes) {
				this.ClearAll();
			}
		}

		/// <summary>
		/// Scope: with nothing selected, or with only the first item selected, every mark is
		/// searched; otherwise only the selected marks. The list is then reloaded and the old index
		/// reselected.
		/// </summary>
		private void searchReplaceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			frmSearchReplace f = new frmSearchReplace();
			DialogResult dr = f.ShowDialog();
			SearchObject so = f.SearchInfo;
			f.Close();
			if ((dr == DialogResult.Cancel) || (so == null))
				return;
			int currentIndex = this.lstTimeLabels.SelectedIndex;
			int selCount = this.lstTimeLabels.SelectedItems.Count;
			switch (selCount) {
			case (0):
				foreach (TimeMark m in this.MarkList) {
					this.DoReplace(so, m);
				}
				break;
			case (1):
				if (this.lstTimeLabels.SelectedIndex == 0) {
					foreach (TimeMark m in this.MarkList) {
						this.DoReplace(so, m);
					}
				} else {
					foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
						this.DoReplace(so, m);
					}
				}
				break;
			default:
				foreach (TimeMark m in this.lstTimeLabels.SelectedItems) {
					this.DoReplace(so, m);
				}
				break;
			}
			this.ReloadListBox();
			this.lstTimeLabels.SelectedIndex = currentIndex;
		}
		
		/// <summary>
		/// Regular-expression mode uses the search text as a pattern. The other two modes escape
		/// it, so it matches literally, with or without case. The replacement still goes through
		/// Regex.Replace, so "$" sequences in it act as substitutions in every mode.
		/// </summary>
		private void DoReplace(SearchObject so, TimeMark mark) {
			string workstr = "";
			ChapterInfo chap = mark.Chapter;
			if (chap != null) {
				if (so.RegularExpression) {
					Regex r = new Regex(so.SearchText);
					if (r.Match(chap.Text).Success) {
						workstr = r.Replace(chap.Text, so.ReplaceText);
						// chap and mark.Chapter are the same object; UpdateChapText then pushes
						// the text to the label and to AACfile.
						mark.Chapter.Text = workstr;
						this.UpdateChapText(chap.StartTimeInUnits, workstr);
					}
				} else if (so.MatchCase) {
					if (chap.Text.IndexOf(so.SearchText) >= 0) {
						workstr = Regex.Replace(chap.Text, Regex.Escape(so.SearchText), so.ReplaceText, RegexOptions.None);
						mark.Chapter.Text = workstr;
						this.UpdateChapText(chap.StartTimeInUnits, workstr);
					}
				} else {
					if (chap.Text.IndexOf(so.SearchText, StringComparison.OrdinalIgnoreCase) >= 0) {
						workstr = Regex.Replace(chap.Text, Regex.Escape(so.SearchText), so.ReplaceText, RegexOptions.IgnoreCase);
						mark.Chapter.Text = workstr;
						this.UpdateChapText(chap.StartTimeInUnits, workstr);
					}
				}
			}
		}

		/// <summary>
		/// Adds the entered shift to, or subtracts it from, each selected chapter in AAC text
		/// units, with a floor of zero. The list is reloaded once at the end and the same index
		/// positions reselected, which may now hold different chapters after re-sorting.
		/// </summary>
		private void timeShiftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
			if (this.lstTimeLabels.SelectedItems.Count == 0)
				return;
			frmTimeShift f = new frmTimeShift();
			if (f.ShowDialog() == DialogResult.OK) {
				TimeSpan shift = f.ShiftTime;
				bool addTime = f.AddTime;
				for (int i = 0; i < this.lstTimeLabels.SelectedItems.Count; i++) {
					TimeMark mark = (TimeMark)this.lstTimeLabels.SelectedItems[i];
					if (mark != null) {
						ChapterInfo chap = mark.Chapter;
						if (chap != null) {
							long oldtime = chap.StartTimeInUnits;
							long newtime = oldtime;
							long add = this.AAC.TimeSpanToTextUnits(shift);
							if (addTime) {
								newtime = oldtime + add;
							} else {
								// A subtraction larger than the start time gives zero; for
								// example, 100 seconds minus 150 becomes 0.
								if (add < oldtime) {
									newtime = oldtime - add;
								} else {
									newtime = 0;
								}
							}
							this.UpdateChapMarkInForm(chap.StartTimeInUnits, newtime, chap.Text, false);
						}
					}
				}
				this.SaveSelection();
				this.ReloadListBox();
				this.RestoreSelection();
			}
		}

		/// <summary>
		/// Selected indices saved across a reload. SaveSelection leaves the old contents when
		/// nothing is selected.
		/// </summary>
		private List<int> IndexList = new List<int>();
		private void SaveSelection() {
			if (this.lstTimeLabels.SelectedItems.Count == 0)
				return;
			this.IndexList.Clear();
			foreach (int i in this.lstTimeLabels.SelectedIndices) {
				this.IndexList.Add(i);
			}
		}

		private void RestoreSelection() {
			if (this.IndexList.Count == 0)
				return;
			foreach (int i in this.IndexList) {
				this.lstTimeLabels.SetSelected(i, true);
			}
		}

		/// <summary>
		/// Shows the artwork, or the placeholder, and keeps the Images menu checks in step with the
		/// radio buttons.
		/// </summary>
		private void radCoverArt_CheckedChanged(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK))
				return;
			if (this.radCoverArt.Checked) {
				if (!this.GetCoverArt()) {
					this.ShowExampleImage(this.imgsLarge.Images[0]);
				}
				if (!this.coverArtworkToolStripMenuItem.Checked) {
                    this.coverArtworkToolStripMenuItem.Checked = true;
                    this.chapterImagesToolStripMenuItem.Checked = false;
                }
			}
		}

		/// <summary>
		/// Shows the selected chapter's image through MoveToSelectedChapter, or the placeholder
		/// with no selection, and syncs the menu checks.
		/// </summary>
		private void radChapterArt_CheckedChanged(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK))
				return;
			if (this.radChapterArt.Checked) {
				if (this.lstTimeLabels.SelectedItems.Count > 0) {
					this.MoveToSelectedChapter();
				} else {
					this.ShowExampleImage(this.imgsLarge.Images[0]);
				}
                if (!this.chapterImagesToolStripMenuItem.Checked) {
                    this.chapterImagesToolStripMenuItem.Checked = true;
                    this.coverArtworkToolStripMenuItem.Checked = false;
                }
            }
		}

		/// <summary>
		/// In cover mode it reuses the ModImage stored under myCoverPath, or wraps the current
		/// artwork, writes its final file, runs ChangePic and remembers the path. In chapter mode
		/// it edits the first selected chapter's image, if that chapter has one.
		/// </summary>
		private void butEditPic_Click(object sender, EventArgs e)
		{
			if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
				MessageBox.Show("No file loaded!", "Nothing to do");
				return;
			}
            ModImage modImage;
            if (this.radCoverArt.Checked)  {
                Image img = this.AAC.GetArtwork();
                if (img == null)
					return;
				modImage = this.ModifiedImages.GetModImage(this.myCoverPath) ?? new ModImage(img);
				if (modImage.SaveFinal()) {
					this.ChangePic(modImage);
					myCoverPath = modImage.FinalImagePath;
				} else {
					MessageBox.Show("Unable to save " + modImage.FinalImagePath + ": " + modImage.LastError, "Error");
				}
				return;
			}
            TimeMark mark = this.FirstSelectedInList();
            if (mark != null) {
                if (mark.Chapter != null) {
                    ChapterInfo chap = mark.Chapter;
                    if (!string.IsNullOrEmpty(chap.ImagePath)) {
                        modImage = this.ModifiedImages.GetModImage(chap.ImagePath) ?? new ModImage(chap.ImagePath);
						this.ChangePic(modImage);
                    }
                }
            }
        }

		/// <summary>
		/// The menu items check on click. Checking one selects the matching radio button, whose
		/// handler does the display work, and unchecks the other item; unchecking does nothing.
		/// </summary>
		private void coverArtworkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.coverArtworkToolStripMenuItem.Checked) {
                if (!this.radCoverArt.Checked) {
                    this.radCoverArt.Checked = true;
                }
                this.chapterImagesToolStripMenuItem.Checked = false;
            }
		}

		private void chapterImagesToolStripMenuItem_Click(object sender, EventArgs e)
		{
            if (this.chapterImagesToolStripMenuItem.Checked) {
                if (!this.radChapterArt.Checked) {
                    this.radChapterArt.Checked = true;
                }
                this.coverArtworkToolStripMenuItem.Checked = false;
            }
		}

		private void editMetadataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SetMetaData();
		}

		private void processBatchToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Unlike ProcessBatch, this leaves the current book loaded while the batch form runs.
			frmBatch f = new frmBatch();
			this.Hide();
			f.ShowDialog();
			this.Show();
			f.Close();
		}

		private void changeImageToolstripItem_Click(object sender, EventArgs e)
		{
			// The image menu items forward to the matching buttons, so both paths share the same
			// checks.
			this.butChangePic_Click(sender, e);
		}

		private void editImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.butEditPic_Click(sender, e);
		}

		private void clearImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.butClearPic_Click(sender, e);
		}

		private void dlgOpenTextFile_FileOk(object sender, CancelEventArgs e)
		{
		}

        private void mnuImportCueFile_Click(object sender, EventArgs e)
        {
            if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
                MessageBox.Show("No file loaded!", "Nothing to do");
                return;
            }
            // Filter 2 preselects .cue files; the chosen extension still decides the importer.
            this.dlgOpenTextFile.FilterIndex = 2;
            if (this.dlgOpenTextFile.ShowDialog() == DialogResult.OK) {
                string f = this.dlgOpenTextFile.FileName;
                if (Globals.ExtractExtension(f) == "txt")
                    this.ImportTimesFromTextFile(f);
                if (Globals.ExtractExtension(f) == "cue")
                    this.ImportTimesFromCueFile(f);
            }
        }

        private void mnuExportCueFile_Click(object sender, EventArgs e)
        {
            if ((this.AAC == null) || (!this.AAC.LoadedOK)) {
                MessageBox.Show("No file loaded!", "Nothing to do");
                return;
            }
            this.dlgSaveTextFile.Title = "Export times to a cue file";
            this.dlgSaveTextFile.InitialDirectory = Globals.ExtractPath(this.AAC.DestPath);
            this.dlgSaveTextFile.FileName = Globals.ExtractFilename(this.AAC.DestPath, false) + "_Times.cue";
            this.dlgSaveTextFile.FilterIndex = 2;
            if (this.dlgSaveTextFile.ShowDialog() == DialogResult.OK) {
                string fn = this.dlgSaveTextFile.FileName;
                this.ExportTimesToCueFile(fn);
            }
        }

        /// <summary>
        /// Writes a cue sheet with TITLE, an author REM line and FILE, then one TRACK per chapter
        /// numbered from 01 with its TITLE and INDEX 01. If the save target is empty, it is first
        /// set to the source path, which changes AACfile.
        /// </summary>
        private void ExportTimesToCueFile(string filename)
        {
            if ((this.AAC != null) && (this.AAC.LoadedOK)) {
                string fn = Globals.ExtractFilename(this.AAC.SourcePath, false);
                try {
                    using (TextWriter TO = new StreamWriter(filename, false, Encoding.UTF8)) {
                        TO.WriteLine(@"TITLE """ + AAC.BookTitle + @"""");
                        TO.WriteLine(@"REM """ + @"by " + AAC.Author + @"""");
                        if (string.IsNullOrEmpty(AAC.DestPath))
                            AAC.DestPath = AAC.SourcePath;
                        TO.WriteLine(@"FILE """ + AAC.DestPath + @"""");
                        int i = 0;
                        foreach (TimeMark tm in this.lstTimeLabels.Items) {
                            StringBuilder b = new StringBuilder();
                            if (tm.Chapter != null) {
                                i += 1;
                                b.Append(@"  TRACK " + i.ToString("00") + @" AUDIO" + "\r\n");
                                b.Append(@"    TITLE """ + tm.Chapter.Text + @"""" + "\r\n");
                                b.Append(@"    INDEX 01 ");
                                // mm:ss:ff, ff is 75ths of a second.
                                double frames = Math.Round(75 * (tm.Chapter.StartTime.Milliseconds / 1000.0), 0);
                                // Minutes are total minutes, so they run past 59. For example,
                                // 1:02:03.480 writes "62:03:36": 36 is 75 × 0.48 rounded, and
                                // ImportTimesFromCueFile reads it back as 62 × 60 + 3 + 36/75
                                // seconds.
                                b.Append(((long)tm.Chapter.StartTime.TotalMinutes).ToString("00") + ":");
                                b.Append(tm.Chapter.StartTime.Seconds.ToString("00") + ":");
                                b.Append(frames.ToString("00"));

                                TO.WriteLine(b.ToString());
                            }
                        }
                        TO.WriteLine();
                        TO.WriteLine("REM ---------------------------------------------------------------------------------------");
                        TO.WriteLine("REM Generated by Chapter Master http://www.vendor.example/products/chaptermaster");
                        TO.WriteLine("REM ---------------------------------------------------------------------------------------");
                        TO.Flush();
                        TO.Close();
                    }
                } catch (Exception err) {
                    MessageBox.Show("Error writing cue file " + err.Message, "Error");
                }
            }
        }
	}
}
