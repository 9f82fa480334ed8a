namespace ChapterMaster {
	partial class frmMaster
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMaster));
			this.lstTimeLabels = new System.Windows.Forms.ListBox();
			this.dlgOpenPic = new System.Windows.Forms.OpenFileDialog();
			this.imgsLarge = new System.Windows.Forms.ImageList(this.components);
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.picMinus = new System.Windows.Forms.PictureBox();
			this.picPlus = new System.Windows.Forms.PictureBox();
			this.picChapPic = new System.Windows.Forms.PictureBox();
			this.picPause = new System.Windows.Forms.PictureBox();
			this.picPlay = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labCurrent = new System.Windows.Forms.Label();
			this.labEndTime = new System.Windows.Forms.Label();
			this.tmrPlayQT = new System.Windows.Forms.Timer(this.components);
			this.picXClose = new System.Windows.Forms.PictureBox();
			this.picFastForward = new System.Windows.Forms.PictureBox();
			this.picFastBackward = new System.Windows.Forms.PictureBox();
			this.timerFast = new System.Windows.Forms.Timer(this.components);
			this.labAddRegular = new System.Windows.Forms.Label();
			this.nudInterval = new System.Windows.Forms.NumericUpDown();
			this.labMinutes = new System.Windows.Forms.Label();
			this.labTitle = new System.Windows.Forms.Label();
			this.timerCloseMe = new System.Windows.Forms.Timer(this.components);
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.picPrevChap = new System.Windows.Forms.PictureBox();
			this.picNextChap = new System.Windows.Forms.PictureBox();
			this.butOpen = new System.Windows.Forms.Button();
			this.imagesMedium = new System.Windows.Forms.ImageList(this.components);
			this.butSave = new System.Windows.Forms.Button();
			this.butEdit = new System.Windows.Forms.Button();
			this.butChangePic = new System.Windows.Forms.Button();
			this.butClearPic = new System.Windows.Forms.Button();
			this.butOptions = new System.Windows.Forms.Button();
			this.imagesWide = new System.Windows.Forms.ImageList(this.components);
			this.imagesSmall = new System.Windows.Forms.ImageList(this.components);
			this.butAddRegular = new System.Windows.Forms.Button();
			this.butClearAll = new System.Windows.Forms.Button();
			this.butAddNow = new System.Windows.Forms.Button();
			this.picMinimize = new System.Windows.Forms.PictureBox();
			this.mnuHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuTutorial = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSupport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPurchase = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRegister = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCheckVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuChapterMasterHome = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.dlgOpenTextFile = new System.Windows.Forms.OpenFileDialog();
			this.mnuTools = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuImportTimes = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExportTimes = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExportTimesAndImages = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
			this.dlgSaveTextFile = new System.Windows.Forms.SaveFileDialog();
			this.butAppend = new System.Windows.Forms.Button();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editMetadataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.processBatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectedChapterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.searchReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.timeShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imagesStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.coverArtworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chapterImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.changeImageToolstripItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.supportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chapterMasterWebSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutChapterMasterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.xxxxxxxxxxxxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.butEditPic = new System.Windows.Forms.Button();
			this.radCoverArt = new System.Windows.Forms.RadioButton();
			this.radChapterArt = new System.Windows.Forms.RadioButton();
			this.progTimeline = new ContinuousBar();
			this.mnuImportCueFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExportCueFile = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.picMinus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picChapPic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPause)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picXClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picFastForward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picFastBackward)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPrevChap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picNextChap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picMinimize)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lstTimeLabels
			// 
			this.lstTimeLabels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstTimeLabels.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstTimeLabels.FormattingEnabled = true;
			this.lstTimeLabels.Location = new System.Drawing.Point(12, 88);
			this.lstTimeLabels.Name = "lstTimeLabels";
			this.lstTimeLabels.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstTimeLabels.Size = new System.Drawing.Size(267, 381);
			this.lstTimeLabels.TabIndex = 12;
			this.lstTimeLabels.SelectedIndexChanged += new System.EventHandler(this.lstTimeLabels_SelectedIndexChanged);
			this.lstTimeLabels.DoubleClick += new System.EventHandler(this.lstTimeLabels_DoubleClick);
			this.lstTimeLabels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstTimeLabels_KeyDown);
			// 
			// dlgOpenPic
			// 
			this.dlgOpenPic.Filter = "Image files|*.jpg;*.png;*.gif|All files|*.*";
			this.dlgOpenPic.Title = "Open an  image file for this chapter stop.";
			// 
			// imgsLarge
			// 
			this.imgsLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgsLarge.ImageStream")));
			this.imgsLarge.TransparentColor = System.Drawing.Color.Transparent;
			this.imgsLarge.Images.SetKeyName(0, "NoImage.png");
			// 
			// dlgOpen
			// 
			this.dlgOpen.DefaultExt = "m4b";
			this.dlgOpen.Filter = "AAC files|*.m4b;*.m4a;*.mp4";
			// 
			// picMinus
			// 
			this.picMinus.BackColor = System.Drawing.Color.Transparent;
			this.picMinus.Image = global::ChapterMaster.Properties.Resources.Minus;
			this.picMinus.Location = new System.Drawing.Point(186, 64);
			this.picMinus.Name = "picMinus";
			this.picMinus.Size = new System.Drawing.Size(20, 20);
			this.picMinus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMinus.TabIndex = 16;
			this.picMinus.TabStop = false;
			this.picMinus.Click += new System.EventHandler(this.picMinus_Click);
			this.picMinus.MouseEnter += new System.EventHandler(this.picMinus_MouseEnter);
			this.picMinus.MouseLeave += new System.EventHandler(this.picMinus_MouseLeave);
			// 
			// picPlus
			// 
			this.picPlus.BackColor = System.Drawing.Color.Transparent;
			this.picPlus.Image = global::ChapterMaster.Properties.Resources.Plus;
			this.picPlus.Location = new System.Drawing.Point(160, 64);
			this.picPlus.Name = "picPlus";
			this.picPlus.Size = new System.Drawing.Size(20, 20);
			this.picPlus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picPlus.TabIndex = 15;
			this.picPlus.TabStop = false;
			this.picPlus.Click += new System.EventHandler(this.picPlus_Click);
			this.picPlus.MouseEnter += new System.EventHandler(this.picPlus_MouseEnter);
			this.picPlus.MouseLeave += new System.EventHandler(this.picPlus_MouseLeave);
			// 
			// picChapPic
			// 
			this.picChapPic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picChapPic.Image = global::ChapterMaster.Properties.Resources.NoImage;
			this.picChapPic.Location = new System.Drawing.Point(303, 118);
			this.picChapPic.Name = "picChapPic";
			this.picChapPic.Size = new System.Drawing.Size(225, 225);
			this.picChapPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picChapPic.TabIndex = 13;
			this.picChapPic.TabStop = false;
			// 
			// picPause
			// 
			this.picPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picPause.BackColor = System.Drawing.Color.Transparent;
			this.picPause.Image = global::ChapterMaster.Properties.Resources.pause2;
			this.picPause.Location = new System.Drawing.Point(47, 541);
			this.picPause.Name = "picPause";
			this.picPause.Size = new System.Drawing.Size(20, 20);
			this.picPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picPause.TabIndex = 24;
			this.picPause.TabStop = false;
			this.picPause.Click += new System.EventHandler(this.picPause_Click);
			this.picPause.MouseEnter += new System.EventHandler(this.picPause_MouseEnter);
			this.picPause.MouseLeave += new System.EventHandler(this.picPause_MouseLeave);
			// 
			// picPlay
			// 
			this.picPlay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picPlay.BackColor = System.Drawing.Color.Transparent;
			this.picPlay.Image = global::ChapterMaster.Properties.Resources.play;
			this.picPlay.Location = new System.Drawing.Point(21, 541);
			this.picPlay.Name = "picPlay";
			this.picPlay.Size = new System.Drawing.Size(20, 20);
			this.picPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picPlay.TabIndex = 23;
			this.picPlay.TabStop = false;
			this.picPlay.Click += new System.EventHandler(this.picPlay_Click);
			this.picPlay.MouseEnter += new System.EventHandler(this.picPlay_MouseEnter);
			this.picPlay.MouseLeave += new System.EventHandler(this.picPlay_MouseLeave);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(18, 495);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 16);
			this.label1.TabIndex = 26;
			this.label1.Text = "00:00:00";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labCurrent
			// 
			this.labCurrent.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labCurrent.AutoSize = true;
			this.labCurrent.BackColor = System.Drawing.Color.Transparent;
			this.labCurrent.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labCurrent.ForeColor = System.Drawing.Color.White;
			this.labCurrent.Location = new System.Drawing.Point(230, 545);
			this.labCurrent.Name = "labCurrent";
			this.labCurrent.Size = new System.Drawing.Size(60, 16);
			this.labCurrent.TabIndex = 27;
			this.labCurrent.Text = "00:00:00";
			// 
			// labEndTime
			// 
			this.labEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labEndTime.AutoSize = true;
			this.labEndTime.BackColor = System.Drawing.Color.Transparent;
			this.labEndTime.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labEndTime.ForeColor = System.Drawing.Color.White;
			this.labEndTime.Location = new System.Drawing.Point(471, 495);
			this.labEndTime.Name = "labEndTime";
			this.labEndTime.Size = new System.Drawing.Size(60, 16);
			this.labEndTime.TabIndex = 28;
			this.labEndTime.Text = "00:00:00";
			this.labEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrPlayQT
			// 
			this.tmrPlayQT.Interval = 250;
			this.tmrPlayQT.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// picXClose
			// 
			this.picXClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picXClose.BackColor = System.Drawing.Color.Transparent;
			this.picXClose.Image = global::ChapterMaster.Properties.Resources.CloseCross;
			this.picXClose.Location = new System.Drawing.Point(525, 5);
			this.picXClose.Name = "picXClose";
			this.picXClose.Size = new System.Drawing.Size(20, 20);
			this.picXClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picXClose.TabIndex = 31;
			this.picXClose.TabStop = false;
			this.picXClose.Click += new System.EventHandler(this.picXClose_Click);
			this.picXClose.MouseEnter += new System.EventHandler(this.picXClose_MouseEnter);
			this.picXClose.MouseLeave += new System.EventHandler(this.picXClose_MouseLeave);
			// 
			// picFastForward
			// 
			this.picFastForward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picFastForward.BackColor = System.Drawing.Color.Transparent;
			this.picFastForward.Image = global::ChapterMaster.Properties.Resources.FastForward;
			this.picFastForward.Location = new System.Drawing.Point(144, 541);
			this.picFastForward.Name = "picFastForward";
			this.picFastForward.Size = new System.Drawing.Size(20, 20);
			this.picFastForward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picFastForward.TabIndex = 32;
			this.picFastForward.TabStop = false;
			this.picFastForward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFastForward_MouseDown);
			this.picFastForward.MouseEnter += new System.EventHandler(this.picFastForward_MouseEnter);
			this.picFastForward.MouseLeave += new System.EventHandler(this.picFastForward_MouseLeave);
			this.picFastForward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picFastForward_MouseUp);
			// 
			// picFastBackward
			// 
			this.picFastBackward.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picFastBackward.BackColor = System.Drawing.Color.Transparent;
			this.picFastBackward.Image = global::ChapterMaster.Properties.Resources.FastBackward;
			this.picFastBackward.Location = new System.Drawing.Point(118, 541);
			this.picFastBackward.Name = "picFastBackward";
			this.picFastBackward.Size = new System.Drawing.Size(20, 20);
			this.picFastBackward.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picFastBackward.TabIndex = 33;
			this.picFastBackward.TabStop = false;
			this.picFastBackward.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picFastBackward_MouseDown);
			this.picFastBackward.MouseEnter += new System.EventHandler(this.picFastBackward_MouseEnter);
			this.picFastBackward.MouseLeave += new System.EventHandler(this.picFastBackward_MouseLeave);
			this.picFastBackward.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picFastBackward_MouseUp);
			// 
			// timerFast
			// 
			this.timerFast.Interval = 150;
			this.timerFast.Tick += new System.EventHandler(this.timerFast_Tick);
			// 
			// labAddRegular
			// 
			this.labAddRegular.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labAddRegular.BackColor = System.Drawing.Color.Transparent;
			this.labAddRegular.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labAddRegular.ForeColor = System.Drawing.Color.White;
			this.labAddRegular.Location = new System.Drawing.Point(300, 357);
			this.labAddRegular.Name = "labAddRegular";
			this.labAddRegular.Size = new System.Drawing.Size(130, 24);
			this.labAddRegular.TabIndex = 34;
			this.labAddRegular.Text = "Add chapters every:";
			// 
			// nudInterval
			// 
			this.nudInterval.DecimalPlaces = 2;
			this.nudInterval.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nudInterval.Location = new System.Drawing.Point(431, 355);
			this.nudInterval.Maximum = new decimal(new int[] {60, 0, 0, 0});
			this.nudInterval.Name = "nudInterval";
			this.nudInterval.Size = new System.Drawing.Size(55, 23);
			this.nudInterval.TabIndex = 6;
			this.nudInterval.Value = new decimal(new int[] {15, 0, 0, 0});
			// 
			// labMinutes
			// 
			this.labMinutes.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.labMinutes.BackColor = System.Drawing.Color.Transparent;
			this.labMinutes.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labMinutes.ForeColor = System.Drawing.Color.White;
			this.labMinutes.Location = new System.Drawing.Point(499, 357);
			this.labMinutes.Name = "labMinutes";
			this.labMinutes.Size = new System.Drawing.Size(29, 24);
			this.labMinutes.TabIndex = 36;
			this.labMinutes.Text = "min";
			// 
			// labTitle
			// 
			this.labTitle.BackColor = System.Drawing.Color.Transparent;
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.White;
			this.labTitle.Location = new System.Drawing.Point(83, 495);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(382, 16);
			this.labTitle.TabIndex = 39;
			this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// timerCloseMe
			// 
			this.timerCloseMe.Interval = 1000;
			this.timerCloseMe.Tick += new System.EventHandler(this.timerCloseMe_Tick);
			// 
			// dlgSave
			// 
			this.dlgSave.DefaultExt = "m4b";
			this.dlgSave.Filter = "AAC files|*.m4b;*.m4a;*.mp4";
			this.dlgSave.RestoreDirectory = true;
			// 
			// picPrevChap
			// 
			this.picPrevChap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picPrevChap.BackColor = System.Drawing.Color.Transparent;
			this.picPrevChap.Image = global::ChapterMaster.Properties.Resources.PrevChap;
			this.picPrevChap.Location = new System.Drawing.Point(92, 541);
			this.picPrevChap.Name = "picPrevChap";
			this.picPrevChap.Size = new System.Drawing.Size(20, 20);
			this.picPrevChap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picPrevChap.TabIndex = 40;
			this.picPrevChap.TabStop = false;
			this.picPrevChap.Click += new System.EventHandler(this.picPrevChap_Click);
			this.picPrevChap.MouseEnter += new System.EventHandler(this.picPrevChap_MouseEnter);
			this.picPrevChap.MouseLeave += new System.EventHandler(this.picPrevChap_MouseLeave);
			// 
			// picNextChap
			// 
			this.picNextChap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.picNextChap.BackColor = System.Drawing.Color.Transparent;
			this.picNextChap.Image = global::ChapterMaster.Properties.Resources.NextChap;
			this.picNextChap.Location = new System.Drawing.Point(170, 541);
			this.picNextChap.Name = "picNextChap";
			this.picNextChap.Size = new System.Drawing.Size(20, 20);
			this.picNextChap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picNextChap.TabIndex = 41;
			this.picNextChap.TabStop = false;
			this.picNextChap.Click += new System.EventHandler(this.picNextChap_Click);
			this.picNextChap.MouseEnter += new System.EventHandler(this.picNextChap_MouseEnter);
			this.picNextChap.MouseLeave += new System.EventHandler(this.picNextChap_MouseLeave);
			// 
			// butOpen
			// 
			this.butOpen.BackColor = System.Drawing.Color.Transparent;
			this.butOpen.FlatAppearance.BorderSize = 0;
			this.butOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butOpen.ImageIndex = 0;
			this.butOpen.Location = new System.Drawing.Point(12, 64);
			this.butOpen.Name = "butOpen";
			this.butOpen.Size = new System.Drawing.Size(69, 22);
			this.butOpen.TabIndex = 1;
			this.butOpen.Text = "Open";
			this.butOpen.UseVisualStyleBackColor = false;
			this.butOpen.Click += new System.EventHandler(this.butOpen_Click);
			// 
			// imagesMedium
			// 
			this.imagesMedium.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesMedium.ImageStream")));
			this.imagesMedium.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesMedium.Images.SetKeyName(0, "Blank_Medium.png");
			this.imagesMedium.Images.SetKeyName(1, "R_Blank_Medium.png");
			// 
			// butSave
			// 
			this.butSave.BackColor = System.Drawing.Color.Transparent;
			this.butSave.FlatAppearance.BorderSize = 0;
			this.butSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butSave.ImageIndex = 0;
			this.butSave.Location = new System.Drawing.Point(86, 64);
			this.butSave.Name = "butSave";
			this.butSave.Size = new System.Drawing.Size(69, 22);
			this.butSave.TabIndex = 2;
			this.butSave.Text = "Save";
			this.butSave.UseVisualStyleBackColor = false;
			this.butSave.Click += new System.EventHandler(this.picSave_Click);
			// 
			// butEdit
			// 
			this.butEdit.BackColor = System.Drawing.Color.Transparent;
			this.butEdit.FlatAppearance.BorderSize = 0;
			this.butEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butEdit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butEdit.ImageIndex = 0;
			this.butEdit.Location = new System.Drawing.Point(210, 64);
			this.butEdit.Name = "butEdit";
			this.butEdit.Size = new System.Drawing.Size(69, 22);
			this.butEdit.TabIndex = 3;
			this.butEdit.Text = "Edit";
			this.butEdit.UseVisualStyleBackColor = false;
			this.butEdit.Click += new System.EventHandler(this.butEdit_Click);
			// 
			// butChangePic
			// 
			this.butChangePic.BackColor = System.Drawing.Color.Transparent;
			this.butChangePic.FlatAppearance.BorderSize = 0;
			this.butChangePic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butChangePic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butChangePic.ImageIndex = 0;
			this.butChangePic.Location = new System.Drawing.Point(302, 64);
			this.butChangePic.Name = "butChangePic";
			this.butChangePic.Size = new System.Drawing.Size(90, 22);
			this.butChangePic.TabIndex = 4;
			this.butChangePic.Text = "Choose Image";
			this.butChangePic.UseVisualStyleBackColor = false;
			this.butChangePic.Click += new System.EventHandler(this.butChangePic_Click);
			// 
			// butClearPic
			// 
			this.butClearPic.BackColor = System.Drawing.Color.Transparent;
			this.butClearPic.FlatAppearance.BorderSize = 0;
			this.butClearPic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butClearPic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butClearPic.ImageIndex = 0;
			this.butClearPic.Location = new System.Drawing.Point(464, 64);
			this.butClearPic.Name = "butClearPic";
			this.butClearPic.Size = new System.Drawing.Size(65, 22);
			this.butClearPic.TabIndex = 5;
			this.butClearPic.Text = "Clear";
			this.butClearPic.UseVisualStyleBackColor = false;
			this.butClearPic.Click += new System.EventHandler(this.butClearPic_Click);
			// 
			// butOptions
			// 
			this.butOptions.BackColor = System.Drawing.Color.Transparent;
			this.butOptions.FlatAppearance.BorderSize = 0;
			this.butOptions.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butOptions.ImageIndex = 0;
			this.butOptions.Location = new System.Drawing.Point(428, 447);
			this.butOptions.Name = "butOptions";
			this.butOptions.Size = new System.Drawing.Size(100, 22);
			this.butOptions.TabIndex = 9;
			this.butOptions.Text = "Options";
			this.butOptions.UseVisualStyleBackColor = false;
			this.butOptions.Click += new System.EventHandler(this.butOptions_Click);
			// 
			// imagesWide
			// 
			this.imagesWide.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesWide.ImageStream")));
			this.imagesWide.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesWide.Images.SetKeyName(0, "Blank_Wide.png");
			this.imagesWide.Images.SetKeyName(1, "R_Blank_Wide.png");
			// 
			// imagesSmall
			// 
			this.imagesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesSmall.ImageStream")));
			this.imagesSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesSmall.Images.SetKeyName(0, "play.png");
			this.imagesSmall.Images.SetKeyName(1, "R_play.png");
			this.imagesSmall.Images.SetKeyName(2, "pause.png");
			this.imagesSmall.Images.SetKeyName(3, "R_pause.png");
			this.imagesSmall.Images.SetKeyName(4, "FastForward.png");
			this.imagesSmall.Images.SetKeyName(5, "R_FastForward.png");
			this.imagesSmall.Images.SetKeyName(6, "FastBackward.png");
			this.imagesSmall.Images.SetKeyName(7, "R_FastBackward.png");
			this.imagesSmall.Images.SetKeyName(8, "NextChap.png");
			this.imagesSmall.Images.SetKeyName(9, "R_NextChap.png");
			this.imagesSmall.Images.SetKeyName(10, "PrevChap.png");
			this.imagesSmall.Images.SetKeyName(11, "R_PrevChap.png");
			this.imagesSmall.Images.SetKeyName(12, "help.png");
			this.imagesSmall.Images.SetKeyName(13, "R_help.png");
			this.imagesSmall.Images.SetKeyName(14, "Plus.png");
			this.imagesSmall.Images.SetKeyName(15, "R_Plus.png");
			this.imagesSmall.Images.SetKeyName(16, "Minus.png");
			this.imagesSmall.Images.SetKeyName(17, "R_Minus.png");
			this.imagesSmall.Images.SetKeyName(18, "tools.png");
			this.imagesSmall.Images.SetKeyName(19, "R_tools.png");
			this.imagesSmall.Images.SetKeyName(20, "Minimize.png");
			this.imagesSmall.Images.SetKeyName(21, "R_Minimize.png");
			this.imagesSmall.Images.SetKeyName(22, "CloseCross.png");
			this.imagesSmall.Images.SetKeyName(23, "R_CloseCross.png");
			// 
			// butAddRegular
			// 
			this.butAddRegular.BackColor = System.Drawing.Color.Transparent;
			this.butAddRegular.FlatAppearance.BorderSize = 0;
			this.butAddRegular.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butAddRegular.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butAddRegular.ImageIndex = 0;
			this.butAddRegular.Location = new System.Drawing.Point(303, 384);
			this.butAddRegular.Name = "butAddRegular";
			this.butAddRegular.Size = new System.Drawing.Size(228, 22);
			this.butAddRegular.TabIndex = 7;
			this.butAddRegular.Text = "Add throughout";
			this.butAddRegular.UseVisualStyleBackColor = false;
			this.butAddRegular.Click += new System.EventHandler(this.butAddRegular_Click);
			// 
			// butClearAll
			// 
			this.butClearAll.BackColor = System.Drawing.Color.Transparent;
			this.butClearAll.FlatAppearance.BorderSize = 0;
			this.butClearAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butClearAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butClearAll.ImageIndex = 0;
			this.butClearAll.Location = new System.Drawing.Point(303, 447);
			this.butClearAll.Name = "butClearAll";
			this.butClearAll.Size = new System.Drawing.Size(100, 22);
			this.butClearAll.TabIndex = 8;
			this.butClearAll.Text = "Clear All";
			this.butClearAll.UseVisualStyleBackColor = false;
			this.butClearAll.Click += new System.EventHandler(this.picClearAll_Click);
			// 
			// butAddNow
			// 
			this.butAddNow.BackColor = System.Drawing.Color.Transparent;
			this.butAddNow.FlatAppearance.BorderSize = 0;
			this.butAddNow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butAddNow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butAddNow.ImageIndex = 0;
			this.butAddNow.Location = new System.Drawing.Point(431, 539);
			this.butAddNow.Name = "butAddNow";
			this.butAddNow.Size = new System.Drawing.Size(100, 22);
			this.butAddNow.TabIndex = 10;
			this.butAddNow.Text = "Add Now";
			this.butAddNow.UseVisualStyleBackColor = false;
			this.butAddNow.Click += new System.EventHandler(this.butAddNow_Click);
			// 
			// picMinimize
			// 
			this.picMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picMinimize.BackColor = System.Drawing.Color.Transparent;
			this.picMinimize.Image = global::ChapterMaster.Properties.Resources.Minimize;
			this.picMinimize.Location = new System.Drawing.Point(503, 5);
			this.picMinimize.Name = "picMinimize";
			this.picMinimize.Size = new System.Drawing.Size(20, 20);
			this.picMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picMinimize.TabIndex = 42;
			this.picMinimize.TabStop = false;
			this.picMinimize.Click += new System.EventHandler(this.picMinimize_Click);
			this.picMinimize.MouseEnter += new System.EventHandler(this.picMinimize_MouseEnter);
			this.picMinimize.MouseLeave += new System.EventHandler(this.picMinimize_MouseLeave);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Name = "mnuHelp";
			this.mnuHelp.Size = new System.Drawing.Size(61, 4);
			// 
			// mnuTutorial
			// 
			this.mnuTutorial.Name = "mnuTutorial";
			this.mnuTutorial.ShortcutKeyDisplayString = "";
			this.mnuTutorial.Size = new System.Drawing.Size(182, 22);
			this.mnuTutorial.Text = "Online &Tutorial";
			this.mnuTutorial.Click += new System.EventHandler(this.mnuTutorial_Click);
			// 
			// mnuSupport
			// 
			this.mnuSupport.Name = "mnuSupport";
			this.mnuSupport.Size = new System.Drawing.Size(182, 22);
			this.mnuSupport.Text = "&Support";
			this.mnuSupport.Click += new System.EventHandler(this.mnuSupport_Click);
			// 
			// mnuPurchase
			// 
			this.mnuPurchase.Name = "mnuPurchase";
			this.mnuPurchase.Size = new System.Drawing.Size(182, 22);
			this.mnuPurchase.Text = "&Purchase License";
			this.mnuPurchase.Click += new System.EventHandler(this.mnuPurchase_Click);
			// 
			// mnuRegister
			// 
			this.mnuRegister.Name = "mnuRegister";
			this.mnuRegister.Size = new System.Drawing.Size(182, 22);
			this.mnuRegister.Text = "Enter &Registration Key";
			this.mnuRegister.Click += new System.EventHandler(this.mnuRegister_Click);
			// 
			// mnuCheckVersion
			// 
			this.mnuCheckVersion.Name = "mnuCheckVersion";
			this.mnuCheckVersion.Size = new System.Drawing.Size(182, 22);
			this.mnuCheckVersion.Text = "Check for &Updates";
			this.mnuCheckVersion.Click += new System.EventHandler(this.mnuCheckVersion_Click);
			// 
			// mnuChapterMasterHome
			// 
			this.mnuChapterMasterHome.Name = "mnuChapterMasterHome";
			this.mnuChapterMasterHome.Size = new System.Drawing.Size(182, 22);
			this.mnuChapterMasterHome.Text = "Chapter Master &Home";
			this.mnuChapterMasterHome.Click += new System.EventHandler(this.mnuChapterMasterHome_Click);
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = "mnuAbout";
			this.mnuAbout.Size = new System.Drawing.Size(182, 22);
			this.mnuAbout.Text = "&About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// dlgOpenTextFile
			// 
			this.dlgOpenTextFile.DefaultExt = "txt";
			this.dlgOpenTextFile.Filter = "Text files|*.txt|Cue files|*.cue";
			this.dlgOpenTextFile.Title = "Open a file containing time codes and titles";
			this.dlgOpenTextFile.FileOk += new System.ComponentModel.CancelEventHandler(this.dlgOpenTextFile_FileOk);
			// 
			// mnuTools
			// 
			this.mnuTools.Name = "mnuTools";
			this.mnuTools.Size = new System.Drawing.Size(61, 4);
			// 
			// mnuImportTimes
			// 
			this.mnuImportTimes.Name = "mnuImportTimes";
			this.mnuImportTimes.Size = new System.Drawing.Size(252, 22);
			this.mnuImportTimes.Text = "&Import Times from Text File";
			this.mnuImportTimes.Click += new System.EventHandler(this.mnuImportTimes_Click);
			// 
			// mnuExportTimes
			// 
			this.mnuExportTimes.Name = "mnuExportTimes";
			this.mnuExportTimes.Size = new System.Drawing.Size(252, 22);
			this.mnuExportTimes.Text = "&Export Times to Text File";
			this.mnuExportTimes.Click += new System.EventHandler(this.mnuExportTimes_Click);
			// 
			// mnuExportTimesAndImages
			// 
			this.mnuExportTimesAndImages.Name = "mnuExportTimesAndImages";
			this.mnuExportTimesAndImages.Size = new System.Drawing.Size(252, 22);
			this.mnuExportTimesAndImages.Text = "Export Times and Images to Text File";
			this.mnuExportTimesAndImages.Click += new System.EventHandler(this.mnuExportTimesAndImages_Click);
			// 
			// mnuOptions
			// 
			this.mnuOptions.Name = "mnuOptions";
			this.mnuOptions.Size = new System.Drawing.Size(252, 22);
			this.mnuOptions.Text = "&Options";
			this.mnuOptions.Click += new System.EventHandler(this.butOptions_Click);
			// 
			// dlgSaveTextFile
			// 
			this.dlgSaveTextFile.DefaultExt = "txt";
			this.dlgSaveTextFile.Filter = "Text files|*.txt|Cue files|*.cue";
			this.dlgSaveTextFile.Title = "Choose a file to save chapter times";
			// 
			// butAppend
			// 
			this.butAppend.BackColor = System.Drawing.Color.Transparent;
			this.butAppend.FlatAppearance.BorderSize = 0;
			this.butAppend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butAppend.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butAppend.ImageIndex = 0;
			this.butAppend.Location = new System.Drawing.Point(301, 412);
			this.butAppend.Name = "butAppend";
			this.butAppend.Size = new System.Drawing.Size(228, 22);
			this.butAppend.TabIndex = 44;
			this.butAppend.Text = "Append to current chapter";
			this.butAppend.UseVisualStyleBackColor = false;
			this.butAppend.Click += new System.EventHandler(this.butAppend_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.editToolStripMenuItem,
			this.imagesStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(3, 34);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(244, 24);
			this.menuStrip1.TabIndex = 45;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openToolStripMenuItem,
			this.saveToolStripMenuItem,
			this.editMetadataToolStripMenuItem,
			this.toolStripMenuItem2,
			this.processBatchToolStripMenuItem,
			this.toolStripMenuItem5,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.openToolStripMenuItem.Text = "&Open";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.saveToolStripMenuItem.Text = "&Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// editMetadataToolStripMenuItem
			// 
			this.editMetadataToolStripMenuItem.Name = "editMetadataToolStripMenuItem";
			this.editMetadataToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.editMetadataToolStripMenuItem.Text = "Edit &Metadata";
			this.editMetadataToolStripMenuItem.Click += new System.EventHandler(this.editMetadataToolStripMenuItem_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 6);
			// 
			// processBatchToolStripMenuItem
			// 
			this.processBatchToolStripMenuItem.Name = "processBatchToolStripMenuItem";
			this.processBatchToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.processBatchToolStripMenuItem.Text = "Process &Batch";
			this.processBatchToolStripMenuItem.Click += new System.EventHandler(this.processBatchToolStripMenuItem_Click);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(138, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.addToolStripMenuItem,
			this.selectedChapterToolStripMenuItem,
			this.removeToolStripMenuItem,
			this.clearAllToolStripMenuItem,
			this.toolStripMenuItem3,
			this.searchReplaceToolStripMenuItem,
			this.timeShiftToolStripMenuItem});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
			this.editToolStripMenuItem.Text = "Chapters";
			// 
			// addToolStripMenuItem
			// 
			this.addToolStripMenuItem.Name = "addToolStripMenuItem";
			this.addToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.addToolStripMenuItem.Text = "Add New Chapter";
			this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
			// 
			// selectedChapterToolStripMenuItem
			// 
			this.selectedChapterToolStripMenuItem.Name = "selectedChapterToolStripMenuItem";
			this.selectedChapterToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.selectedChapterToolStripMenuItem.Text = "Edit Selected";
			this.selectedChapterToolStripMenuItem.Click += new System.EventHandler(this.editSelectedChapterToolStripMenuItem_Click);
			// 
			// removeToolStripMenuItem
			// 
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.removeToolStripMenuItem.Text = "Remove Selected";
			this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeSelectedChapterToolStripMenuItem_Click);
			// 
			// clearAllToolStripMenuItem
			// 
			this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
			this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.clearAllToolStripMenuItem.Text = "Clear All";
			this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllChaptersToolStripMenuItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(156, 6);
			// 
			// searchReplaceToolStripMenuItem
			// 
			this.searchReplaceToolStripMenuItem.Name = "searchReplaceToolStripMenuItem";
			this.searchReplaceToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.searchReplaceToolStripMenuItem.Text = "Search / Replace";
			this.searchReplaceToolStripMenuItem.Click += new System.EventHandler(this.searchReplaceToolStripMenuItem_Click);
			// 
			// timeShiftToolStripMenuItem
			// 
			this.timeShiftToolStripMenuItem.Name = "timeShiftToolStripMenuItem";
			this.timeShiftToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
			this.timeShiftToolStripMenuItem.Text = "Time Shift";
			this.timeShiftToolStripMenuItem.Click += new System.EventHandler(this.timeShiftToolStripMenuItem_Click);
			// 
			// imagesStripMenuItem
			// 
			this.imagesStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.coverArtworkToolStripMenuItem,
			this.chapterImagesToolStripMenuItem,
			this.toolStripMenuItem4,
			this.changeImageToolstripItem,
			this.editImageToolStripMenuItem,
			this.clearImageToolStripMenuItem});
			this.imagesStripMenuItem.Name = "imagesStripMenuItem";
			this.imagesStripMenuItem.Size = new System.Drawing.Size(54, 20);
			this.imagesStripMenuItem.Text = "Images";
			// 
			// coverArtworkToolStripMenuItem
			// 
			this.coverArtworkToolStripMenuItem.CheckOnClick = true;
			this.coverArtworkToolStripMenuItem.Name = "coverArtworkToolStripMenuItem";
			this.coverArtworkToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.coverArtworkToolStripMenuItem.Text = "Cover Artwork";
			this.coverArtworkToolStripMenuItem.Click += new System.EventHandler(this.coverArtworkToolStripMenuItem_Click);
			// 
			// chapterImagesToolStripMenuItem
			// 
			this.chapterImagesToolStripMenuItem.Checked = true;
			this.chapterImagesToolStripMenuItem.CheckOnClick = true;
			this.chapterImagesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chapterImagesToolStripMenuItem.Name = "chapterImagesToolStripMenuItem";
			this.chapterImagesToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.chapterImagesToolStripMenuItem.Text = "Chapter Images";
			this.chapterImagesToolStripMenuItem.Click += new System.EventHandler(this.chapterImagesToolStripMenuItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(148, 6);
			// 
			// changeImageToolstripItem
			// 
			this.changeImageToolstripItem.Name = "changeImageToolstripItem";
			this.changeImageToolstripItem.Size = new System.Drawing.Size(151, 22);
			this.changeImageToolstripItem.Text = "Change Image";
			this.changeImageToolstripItem.Click += new System.EventHandler(this.changeImageToolstripItem_Click);
			// 
			// editImageToolStripMenuItem
			// 
			this.editImageToolStripMenuItem.Name = "editImageToolStripMenuItem";
			this.editImageToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.editImageToolStripMenuItem.Text = "Edit Image";
			this.editImageToolStripMenuItem.Click += new System.EventHandler(this.editImageToolStripMenuItem_Click);
			// 
			// clearImageToolStripMenuItem
			// 
			this.clearImageToolStripMenuItem.Name = "clearImageToolStripMenuItem";
			this.clearImageToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.clearImageToolStripMenuItem.Text = "Clear Image";
			this.clearImageToolStripMenuItem.Click += new System.EventHandler(this.clearImageToolStripMenuItem_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuImportTimes,
			this.mnuExportTimes,
			this.mnuExportTimesAndImages,
			this.toolStripMenuItem6,
			this.mnuImportCueFile,
			this.mnuExportCueFile,
			this.toolStripMenuItem1,
			this.mnuOptions});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(249, 6);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuTutorial,
			this.mnuSupport,
			this.mnuPurchase,
			this.mnuRegister,
			this.mnuCheckVersion,
			this.mnuChapterMasterHome,
			this.mnuAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// onlineHelpToolStripMenuItem
			// 
			this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
			this.onlineHelpToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// supportToolStripMenuItem
			// 
			this.supportToolStripMenuItem.Name = "supportToolStripMenuItem";
			this.supportToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// chapterMasterWebSiteToolStripMenuItem
			// 
			this.chapterMasterWebSiteToolStripMenuItem.Name = "chapterMasterWebSiteToolStripMenuItem";
			this.chapterMasterWebSiteToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// aboutChapterMasterToolStripMenuItem
			// 
			this.aboutChapterMasterToolStripMenuItem.Name = "aboutChapterMasterToolStripMenuItem";
			this.aboutChapterMasterToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
			// 
			// xxxxxxxxxxxxToolStripMenuItem
			// 
			this.xxxxxxxxxxxxToolStripMenuItem.Name = "xxxxxxxxxxxxToolStripMenuItem";
			this.xxxxxxxxxxxxToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
			this.xxxxxxxxxxxxToolStripMenuItem.Text = "xxxxxxxxxxxx";
			// 
			// butEditPic
			// 
			this.butEditPic.BackColor = System.Drawing.Color.Transparent;
			this.butEditPic.FlatAppearance.BorderSize = 0;
			this.butEditPic.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.butEditPic.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.butEditPic.ImageIndex = 0;
			this.butEditPic.Location = new System.Drawing.Point(396, 64);
			this.butEditPic.Name = "butEditPic";
			this.butEditPic.Size = new System.Drawing.Size(65, 22);
			this.butEditPic.TabIndex = 46;
			this.butEditPic.Text = "Edit";
			this.butEditPic.UseVisualStyleBackColor = false;
			this.butEditPic.Click += new System.EventHandler(this.butEditPic_Click);
			// 
			// radCoverArt
			// 
			this.radCoverArt.AutoSize = true;
			this.radCoverArt.BackColor = System.Drawing.Color.Transparent;
			this.radCoverArt.Checked = true;
			this.radCoverArt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radCoverArt.ForeColor = System.Drawing.Color.White;
			this.radCoverArt.Location = new System.Drawing.Point(303, 94);
			this.radCoverArt.Name = "radCoverArt";
			this.radCoverArt.Size = new System.Drawing.Size(104, 18);
			this.radCoverArt.TabIndex = 47;
			this.radCoverArt.TabStop = true;
			this.radCoverArt.Text = "Cover Artwork";
			this.radCoverArt.UseVisualStyleBackColor = false;
			this.radCoverArt.CheckedChanged += new System.EventHandler(this.radCoverArt_CheckedChanged);
			// 
			// radChapterArt
			// 
			this.radChapterArt.AutoSize = true;
			this.radChapterArt.BackColor = System.Drawing.Color.Transparent;
			this.radChapterArt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.radChapterArt.ForeColor = System.Drawing.Color.White;
			this.radChapterArt.Location = new System.Drawing.Point(423, 94);
			this.radChapterArt.Name = "radChapterArt";
			this.radChapterArt.Size = new System.Drawing.Size(111, 18);
			this.radChapterArt.TabIndex = 48;
			this.radChapterArt.Text = "Chapter Images";
			this.radChapterArt.UseVisualStyleBackColor = false;
			this.radChapterArt.CheckedChanged += new System.EventHandler(this.radChapterArt_CheckedChanged);
			// 
			// progTimeline
			// 
			this.progTimeline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progTimeline.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.progTimeline.Location = new System.Drawing.Point(22, 517);
			this.progTimeline.Maximum = 10000;
			this.progTimeline.Name = "progTimeline";
			this.progTimeline.Size = new System.Drawing.Size(506, 10);
			this.progTimeline.Step = 1;
			this.progTimeline.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progTimeline.TabIndex = 1;
			this.progTimeline.MouseClick += new System.Windows.Forms.MouseEventHandler(this.progTimeline_MouseClick);
			// 
			// mnuImportCueFile
			// 
			this.mnuImportCueFile.Name = "mnuImportCueFile";
			this.mnuImportCueFile.Size = new System.Drawing.Size(252, 22);
			this.mnuImportCueFile.Text = "Import Times from Cue File";
			this.mnuImportCueFile.Click += new System.EventHandler(this.mnuImportCueFile_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(249, 6);
			// 
			// mnuExportCueFile
			// 
			this.mnuExportCueFile.Name = "mnuExportCueFile";
			this.mnuExportCueFile.Size = new System.Drawing.Size(252, 22);
			this.mnuExportCueFile.Text = "Export Times to Cue File";
			this.mnuExportCueFile.Click += new System.EventHandler(this.mnuExportCueFile_Click);
			// 
			// frmMaster
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::ChapterMaster.Properties.Resources.ChapterMaster_Background2;
			this.ClientSize = new System.Drawing.Size(550, 575);
			this.Controls.Add(this.radChapterArt);
			this.Controls.Add(this.radCoverArt);
			this.Controls.Add(this.butEditPic);
			this.Controls.Add(this.butAppend);
			this.Controls.Add(this.picMinimize);
			this.Controls.Add(this.butClearAll);
			this.Controls.Add(this.nudInterval);
			this.Controls.Add(this.butAddRegular);
			this.Controls.Add(this.butAddNow);
			this.Controls.Add(this.butClearPic);
			this.Controls.Add(this.butOptions);
			this.Controls.Add(this.butChangePic);
			this.Controls.Add(this.butEdit);
			this.Controls.Add(this.butSave);
			this.Controls.Add(this.butOpen);
			this.Controls.Add(this.picNextChap);
			this.Controls.Add(this.picPrevChap);
			this.Controls.Add(this.labMinutes);
			this.Controls.Add(this.labAddRegular);
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.picFastBackward);
			this.Controls.Add(this.picFastForward);
			this.Controls.Add(this.picXClose);
			this.Controls.Add(this.labEndTime);
			this.Controls.Add(this.labCurrent);
			this.Controls.Add(this.picPause);
			this.Controls.Add(this.picPlay);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lstTimeLabels);
			this.Controls.Add(this.picMinus);
			this.Controls.Add(this.picPlus);
			this.Controls.Add(this.picChapPic);
			this.Controls.Add(this.progTimeline);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(550, 543);
			this.Name = "frmMaster";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ChapterMaster";
			this.Activated += new System.EventHandler(this.frm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_FormClosing);
			this.Load += new System.EventHandler(this.frm_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frm_DragEnter);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frm_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.picMinus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picChapPic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPause)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPlay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picXClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picFastForward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picFastBackward)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPrevChap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picNextChap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picMinimize)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private ContinuousBar progTimeline;
		private System.Windows.Forms.ListBox lstTimeLabels;
		private System.Windows.Forms.OpenFileDialog dlgOpenPic;
		private System.Windows.Forms.ImageList imgsLarge;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.PictureBox picMinus;
		private System.Windows.Forms.PictureBox picPlus;
		private System.Windows.Forms.PictureBox picChapPic;
		private System.Windows.Forms.PictureBox picPause;
		private System.Windows.Forms.PictureBox picPlay;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labCurrent;
		private System.Windows.Forms.Label labEndTime;
		public System.Windows.Forms.Timer tmrPlayQT;
		private System.Windows.Forms.PictureBox picXClose;
		private System.Windows.Forms.PictureBox picFastForward;
		private System.Windows.Forms.PictureBox picFastBackward;
		public System.Windows.Forms.Timer timerFast;
		private System.Windows.Forms.Label labAddRegular;
		private System.Windows.Forms.NumericUpDown nudInterval;
		private System.Windows.Forms.Label labMinutes;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Timer timerCloseMe;
		private System.Windows.Forms.SaveFileDialog dlgSave;
		private System.Windows.Forms.PictureBox picPrevChap;
		private System.Windows.Forms.PictureBox picNextChap;
		private System.Windows.Forms.Button butOpen;
		private System.Windows.Forms.ImageList imagesMedium;
		private System.Windows.Forms.Button butSave;
		private System.Windows.Forms.Button butEdit;
		private System.Windows.Forms.Button butChangePic;
		private System.Windows.Forms.Button butClearPic;
		private System.Windows.Forms.Button butOptions;
		private System.Windows.Forms.ImageList imagesSmall;
		private System.Windows.Forms.ImageList imagesWide;
		private System.Windows.Forms.Button butAddRegular;
		private System.Windows.Forms.Button butClearAll;
		private System.Windows.Forms.Button butAddNow;
		private System.Windows.Forms.PictureBox picMinimize;
		private System.Windows.Forms.ContextMenuStrip mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuTutorial;
		private System.Windows.Forms.ToolStripMenuItem mnuSupport;
		private System.Windows.Forms.ToolStripMenuItem mnuPurchase;
		private System.Windows.Forms.ToolStripMenuItem mnuChapterMasterHome;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		private System.Windows.Forms.ToolStripMenuItem mnuRegister;
		private System.Windows.Forms.ToolStripMenuItem mnuCheckVersion;
		private System.Windows.Forms.OpenFileDialog dlgOpenTextFile;
		private System.Windows.Forms.ContextMenuStrip mnuTools;
		private System.Windows.Forms.ToolStripMenuItem mnuOptions;
		private System.Windows.Forms.ToolStripMenuItem mnuImportTimes;
		private System.Windows.Forms.ToolStripMenuItem mnuExportTimes;
		private System.Windows.Forms.SaveFileDialog dlgSaveTextFile;
		private System.Windows.Forms.ToolStripMenuItem mnuExportTimesAndImages;
		private System.Windows.Forms.Button butAppend;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onlineHelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem supportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem chapterMasterWebSiteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutChapterMasterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem xxxxxxxxxxxxToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectedChapterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem searchReplaceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem timeShiftToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem imagesStripMenuItem;
		private System.Windows.Forms.Button butEditPic;
		private System.Windows.Forms.ToolStripMenuItem changeImageToolstripItem;
		private System.Windows.Forms.ToolStripMenuItem editImageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearImageToolStripMenuItem;
		private System.Windows.Forms.RadioButton radCoverArt;
		private System.Windows.Forms.RadioButton radChapterArt;
		private System.Windows.Forms.ToolStripMenuItem editMetadataToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem coverArtworkToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem chapterImagesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem processBatchToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem mnuImportCueFile;
		private System.Windows.Forms.ToolStripMenuItem mnuExportCueFile;
	}
}
