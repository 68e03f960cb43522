namespace Syncfusion.XForms.RichTextEditor
{
    using System.IO;
    using Xamarin.Forms;
    
    /// <summary>
    /// To handle an image to be imported, as frame width and height and save option
    /// </summary>
    public class ImageSource
    {
         /// <summary>
         /// Sets or gets the save options of the image file.It will be defines as how the image has to be saved  by returning as a default url or a Base64 string.
         /// </summary>
         public ImageSaveOption SaveOption
        {
            get;
            set;
        }

        /// <summary>
        /// Gets Image frame width.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }

            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Gets Image frame height.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }

            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Stays null until the caller assigns a stream. This class never reads, closes or disposes
        /// it.
        /// </summary>
        public Stream ImageStream
        {
            get;set;
        }

        /// <summary>
        /// Both sizes read -1 until a value is set. The setters store any number, including zero or
        /// negatives, without checking.
        /// </summary>
        private int width = -1;
        private int height = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSource"/> class.
        /// </summary>
        public ImageSource()
        {
        }
    }
}
