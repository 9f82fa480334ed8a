/*
 * Represents one chapter as a thin coloured Label, 20 pixels high and StandardWidth wide, which
 * callers position and place on a form. Highlight swaps its background between two colours and
 * repaints at once. Marks sort by their chapter's start time, and a mark with no chapter counts as
 * zero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AAClib;

namespace ChapterMaster
{
    public class TimeMark : IComparable<TimeMark>
    {
        /// <summary>
        /// Static, and read only when a mark is built, so changing it affects only marks created
        /// afterwards.
        /// </summary>
        public static int StandardWidth = 2;
        private Label myMarkLabel = new Label();
        private ChapterInfo myChapter = null;
        private Color myHighlightColor = Color.White;
        private Color myStandardColor = Color.Black;

        public Label MarkLabel
        {
            get
            {
                return myMarkLabel;
            }
            set
            {
                myMarkLabel = value;
            }
        }

        public ChapterInfo Chapter
        {
            get
            {
                return myChapter;
            }
            set
            {
                myChapter = value;
            }
        }

        /// <summary>
        /// Uses the default colours, black with a white highlight, and leaves the label at its
        /// default position until SetPosition is called.
        /// </summary>
        public TimeMark()
        {
            myMarkLabel.Width = StandardWidth;
            myMarkLabel.Height = 20;
            myMarkLabel.Text = "";
            myMarkLabel.BackColor = myStandardColor;
            myMarkLabel.BorderStyle = BorderStyle.None;
            myMarkLabel.Visible = true;
        }

        public TimeMark(int x, int y, Color standardColor, Color highlightColor)
        {
            myMarkLabel.Width = StandardWidth;
            myMarkLabel.Height = 20;
            myMarkLabel.Text = "";
            myStandardColor = standardColor;
            myHighlightColor = highlightColor;
            myMarkLabel.BackColor = standardColor;
            myMarkLabel.BorderStyle = BorderStyle.None;
            myMarkLabel.Left = x;
            myMarkLabel.Top = y;
            myMarkLabel.Visible = true;
        }

        public void Highlight(bool doHighlight)
        {
            if (doHighlight)
            {
                myMarkLabel.BackColor = myHighlightColor;
            }
            else
            {
                myMarkLabel.BackColor = myStandardColor;
            }
            // Refresh repaints the label immediately instead of waiting for the next paint
            // message.
            myMarkLabel.Refresh();
        }

        public override string ToString()
        {
            if (myChapter != null)
            {
                return myChapter.ToString();
            }
            else
            {
                return "Empty";
            }
        }

        public TimeSpan StartTime()
        {
            if (myChapter != null)
            {
                return myChapter.StartTime;
            }
            return new TimeSpan(0);
        }

        public void SetPosition(int xpos, int ypos)
        {
            myMarkLabel.Left = xpos;
            myMarkLabel.Top = ypos;
        }

        /// <summary>
        /// Example: marks for chapters at 1:30 and 0:45 sort the 0:45 mark first, and a chapterless
        /// mark, counted as zero, sorts ahead of both.
        /// </summary>
        public int CompareTo(TimeMark other)
        {
            return StartTime().CompareTo(other.StartTime());
        }
    }
}
