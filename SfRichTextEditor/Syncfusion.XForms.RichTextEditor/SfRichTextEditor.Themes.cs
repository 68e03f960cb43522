using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Syncfusion.XForms.Themes;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    public partial class SfRichTextEditor : ContentView, IParentThemeElement
    {
        #region IThemeElement Implementation

        /// <summary>
        /// Builds a new styles dictionary on each call rather than reusing one.
        /// </summary>
        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            return new SfRichTextEditorStyles();
        }

        /// <summary>
        /// This method will be called when theme has been changed for controls.
        /// </summary>
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Called when the common theme has been changed.
        /// </summary>
        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
            // IsThemeApplied is set before the resources are bound.
            this.IsThemeApplied = true;
            // SetDynamicResource binds each property to a theme key instead of copying a value, so
            // the properties update whenever the theme dictionary changes. Every key must exist in
            // the merged theme resources for the binding to resolve.
            this.SetDynamicResource(BackgroundColorProperty, "SfRichTextEditorBackgroundColor");
            this.SetDynamicResource(DefaultFontColorProperty, "SfRichTextEditorFontColor");
            this.SetDynamicResource(ToolbarSettings.ToolbarBackgroundColorProperty, "SfRichTextEditorToolbarBackgroundColor");
            this.SetDynamicResource(ToolbarSettings.BackgroundColorProperty, "SfRichTextEditorToolbarButtonColor");
            this.SetDynamicResource(ToolbarSettings.TextColorProperty, "SfRichTextEditorToolbarTextColor");
            this.SetDynamicResource(ToolbarSettings.ButtonToggleColorProperty, "SfRichTextEditorToolbarPressedColor");
            // Some of these keys come from shared or other controls' theme entries rather than
            // SfRichTextEditor-specific ones.
            this.SetDynamicResource(ToolbarSettings.ColorButtonSelectionColorProperty, "SyncPrimaryLightColor");
            this.SetDynamicResource(ToolbarSettings.ToolbarBorderColorProperty, "SfImageEditorToolbarBorderColor");
            this.SetDynamicResource(ToolbarSettings.ToolbarLineSeparatorColorProperty, "SfImageEditorToolbarLineSeparatorColor");
            this.SetDynamicResource(ToolbarSettings.PopupBorderColorProperty, "SfPopupLayoutHeaderBackgroundColor");
        }
        #endregion

        #region public Methods

        /// <summary>
        /// For executing the command of setting the property in HTMl.
        /// </summary>
        internal void SetBackgroundColorForRTE(string color)
        {
            if (this.SFRTEView != null && this.SFRTEView.NativeObject != null)
            {
                // DependencyService.Get resolves the platform IFormatter on every call. Like the
                // other formatting calls, this does nothing until the native object exists.
                DependencyService.Get<IFormatter>().BackgroundColor(this.SFRTEView.NativeObject, color);
            }
        }

        /// <summary>
        /// For executing when placeholder value has been changed.
        /// </summary>
        internal void SetPlaceHolder(string data)
        {
            // Unlike SetBackgroundColorForRTE, this only checks NativeObject, so SFRTEView must
            // already be set.
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().PlaceHolder(this.SFRTEView.NativeObject, data);
            }
        }

        /// <summary>
        /// For executing when default font size value has been changed.
        /// </summary>
        internal void SetDefaultFontSize(double fontSize)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFontSize(this.SFRTEView.NativeObject, fontSize);
            }
        }

        /// <summary>
        /// For executing when default font color value has been changed.
        /// </summary>
        internal void SetDefaultFontColor(string fontColor)
        {
            // The hex value is stored without '#' and before the native check, so it is kept even
            // if the native object is missing. For example, "#FF0000" gives "FF0000". A null color
            // throws here.
            this.DefaultFontColorHexaValue = fontColor.Replace("#", "");
            if (this.SFRTEView != null && this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFontColor(this.SFRTEView.NativeObject, fontColor);
            }
        }

        /// <summary>
        /// For loading the value for the <see cref="SfRichTextEditor"/>.
        /// </summary>
        internal void LoadData(string data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The raw input goes through FormatInputValue before it reaches the native editor.
                DependencyService.Get<IFormatter>().LoadData(this.SFRTEView.NativeObject, this.FormatInputValue(data));
            }
        }

        /// <summary>
        /// To set the rightToLeft for <see cref="SfRichTextEditor"/>.
        /// </summary>
        internal void EnableRTL(bool data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().EnableRTL(this.SFRTEView.NativeObject, data);
            }
        }

        /// <summary>
        /// For setting the readonly property.
        /// </summary>
        internal void SetReadOnly(bool data)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ReadOnly(this.SFRTEView.NativeObject, data);
            }
        }

        /// <summary>
        /// Changes the font color for placeholder.
        /// </summary>
        internal void SetPlaceHolderFontColor(string color)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontColor(this.SFRTEView.NativeObject, color);
            }
        }

        /// <summary>
        /// Changes the font family for placeholder.
        /// </summary>
        internal void SetPlaceHolderFontFamily(string fontfamily, Stream fontStream)
        {
            // The font string is built before the native check so it can be kept in
            // PlaceHolderFontString when the native object does not exist yet.
            string fontString = this.ConvertStreamToString(fontStream, this.fontType);
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontFamily(this.SFRTEView.NativeObject, fontfamily, fontString);
            }
            else
            {
                this.PlaceHolderFontString = fontString;
            }
        }

        /// <summary>
        /// Changes the font size for placeholder.
        /// </summary>
        internal void SetPlaceHolderFontSize(double size)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontSize(this.SFRTEView.NativeObject, size);
            }
        }

        /// <summary>
        /// To execute method for toggle bold.
        /// </summary>
        public void ToggleBold()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleBold(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for  toggle underline.
        /// </summary>
        public void ToggleUnderline()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleUnderline(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for toggle italic.
        /// </summary>
        public void ToggleItalic()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleItalic(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for toggling the numbers list.
        /// </summary>
        public void ToggleNumberedList()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleNumberedList(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for toggle bullets list.
        /// </summary>
        public void ToggleBulletList()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ToggleBulletList(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for setting the paragraph format of the document.
        /// </summary>
        public void SetParagraphFormat(string heading)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetParagraphFormat(this.SFRTEView.NativeObject, heading);
            }
        }

        /// <summary>
        /// To execute method for remover formatting.
        /// </summary>
        public void ClearFormat()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ClearFormat(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for set the font size on the document.
        /// </summary>
        public void SetFontSize(string fontSize)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetFontSize(this.SFRTEView.NativeObject, fontSize);
            }
        }

        /// <summary>
        /// To execute method for set the font color on the document <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <param name="fontColor">Set font color.</param>
        public void SetFontColor(string fontColor)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetFontColor(this.SFRTEView.NativeObject, fontColor);
            }
        }

        /// <summary>
        /// To execute method for for insert the image to the document.
        /// </summary>
        public void InsertImage(ImageSource imageSource)
        {
            // Height, width and the save flag are read before the native check, so a null
            // imageSource throws even when nothing would be inserted.
            var height = this.ReturnSizeValue(imageSource.Height);
            var width = this.ReturnSizeValue(imageSource.Width);
            // Only ImageSaveOption.Base64 gives true. Every other option is passed on as false.
            var saveOption = Equals(ImageSaveOption.Base64, imageSource.SaveOption);
            if (this.SFRTEView.NativeObject != null)
            {
                // The image stream is read to its end by this conversion, so the same stream
                // cannot be reused without rewinding it.
                DependencyService.Get<IFormatter>().InsertImageSource(this.SFRTEView.NativeObject, this.ConvertStreamToString(imageSource.ImageStream, this.imageType), height, width, saveOption);
            }
        }

        /// <summary>
        /// -1 means no size was given and becomes an empty string. Any other value is formatted
        /// with the invariant culture so digits are never localized, e.g. 250 gives "250".
        /// </summary>
        private string ReturnSizeValue(int size)
        {
            return size != -1 ? size.ToString(CultureInfo.InvariantCulture) : "";
        }

        /// <summary>
        /// Wraps the stream's bytes in a data URI so the native editor can use them inline. A type
        /// equal to fontType gets a "data:font/" prefix and any other value gets "data:image/". For
        /// example, a type of "png" with bytes 01 02 03 gives "data:image/png;base64,AQID".
        /// </summary>
        private string ConvertStreamToString(Stream stream, string type)
        {
            var image = this.GetImageStreamAsBytes(stream);
            string base64string = Convert.ToBase64String(image, 0, image.Length);

            // This is plain string equality, so any caller passing the same string as fontType
            // gets the font prefix, whatever the stream holds.
            if (type == this.fontType)
            {
                base64string = "data:font/" + type + ";base64," + base64string;
            }
            else
            {
                base64string = "data:image/" + type + ";base64," + base64string;
            }

            return base64string;
        }

        /// <summary>
        /// Reads from the stream's current position to its end in 16 KB chunks and returns all the
        /// bytes. The input stream is not disposed or rewound here, so the caller owns it. A null
        /// stream throws.
        /// </summary>
        private byte[] GetImageStreamAsBytes(Stream input)
        {
            // The 16 KB buffer only sets the chunk size. The resulting array is as long as the
            // remaining stream.
            var buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;

                // Read returning 0 marks the end of the stream. A partial read only copies the
                // count actually read.
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        /// <summary>
        /// To execute method for set the highlight color on text of document.
        /// </summary>
        public void SetHighlightColor(string color)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().HighlightColor(this.SFRTEView.NativeObject, color);
            }
        }

        /// <summary>
        /// To execute method for align  left.
        /// </summary>
        public void AlignLeft()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignLeft(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for align center.
        /// </summary>
        public void AlignCenter()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignCenter(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for align  right.
        /// </summary>
        public void AlignRight()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignRight(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for align full.
        /// </summary>
        public void AlignFull()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().AlignFull(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute method for indent increase.
        /// </summary>
        public void IncreaseIndent()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().IncreaseIndent(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute the method for indent decrease.
        /// </summary>
        public void DecreaseIndent()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().DecreaseIndent(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute the method for for focus the <see cref="SfRichTextEditor"/>.
        /// </summary>
        public void Focus()
        {
            // Focus is ignored while ReadOnly is true. The Forms view is focused before the native
            // object.
            if (!this.ReadOnly)
            {
                this.SFRTEView.Focus();
                if (this.SFRTEView.NativeObject != null)
                {
                   DependencyService.Get<IFormatter>().Focus(this.SFRTEView.NativeObject);
                }
               
            }
        }

        /// <summary>
        /// To execute the method for for unfocus the <see cref="SfRichTextEditor"/>.
        /// </summary>
        public void Unfocus()
        {
            // Unfocus only acts when the editor reports focus. The Forms view is unfocused before
            // the native object.
            if (this.IsFocused)
            {
                this.SFRTEView.Unfocus();
                if (this.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().Unfocus(this.SFRTEView.NativeObject);
                }
            }
        }

        /// <summary>
        /// To execute the method for Undo.
        /// </summary>
        public void Undo()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().Undo(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute the method for redo.
        /// </summary>
        public void Redo()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().Redo(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute the method for insert hyperlink url.
        /// </summary>
        /// <param name="url">Give the link value</param>
        /// <param name="displayText">Give the displaytexct for the link.</param>
        public void InsertHyperlink(string url, string displayText)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().InsertHyperlink(this.SFRTEView.NativeObject, url, displayText);
            }
        }

        public void EditHyperlink(string url, string text)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().EditHyperlink(this.SFRTEView.NativeObject, url, text);
            }
        }

        /// <summary>
        /// Forwards PreserveRange to the platform formatter. This does nothing before the native
        /// object exists.
        /// </summary>
        internal void PreserveRange()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().PreserveRange(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// Forwards SelectRange to the platform formatter. This does nothing before the native
        /// object exists.
        /// </summary>
        internal void SelectRange()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SelectRange(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To remove hyperlink.
        /// </summary>
        public void RemoveHyperlink()
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().RemoveHyperlink(this.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// To execute the method for setting font while fontfamily using in css.
        /// </summary>
        /// <param name="fontName">Give the name of the fontname that used in fontfammily in css.</param>
        public void ApplyFont(string fontName)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().ApplyFont(this.SFRTEView.NativeObject, fontName);
            }
        }

        /// <summary>
        /// To execute the method for setting font that is not in css, we must give name of stream in file explorer.
        /// </summary>
        /// <param name="fontName">Give your own fontname for that fontfamily.</param>
        /// <param name="fontStream">Give stream of that font.</param>
        public void SetFont(string fontName, Stream fontStream)
        {
            if (this.SFRTEView.NativeObject != null)
            {
                // The font stream is only read when the native object exists. Otherwise the font
                // is neither applied nor stored.
                DependencyService.Get<IFormatter>().SetFont(this.SFRTEView.NativeObject, fontName, this.ConvertStreamToString(fontStream, this.fontType));
            }
        }

        /// <summary>
        /// To execute the method for setting font if you set to the <see cref="DefaultFont"/> is other than in css.
        /// </summary>
        /// <param name="fontName">Give your own fontname for that fontfamily.</param>
        /// <param name="fontStream">Give stream of that font.</param>
        public void SetDefaultFont(string fontName, Stream fontStream)
        {
            // The conversion runs before the native check so the result can be stored in
            // DefaultFontString rather than lost when the native object is not ready.
            var fontString = this.ConvertStreamToString(fontStream, this.fontType);
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFont(this.SFRTEView.NativeObject, fontName, fontString);
            }
            else
            {
                this.DefaultFontString = fontString;
            }
        }

        /// <summary>
        /// Sets the font families other than CSS fonts to the document.
        /// </summary>
        internal void UpdateDefaultFont(string fontName, string fontString)
        {
            // Takes an already converted font string, such as the one kept in DefaultFontString,
            // so the stream does not need to be read again.
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetDefaultFont(this.SFRTEView.NativeObject, fontName, fontString);
            }
        }

        /// <summary>
        /// Sets the fonts to the placeholder given by the user.
        /// </summary>
        internal void UpdatePlaceHolderFont(string fontName, string fontString)
        {
            // Takes an already converted font string, such as the one kept in
            // PlaceHolderFontString.
            if (this.SFRTEView.NativeObject != null)
            {
                DependencyService.Get<IFormatter>().SetPlaceHolderFontFamily(this.SFRTEView.NativeObject, fontName, fontString);
            }
        }
        #endregion
    }
}
