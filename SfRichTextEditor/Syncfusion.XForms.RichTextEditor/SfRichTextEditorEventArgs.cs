using Syncfusion.SfRichTextEditor.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// Provides data for the text changed event.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the changed text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextChangedEventArgs"/> class.
        /// </summary>
        /// <param name="text">The changed text.</param>
        public TextChangedEventArgs(string text)
        {
            // Stored as given; null or empty text is accepted.
            Text = text;
        }
    }

    /// <summary>
    /// Provides data for the format changed event.
    /// </summary>
    public class FormatChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the available format.
        /// </summary>
        public SfToolbarStatus Formats { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormatChangedEventArgs"/> class.
        /// </summary>
        /// <param name="formats">formats</param>
        public FormatChangedEventArgs(SfToolbarStatus formats)
        {
            // Stored as given, with no check for null.
            Formats = formats;
        }
    }

    /// <summary>
    /// Provides info about hyperlink selected event arguments.
    /// </summary>
    public class HyperlinkSelectedEventArgs : EventArgs
    {
        /// <summary>
		/// Gets the url.
		/// </summary>
		public string URL { get; set; }

        /// <summary>
		/// Gets the display text.
		/// </summary>
		public string DisplayText { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperlinkSelectedEventArgs"/> class.
        /// </summary>
        public HyperlinkSelectedEventArgs(string link, string titletext)
        {
            // Both values are stored unchecked, so either may be null or empty.
            URL = link;
            DisplayText = titletext;
        }
    }

    /// <summary>
    /// Provides info about image selected event arguments.
    /// </summary>
    public class ImageInsertedEventArgs
    {
        /// <summary>
        /// Gets the image source.
        /// </summary>
        public ObservableCollection<ImageSource> ImageSourceCollection { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageInsertedEventArgs"/> class.
        /// </summary>
        public ImageInsertedEventArgs(ObservableCollection<ImageSource> imageSourceCollection)
        {
            // Keeps the caller's collection itself rather than a copy, so the raiser and handlers
            // share one instance and see each other's changes.
            ImageSourceCollection = imageSourceCollection;
        }
    }

    /// <summary>
    /// Provides info about font button clicked event arguments.
    /// </summary>
    public class FontButtonClickedEventArgs
    {
        /// <summary>
        /// Keys use the default string comparer, so font name lookups are case-sensitive and a
        /// duplicate key cannot be added.
        /// </summary>
        Dictionary<string, Stream> fontStreamCollection;
        /// <summary>
        /// Gets the font stream collection.
        /// </summary>
        public Dictionary<string, Stream> FontStreamCollection
        {
            // Never returns null. A null field, including one set from a null constructor
            // argument, is replaced by a new empty dictionary on the first read.
            get { if (fontStreamCollection == null) { fontStreamCollection = new Dictionary<string, Stream>(); } return fontStreamCollection; }
            internal set { fontStreamCollection = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FontButtonClickedEventArgs"/> class.
        /// </summary>
        public FontButtonClickedEventArgs(Dictionary<string, Stream> fontStreamCollection)
        {
            FontStreamCollection = fontStreamCollection;
        }
    }
}
