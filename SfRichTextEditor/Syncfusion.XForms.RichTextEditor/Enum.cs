namespace Syncfusion.XForms.RichTextEditor
{
    using System;

    /// <summary>
    /// Options for defining the autosize with respect to the content
    /// </summary>
    public enum AutoSizeOption
    {
        /// <summary>
        /// AutoSize Disabled
        /// </summary>
        Disabled,

        /// <summary>
        /// AutoSize with respect to text changes
        /// </summary>
        TextChanges
    }
    
    /// <summary>
    /// Save options for an image to be saved as 
    /// </summary>
    public enum ImageSaveOption
    {

        /// <summary>
        /// Image is saved as Default path
        /// </summary>
        Default,

        /// <summary>
        /// Image is saved as Base64 string
        /// </summary>
        Base64
    }

    /// <summary>
    /// Enum for defining the ParagraphFormat type.
    /// </summary>
    internal enum ParagraphFormat
    {
        /// <summary>
        /// ParagraphFormat with Heading1 type.
        /// </summary>
        Heading1,

        /// <summary>
        /// ParagraphFormat with Heading2 type.
        /// </summary>
        Heading2,

        /// <summary>
        /// ParagraphFormat with Heading3 type.
        /// </summary>
        Heading3,

        /// <summary>
        /// ParagraphFormat with Heading4 type.
        /// </summary>
        Heading4,

        /// <summary>
        /// ParagraphFormat with Code type.
        /// </summary>
        Code,

        /// <summary>
        /// ParagraphFormat with Quotation type.
        /// </summary>
        Quotation,

        /// <summary>
        /// ParagraphFormat with Paragraph type.
        /// </summary>
        Paragraph,       
    }
      
    /// <summary>
    /// Enum with options for toolbar.
    /// </summary>
    [Flags]
    public enum ToolbarOptions
    {
        /// <summary>
        /// Enum with option to access all values in toolbar.
        /// </summary>
        All,

        /// <summary>
        /// Enum with option to access bold option.
        /// </summary>
        Bold = 1,

        /// <summary>
        /// Enum with option to access italic option.
        /// </summary>
        Italic = 2,

        /// <summary>
        /// Enum with option to access underline option.
        /// </summary>
        Underline = 4,

        /// <summary>
        /// Enum with option to access font color option.
        /// </summary>
        FontColor = 8,

        /// <summary>
        /// Enum with option to access background color option.
        /// </summary>
        HighlightColor = 16,

        /// <summary>
        /// Enum with option to access font size option.
        /// </summary>
        FontSize = 64,

        /// <summary>
        /// Enum with option to access alignment option.
        /// </summary>
        Alignment = 128,

        /// <summary>
        /// Enum with option to access paragraphformat option.
        /// </summary>
        ParagraphFormat = 256,

        /// <summary>
        /// Enum with option to access indent option.
        /// </summary>
        IncreaseIndent = 512,

        /// <summary>
        /// Enum with option to access outdent option.
        /// </summary>
        DecreaseIndent = 1024,

        /// <summary>
        /// Enum with option to access clear format option.
        /// </summary>
        ClearFormat = 2048,

        /// <summary>
        /// Enum with option to access bullet list option.
        /// </summary>
        BulletList = 4096,

        /// <summary>
        /// Enum with option to access numbered list option.
        /// </summary>
        NumberList = 8192,

        /// <summary>
        /// Enum with option to access Hyperlink option.
        /// </summary>
        Hyperlink = 16384,

        /// <summary>
        /// Enum with option to access Undo option.
        /// </summary>
        Undo = 32768,

        /// <summary>
        /// Enum with option to access Redo option.
        /// </summary>
        Redo = 65536,

        /// <summary>
        /// Enum with option to access Image Insert option.
        /// </summary>
        InsertImage = 131072,

        /// <summary>
        /// Enum with option to access Font option.
        /// </summary>
        Font = 262144
    }      
}
