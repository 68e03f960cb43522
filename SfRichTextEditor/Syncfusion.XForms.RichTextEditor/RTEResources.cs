/*
 * Supplies localized labels for the editor's toolbar buttons. InitializeResource copies the shared
 * manager from RTEResourceManager, the culture comes from a platform IResource service on each
 * access, and GetString looks a key up in that culture. Every label property falls back to
 * built-in English text whenever the lookup yields null or an empty string, so labels stay
 * readable even when no resources are loaded.
 */
using System.Globalization;
using System.Resources;

namespace Syncfusion.XForms.RichTextEditor
{
    internal static class RTEResources
    {
        internal static ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Must run before lookups can return localized text; if there is no current Application
        /// the manager is left unchanged, which at start means null, so every label uses its
        /// fallback.
        /// </summary>
        internal static void InitializeResource()
        {
            if (Xamarin.Forms.Application.Current != null)
            {
                ResourceManager = RTEResourceManager.Manager;
            }
        }

        /// <summary>
        /// Resolved through DependencyService every time a label is read, so the platform must
        /// register an IResource implementation.
        /// </summary>
        internal static CultureInfo Culture => Xamarin.Forms.DependencyService.Get<IResource>().GetCulture();

        /// <summary>
        /// Returns null when no manager is set or the key is absent, and an empty string when the
        /// resource file cannot be found, because that exception is caught and the initial value is
        /// kept.
        /// </summary>
        internal static string GetString(CultureInfo culture, string text)
        {
            string value = string.Empty;
            try
            {
                value = ResourceManager?.GetString(text, culture);

            }
            catch (MissingManifestResourceException)
            {
            }
            return value;
        }

        /// <summary>
        /// Each label tests the lookup result; for example, if sfrte_boldbutton is missing the
        /// lookup gives null, the pattern match fails and the label reads Bold. Keys must match
        /// resource names exactly as written here.
        /// </summary>
        internal static string Sfrte_boldbutton => GetString(Culture, "sfrte_boldbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Bold";
        internal static string Sfrte_italicbutton => GetString(Culture, "sfrte_italicbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Italic";
        internal static string Sfrte_underlinebutton => GetString(Culture, "sfrte_underlinebutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "UnderLine";
        internal static string Sfrte_fontcolorbutton => GetString(Culture, "sfrte_fontcolorbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FontColor";
        internal static string Sfrte_backcolorbutton => GetString(Culture, "sfrte_backcolorbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "BackgroundColor";
        internal static string Sfrte_fontsizebutton => GetString(Culture, "sfrte_fontsizebutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FontSize";
        internal static string Sfrte_fontstylebutton => GetString(Culture, "sfrte_fontstylebutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "FontStyle";
        internal static string Sfrte_bulletlistbutton => GetString(Culture, "sfrte_bulletlistbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "BulletList";
        internal static string Sfrte_numberlistbutton => GetString(Culture, "sfrte_numberlistbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "NumberList";
        internal static string Sfrte_alignmentbutton => GetString(Culture, "sfrte_alignmentbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Alignment";
        internal static string Sfrte_increaseindentbutton => GetString(Culture, "sfrte_increaseindenttbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "IncreaseIndent";
        internal static string Sfrte_decreaseindentbutton => GetString(Culture, "sfrte_decreaseindenttbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "DecreaseIndent";
        internal static string Sfrte_clearformattbutton => GetString(Culture, "sfrte_clearformattbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "ClearFormat";
        internal static string Sfrte_hyperlinkbutton => GetString(Culture, "sfrte_hyperlinkbutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "Hyperlink";
        internal static string Sfrte_insertimagebutton => GetString(Culture, "sfrte_insertimagebutton") is string TextValue && !string.IsNullOrEmpty(TextValue) ? TextValue : "InsertImage";
    }
}
