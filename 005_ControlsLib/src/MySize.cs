namespace ControlsLib
{
	/// <summary>
	/// Summary description for MySize.
	/// </summary>
	public class MySize
	{
        /// <summary>
        /// A reference type, unlike System.Drawing.Size, so copies share width and height. Both
        /// start at 0.
        /// </summary>
        private int width = 0;
        private int height = 0;
        
        public MySize()
		{            
		}

        public MySize(int w, int h)
		{
            width = w;
            height = h;
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }
	}
}
