namespace Syncfusion.XForms.RichTextEditor
{
    using Xamarin.Forms;

    /// <summary>
    /// Entry class used within the rich text editor.
    /// </summary>
    internal class CustomEntry : Entry
    {
        /// <summary>
        /// The parent editor is not passed in here; RichTextEditor stays null until assigned
        /// separately.
        /// </summary>
        internal CustomEntry()
            : base()
        {
            
        }

        /// <summary>
        /// Gets or sets the parent SfRichTextEditor used in entry class
        /// </summary>
        internal SfRichTextEditor RichTextEditor
        {
            get;
            set;
        }
    }
}
