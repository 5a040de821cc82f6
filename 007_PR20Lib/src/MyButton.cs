using System;
using System.Drawing;

namespace PR20_Lib
{
    /// <summary>
    /// The recorder's soft key: a ControlsLib.Button (ButtonClicked, Timing.AutoRepeat) that shows
    /// either a picture or a text, which the pages swap as the keys change meaning.
    /// </summary>
    public class MyButton : ControlsLib.Button
    {
        public MyButton()
        {
            IsAlpha = false;
        }

        /// <summary>
        /// Shows the picture alone; the text is cleared.
        /// </summary>
        public void SetBmp(Bitmap bmp)
        {
            MyBitmap = bmp;
            Text = "";
            Invalidate();
        }

        /// <summary>
        /// Shows the text alone; the picture is dropped.
        /// </summary>
        public void SetText(string str)
        {
            MyBitmap = null;
            Text = str;
            Invalidate();
        }

        public Bitmap Bmp
        {
            set { SetBmp(value); }
        }

        public bool Enable
        {
            get { return Enabled; }
            set { Enabled = value; }
        }
    }
}
