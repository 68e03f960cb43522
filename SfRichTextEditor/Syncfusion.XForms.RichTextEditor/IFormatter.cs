namespace Syncfusion.XForms.RichTextEditor
{
    using System.Collections.Generic;
    using Xamarin.Forms;

    /// <summary>
    /// Represents the IFormatter interface.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal interface IFormatter
    {
        /// <summary>
        /// Load the text to editor.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="data">Text for the editor.</param>
        [System.Security.SecuritySafeCritical]
        void LoadData(object nativeObject, string data);

        /// <summary>
        /// Toggles the Bold.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ToggleBold(object nativeObject);

        /// <summary>
        /// Toggles the Italic.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ToggleItalic(object nativeObject);

        /// <summary>
        /// Toggles the Underline.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ToggleUnderline(object nativeObject);

        /// <summary>
        /// Toggles the numbered List.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ToggleNumberedList(object nativeObject);

        /// <summary>
        /// Toggles the bullet List.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ToggleBulletList(object nativeObject);

        /// <summary>
        /// Toggles the paragraph format.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="heading">The heading.</param>
        [System.Security.SecuritySafeCritical]
        void SetParagraphFormat(object nativeObject, string heading);

        /// <summary>
        /// Clears the format.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ClearFormat(object nativeObject);

        /// <summary>
        /// Sets the size of the font.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="fontSize">Font size for the current selection.</param>
        [System.Security.SecuritySafeCritical]
        void SetFontSize(object nativeObject, string fontSize);

        /// <summary>
        /// Sets the color of the font.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="color">The color for the current selection.</param>
        [System.Security.SecuritySafeCritical]
        void SetFontColor(object nativeObject, string color);

        /// <summary>
        /// Inserts the source of the image.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="base64String">The base64 string.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <param name="isBase64">if set to <c>true</c> [is base64].</param>
        [System.Security.SecuritySafeCritical]
        void InsertImageSource(object nativeObject, string base64String, string height, string width, bool isBase64);

        /// <summary>
        /// Sets the color of the highlight.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="color">The color.</param>
        [System.Security.SecuritySafeCritical]
        void HighlightColor(object nativeObject, string color);

        /// <summary>
        /// Aligns the left.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void AlignLeft(object nativeObject);

        /// <summary>
        /// Aligns the center.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void AlignCenter(object nativeObject);

        /// <summary>
        /// Aligns the right.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void AlignRight(object nativeObject);

        /// <summary>
        /// Aligns the full.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void AlignFull(object nativeObject);

        /// <summary>
        /// Increases the indent.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void IncreaseIndent(object nativeObject);

        /// <summary>
        /// Decreases the indent.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void DecreaseIndent(object nativeObject);

        /// <summary>
        /// Focus the Editor.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void Focus(object nativeObject);

        /// <summary>
        /// Unfocus the Editor.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void Unfocus(object nativeObject);

        /// <summary>
        /// Sets the PlaceHolder to editor.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="data">The data.</param>
        void PlaceHolder(object nativeObject, string data);

        /// <summary>
        /// Undoes this instance.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void Undo(object nativeObject);

        /// <summary>
        /// Redoes this instance.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void Redo(object nativeObject);

        /// <summary>
        /// Enables the Right to Left direction in Editor.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="data">if set to <c>true</c> right to left direction is set To Editor.</param>
        void EnableRTL(object nativeObject, bool data);

        /// <summary>
        /// Inserts the Hyperlink.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="url">The URL.</param>
        /// <param name="text">The text.</param>
        void InsertHyperlink(object nativeObject, string url, string text);

        /// <summary>
        /// Edits the Hyperlink.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="url">The URL.</param>
        /// <param name="text">The text.</param>
        void EditHyperlink(object nativeObject, string url, string text);

        /// <summary>
        /// Indicates a editor is readonly or not.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="data">if set to <c>true</c> Sets the editor to Readonly.</param>
        void ReadOnly(object nativeObject, bool data);

        /// <summary>
        /// Backgrounds the color.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        /// <param name="color">The color.</param>
        void BackgroundColor(object nativeObject, string color);

        /// <summary>
        /// Preserves the current selection range.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void PreserveRange(object nativeObject);

        /// <summary>
        /// Removes the Hyperlink.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        void RemoveHyperlink(object nativeObject);

        /// <summary>
        /// Gets the scroll height.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void GetScrollHeight(object nativeObject);

        /// <summary>
        /// Shows the toolbar.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void ShowToolbar(object nativeObject);

        /// <summary>
        /// Hides the toolbar.
        /// </summary>
        /// <param name="nativeObject">The native object.</param>
        [System.Security.SecuritySafeCritical]
        void HideToolbar(object nativeObject);
         
        /// <summary>
        /// Set the Minimum Height of the WebView
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="WebViewHeight"></param>
        [System.Security.SecuritySafeCritical]
        void SetMinimumHeight(object nativeObject, double WebViewHeight);
         
        /// <summary>
        /// Sets the default font of editor.        
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontName"></param>
        /// <param name="fontStream"></param>
        void SetFont(object nativeObject,string fontName, string fontStream);
        
        /// <summary>
        /// ApplyFont.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontName"></param>
        void ApplyFont(object nativeObject, string fontName);

        /// <summary>
        /// Sets the custom content font of editor.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontName"></param>
        /// <param name="fontStream"></param>
        void SetDefaultFont(object nativeObject, string fontName, string fontStream);

        /// <summary>
        /// Update Content Padding .
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="thickness"></param>
        void SetContentPadding(object nativeObject, Thickness thickness);

        /// <summary>
        /// Sets the content font color.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontColor"></param>
        void SetDefaultFontColor(object nativeObject, string fontColor);

        /// <summary>
        /// Sets the content font size.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontSize"></param>
        void SetDefaultFontSize(object nativeObject, double fontSize);

        /// <summary>
        /// Sets the Placeholder  font color.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="color"></param>
        void SetPlaceHolderFontColor(object nativeObject, string color);

        /// <summary>
        /// Updates the Placeholder  font style.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontfamily"></param>
        /// <param name="fontStream"></param>
        void SetPlaceHolderFontFamily(object nativeObject,string fontfamily, string fontStream);

        /// <summary>
        /// Sets the PlaceHolder Text Font Size.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontsize"></param>
        void SetPlaceHolderFontSize(object nativeObject, double fontsize);

        /// <summary>
        /// Sets The toolbar Color.
        /// </summary>
        /// <param name="nativeObject"></param>
        void SetToolbarSettings(object nativeObject);

        /// <summary>
        /// Select rich text editor control entire content.
        /// </summary>
        /// <param name="nativeObject"></param>
        void SelectRange(object nativeObject);
    }
}
