using System.Globalization;
using System.Resources;
using System.Text;
using Xamarin.Forms;
using System.Threading;
namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// This class holds all UI related strings used in the RTE project
    /// </summary>
    public class RichTextEditorResourceManager
    {
        /// <summary>
        /// Gets or sets a value which manages the RTE resource
        /// </summary>
        public static System.Resources.ResourceManager Manager { get; set; }

        /// <summary>
        /// Read on every access. Each string property below looks up its key on every read, so a
        /// change of the thread's UI culture applies to the next lookup. When the lookup gives null
        /// or an empty string, the property falls back to its English literal, so an unset Manager,
        /// a missing key or a missing resource set still yields text.
        /// </summary>
        static CultureInfo Culture => Thread.CurrentThread.CurrentUICulture;
        

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/> font size dialog select button name.
        /// </summary>
        internal static string Select => GetString(Culture, "Select") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "SELECT";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/> font size dialog cancel button name.
        /// </summary>
        internal static string Cancel => GetString(Culture, "Cancel") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "CANCEL";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/> font size name property .
        /// </summary>
        internal static string FontSizeTitle => GetString(Culture, "FontSizeTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FONT SIZE";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/> style 
        /// </summary>
        internal static string FontFormatTitle => GetString(Culture, "FontFormatTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FONT FORMAT";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string EditInsertLinkTitle => GetString(Culture, "EditInsertLinkTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Edit Link";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string Update => GetString(Culture, "Update") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "UPDATE";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string InsertLinkTitle => GetString(Culture, "InsertLinkTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Insert Link";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string Insert => GetString(Culture, "Insert") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "INSERT";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string URLTitle => GetString(Culture, "URLTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "URL";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string DisplayTextTitle => GetString(Culture, "DisplayTextTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Display Text";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string URLPlaceHolder => GetString(Culture, "URLPlaceHolder") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "http://www.example.com";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string DisplayTextPlaceHolder => GetString(Culture, "DisplayTextPlaceHolder") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Enter the text to display";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string FontFamilyTitle => GetString(Culture, "FontFamilyTitle") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FONT";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string RobotoFont => GetString(Culture, "RobotoFont") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Roboto";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor"/>
        /// </summary>
        internal static string TimesNewRomanFont => GetString(Culture, "TimesNewRomanFont") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Times New Roman";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.HEADING1"/>.
        /// </summary>
        internal static string Heading1 => GetString(Culture, "Heading1") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Heading 1";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.HEADING2"/>
        /// </summary>
        internal static string Heading2 => GetString(Culture, "Heading2") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Heading 2";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.HEADING3"/>
        /// </summary>
        internal static string Heading3 => GetString(Culture, "Heading3") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Heading 3";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.HEADING4"/>
        /// </summary>
        internal static string Heading4 => GetString(Culture, "Heading4") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Heading 4";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.CODE"/>
        /// </summary>
        internal static string Code => GetString(Culture, "Code") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Code";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.QUOTATION"/>
        /// </summary>
        internal static string Quotation => GetString(Culture, "Quotation") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Quotation";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.PARAGRAPH"/>
        /// </summary>
        internal static string Paragraph => GetString(Culture, "Paragraph") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Paragraph";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.URLTEXTENTRY"/>
        /// </summary>
        internal static string URLTextEntry => GetString(Culture, "URLTextEntry") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "URLTextEntry";

        /// <summary>
        /// Represent <see cref="SfRichTextEditor.DISPLAYTEXTENTRY"/>
        /// </summary>
        internal static string DisplayTextEntry => GetString(Culture, "DisplayTextEntry") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "DisplayTextEntry";

        /// <summary>
        /// Returns null when Manager is unset or the key is absent. Returns string.Empty when no
        /// resource set for the culture can be found. Callers treat both as missing.
        /// </summary>
        internal static string GetString(CultureInfo culture, string text)
		{
            // Stays empty only when GetString throws; otherwise the assignment below replaces it,
            // with null if Manager is null.
            string value = string.Empty;
            try
            {
                value = Manager?.GetString(text, culture);

            }
            catch (MissingManifestResourceException)
            {
            }

            return value;
		}

    }

    /// <summary>
    /// Holds the manager that RTEResources.InitializeResource copies. It is separate from
    /// RichTextEditorResourceManager.Manager, so setting one does not change lookups through the
    /// other.
    /// </summary>
    internal class RTEResourceManager
    {
        public static System.Resources.ResourceManager Manager { get; set; }
    }
}
