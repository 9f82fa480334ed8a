/*
 * Edits a working copy of the global options in a borderless dialog. On Load, tempOptions is
 * filled from Globals.MyOptions and pushed into the controls. Each control's change handler then
 * writes back into tempOptions, and butOK_Click copies the values to Globals.MyOptions and saves
 * them to Options.xml. The crop/pad radio buttons and the pad color rebuild a 200x200 preview of a
 * built-in sample image through ShowSample. Activated runs once, guarded by DoneIt, to select the
 * saved crop option and draw the first preview.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChapterMaster
{
    public partial class frmOptions : Form
    {
        /// <summary>
        /// Win32 constants: the hit-test query message and the hit-test code for a title bar.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int HTCAPTION = 0x2;

        /// <summary>
        /// Set on the first Activated event so the setup there runs once. Activated fires again
        /// whenever the form regains focus, for example after the color dialog closes, and
        /// rerunning it would reset the radio buttons to the saved choice.
        /// </summary>
        private bool DoneIt;

        public frmOptions()
        {
            InitializeComponent();
        }

        private void labPadColor_Click(object sender, EventArgs e)
        {
            // Nothing changes if the color dialog is cancelled.
            if (dlgColor.ShowDialog() == DialogResult.OK)
            {
                labPadColor.BackColor = dlgColor.Color;
                // The pad color goes straight to the global options as well as tempOptions, so it
                // takes effect even if the dialog is later cancelled.
                Globals.MyOptions.PadColor = dlgColor.Color;
                tempOptions.PadColor = dlgColor.Color;
                ShowSample();
            }
        }

        /// <summary>
        /// Working copy that the controls edit; Load overwrites its fields with the current global
        /// values.
        /// </summary>
        private Options tempOptions = new Options();

        private void frmOptions_Load(object sender, EventArgs e)
        {
            // Clamps the stored size into numMaxSize's range of 256 to 8192 before it is copied,
            // so 100 becomes 256 and 10000 becomes 8192, and the later Value assignment stays in
            // range.
            if (Globals.MyOptions.ImageSize < numMaxSize.Minimum)
                Globals.MyOptions.ImageSize = Convert.ToInt32(numMaxSize.Minimum);

            if (Globals.MyOptions.ImageSize > numMaxSize.Maximum)
                Globals.MyOptions.ImageSize = Convert.ToInt32(numMaxSize.Maximum);

            tempOptions.AddRegularPrefix = Globals.MyOptions.AddRegularPrefix;
            tempOptions.ImageGrab = Globals.MyOptions.ImageGrab;
            tempOptions.SaveOption = Globals.MyOptions.SaveOption;
            tempOptions.DefaultInterval = Globals.MyOptions.DefaultInterval;
            tempOptions.Debugging = Globals.MyOptions.Debugging;
            tempOptions.ImageSize = Globals.MyOptions.ImageSize;
            tempOptions.CheckForUpdates = Globals.MyOptions.CheckForUpdates;
            tempOptions.PadColor = Globals.MyOptions.PadColor;

            // Setting Checked raises the radio handlers, which write the same value back into
            // tempOptions. If SaveOption matches neither, both stay unchecked and tempOptions
            // keeps its copied value.
            radOverwrite.Checked = (tempOptions.SaveOption == Options.SaveOptions.RenameOriginal);
            radPrompt.Checked = (tempOptions.SaveOption == Options.SaveOptions.PromptForNew);

            // Raises nudInterval_ValueChanged, which stores the value back into tempOptions.
            nudInterval.Value = tempOptions.DefaultInterval;

            txtPrefix.Text = tempOptions.AddRegularPrefix;

            chkDebugging.Checked = tempOptions.Debugging;

            try
            {
                numMaxSize.Value = Convert.ToDecimal(Globals.MyOptions.ImageSize);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void ShowSample()
        {
            try
            {
                // The first image of imageList1 is the sample; the result is only for display and
                // is never saved.
                var sampleImage = imageList1.Images[0];

                // Pre-crop or pad image
                
                System.Drawing.Image tempImage = null;
                Image sampleBitmap = sampleImage;

                // Each case turns the sample into an ImageSize result, then the code below shrinks
                // that to the preview box.
                switch (tempOptions.ImageGrab)
                {
                    case Options.ImageGrabOptions.NoCropping:
                        // Landscape or square images pass Height to ConstrainProportions and
                        // portrait images pass Width; for example a 300x200 sample takes the
                        // Height branch.
                        if (sampleImage.Width >= sampleImage.Height) // landscape or square
                            tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Height);
                        else // portrait
                            tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Width);

                        sampleBitmap = tempImage;

                        break;
                    case Options.ImageGrabOptions.CropFromTop:
                        // Top, bottom and centre crops constrain by Width, while left and right
                        // crops constrain by Height. Each crop asks for an ImageSize by ImageSize
                        // square, for example 2048x2048 at the default size.
                        tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Width);
                        sampleBitmap = ImageTools.Crop(tempImage, tempOptions.ImageSize, tempOptions.ImageSize, ImageTools.AnchorPosition.Top); 
                        break;
                    case Options.ImageGrabOptions.CropFromLeft:
                        tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Height);
                        sampleBitmap = ImageTools.Crop(tempImage, tempOptions.ImageSize, tempOptions.ImageSize, ImageTools.AnchorPosition.Left);
                        break;
                    case Options.ImageGrabOptions.CropFromRight:
                        tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Height);
                        sampleBitmap = ImageTools.Crop(tempImage, tempOptions.ImageSize, tempOptions.ImageSize, ImageTools.AnchorPosition.Right);
                        break;
                    case Options.ImageGrabOptions.CropFromBottom:
                        tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Width);
                        sampleBitmap = ImageTools.Crop(tempImage, tempOptions.ImageSize, tempOptions.ImageSize, ImageTools.AnchorPosition.Bottom);
                        break;
                    case Options.ImageGrabOptions.CropFromCentre:
                        tempImage = ImageTools.ConstrainProportions(sampleImage, tempOptions.ImageSize, ImageTools.Dimensions.Width);
                        sampleBitmap = ImageTools.Crop(tempImage, tempOptions.ImageSize, tempOptions.ImageSize, ImageTools.AnchorPosition.Centre);
                        break;
                    case Options.ImageGrabOptions.Pad:
                        // Pad skips the resize step and passes the chosen pad color to FixedSize.
                        sampleBitmap = ImageTools.FixedSize(sampleImage, tempOptions.ImageSize, tempOptions.ImageSize, tempOptions.PadColor);
                        break;
                }

                // Now shrink image for sample display
                picExample.Image = ImageTools.FixedSize(sampleBitmap, picExample.Width, picExample.Height, 
                    System.Drawing.Color.Black);

                // Lets pending window messages, such as the repaint of the new preview, run before
                // the handler returns.
                Application.DoEvents();
            }
            catch 
            {
                // irrelevant
            }
        }

        /// <summary>
        /// Each crop handler acts only when its button becomes checked. The button being unchecked
        /// raises the same event, and ignoring it stops the old choice being written back.
        /// </summary>
        private void radNoCrop_CheckedChanged(object sender, EventArgs e)
        {
            if (radNoCrop.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.NoCropping;
                ShowSample();
            }
        }

        /// <summary>
        /// Wired to radCropFromTop only.
        /// </summary>
        private void radCrop_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromTop.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.CropFromTop;
                ShowSample();
            }
        }

        private void radPad_CheckedChanged(object sender, EventArgs e)
        {
            if (radPad.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.Pad;
                ShowSample();
            }
        }

        private void radCropFromLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromLeft.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.CropFromLeft;
                ShowSample();
            }
        }

        private void radCropFromRight_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromRight.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.CropFromRight;
                ShowSample();
            }
        }

        private void radCropFromBottom_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromBottom.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.CropFromBottom;
                ShowSample();
            }
        }

        private void radCropFromCentre_CheckedChanged(object sender, EventArgs e)
        {
            if (radCropFromCentre.Checked)
            {
                tempOptions.ImageGrab = Options.ImageGrabOptions.CropFromCentre;
                ShowSample();
            }
        }

        private void radOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            if (radOverwrite.Checked) tempOptions.SaveOption = Options.SaveOptions.RenameOriginal;
        }

        private void radPrompt_CheckedChanged(object sender, EventArgs e)
        {
            if (radPrompt.Checked) tempOptions.SaveOption = Options.SaveOptions.PromptForNew;
        }

        /// <summary>
        /// PadColor is not copied here because labPadColor_Click has already written it to the
        /// global options.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            Globals.MyOptions.AddRegularPrefix = tempOptions.AddRegularPrefix;
            Globals.MyOptions.ImageGrab = tempOptions.ImageGrab;
            Globals.MyOptions.SaveOption = tempOptions.SaveOption;
            Globals.MyOptions.DefaultInterval = tempOptions.DefaultInterval;
            Globals.MyOptions.Debugging = tempOptions.Debugging;
            Globals.MyOptions.ImageSize = tempOptions.ImageSize;
            Globals.MyOptions.CheckForUpdates = tempOptions.CheckForUpdates;
            // Options.xml is written in the application's startup folder.
            Globals.MyOptions.Save(System.IO.Path.Combine(Application.StartupPath, "Options.xml"));

            // Assigning DialogResult closes the dialog when it is shown modally and reports OK to
            // the caller.
            DialogResult = DialogResult.OK;
        }

        private void butOK_MouseEnter(object sender, EventArgs e)
        {
            // Image index 1 is the highlighted OK image and index 0 is the normal one.
            butOK.Image = imgsDialog.Images[1];
        }

        private void butOK_MouseLeave(object sender, EventArgs e)
        {
            butOK.Image = imgsDialog.Images[0];
        }

        /// <summary>
        /// Makes the borderless form draggable. A mouse point over the form's own client area is
        /// reported to Windows as title bar, so a drag there moves the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            //see if we're being passed an NCHITTEST message   
            if (m.Msg == WM_NCHITTEST)
            {
                //see if the mouse is within the form's client rectangle.   
                Point clientLocation = this.PointToClient(new Point((int)m.LParam.ToInt64()));
                if (this.ClientRectangle.Contains(clientLocation))
                {
                    //return HTCAPTION to the OS, which will allow 
                    //the form to be dragged.   
                    m.Result = new IntPtr(HTCAPTION);
                    return;
                }
            }
            // Points outside the client area, and all other messages, get the default handling.
            base.WndProc(ref m);
        }

        private void Button_MouseEnter(object sender, EventArgs e)
        {
            // The shared hover handlers ignore senders that are not buttons, so the cast below
            // cannot fail.
            if (!(sender is Button)) return;

            Globals.HighlightButton((Button)sender);
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            if (!(sender is Button)) return;

            Globals.UnHighlightButton((Button)sender);
        }

        private void nudInterval_ValueChanged(object sender, EventArgs e)
        {
            // The cast keeps the whole number; the spinner's range is 0 to 60.
            tempOptions.DefaultInterval = (int) nudInterval.Value;
        }

        private void txtPrefix_TextChanged(object sender, EventArgs e)
        {
            // Leading and trailing spaces are dropped, so " Ch " is stored as "Ch".
            tempOptions.AddRegularPrefix = txtPrefix.Text.Trim();
        }

        private void frmOptions_Activated(object sender, EventArgs e)
        {
            if (!DoneIt)
            {
                DoneIt = true;
                // The swatch shows the saved pad color, since the designer default is white.
                labPadColor.BackColor = Globals.MyOptions.PadColor;

                // This only seems to work when the form has been fully activated, hence in the Activate event
                switch (Globals.MyOptions.ImageGrab)
                {
                    case Options.ImageGrabOptions.NoCropping:
                        // Checking a radio button raises its handler, which sets
                        // tempOptions.ImageGrab and redraws the preview. NoCropping is already
                        // checked by default, so setting it again raises no event.
                        radNoCrop.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromTop:
                        radCropFromTop.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromLeft:
                        radCropFromLeft.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromRight:
                        radCropFromRight.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromBottom:
                        radCropFromBottom.Checked = true;
                        break;
                    case Options.ImageGrabOptions.CropFromCentre:
                        radCropFromCentre.Checked = true;
                        break;
                    case Options.ImageGrabOptions.Pad:
                        radPad.Checked = true;
                        break;
                    default:
                        break;
                }

                // Draws the preview in any case, covering the NoCropping case where no handler
                // ran.
                ShowSample();

                chkDebugging.Checked = Globals.MyOptions.Debugging;
            }
        }

        private void chkDebugging_CheckedChanged(object sender, EventArgs e)
        {
            tempOptions.Debugging = chkDebugging.Checked;
        }

        private void numMaxSize_ValueChanged(object sender, EventArgs e)
        {
            // Convert.ToInt32 rounds the decimal; values stay between 256 and 8192, in steps of
            // 256 when the arrows are used.
            tempOptions.ImageSize = Convert.ToInt32(numMaxSize.Value);
        }
    }
}
