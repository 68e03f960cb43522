using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    public partial class SfRichTextEditor : ContentView
    {
        #region TextChanged event

        /// <summary>
        /// Occurs when text getting changed.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Occurs when hyper link is selected.
        /// </summary>
        public event EventHandler<HyperlinkSelectedEventArgs> HyperlinkSelected;

        /// <summary>
        /// Occurs when font button clicked.
        /// </summary>
        public event EventHandler<FontButtonClickedEventArgs> FontButtonClicked;

        internal void OnFontFamilyChange(FontButtonClickedEventArgs e)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException. The other
            // raisers below follow the same pattern.
            EventHandler<FontButtonClickedEventArgs> fontButtonClicked = this.FontButtonClicked;
            if (fontButtonClicked != null)
            {
                fontButtonClicked(this, e);
            }
        }

        /// <summary>
        /// Occurs when image inserts.
        /// </summary>
        public event EventHandler<ImageInsertedEventArgs> ImageInserted;

        internal void OnImageInsert(ImageInsertedEventArgs e)
        {
            EventHandler<ImageInsertedEventArgs> imageInserted = this.ImageInserted;
            if (imageInserted != null)
            {
                imageInserted(this, e);
            }
        }

        /// <summary>
        /// Fires when text get changed in the <see cref="SfRichTextEditor"/>.
        /// </summary>
        internal void OnTextChanged(TextChangedEventArgs e)
        {
            EventHandler<TextChangedEventArgs> textChanged = this.TextChanged;
            if (textChanged != null)
            {
                textChanged(this, e);
            }
        }

        /// <summary>
        /// Fires when Hyper Link get selected in the <see cref="SfRichTextEditor"/>.
        /// </summary>
        internal void OnHyperlinkSelected(HyperlinkSelectedEventArgs e)
        {
            EventHandler<HyperlinkSelectedEventArgs> hyperlinkSelected = this.HyperlinkSelected;
            if (hyperlinkSelected != null)
            {
                hyperlinkSelected(this, e);
            }
        }
        #endregion

        #region Public event

        /// <summary>
        /// This event is raised when format changes.
        /// </summary>
        public event EventHandler<FormatChangedEventArgs> FormatChanged;

        /// <summary>
        /// To fire when format changes.
        /// </summary>
        /// <param name="e">Format changed event arguments.</param>
        internal void OnFormatChanged(FormatChangedEventArgs e)
        {
            var formatChanged = this.FormatChanged;
            if (formatChanged != null)
            {
                formatChanged(this, e);
            }
        }
        #endregion

        #region Focus Events
        /// <summary>
        /// Occurs when <see cref="SfRichTextEditor"/> is focused.
        /// </summary>
        public event EventHandler<EventArgs> Focused;

        /// <summary>
        /// Occurs when <see cref="SfRichTextEditor"/> is out of focus.
        /// </summary>        
        public event EventHandler<EventArgs> Unfocused;

        /// <summary>
        /// Fires when the editor view got focus.
        /// </summary>
        internal void RaiseFocuseEvent()
        {
            // Focused is suppressed while ReadOnly is set, but Unfocused is not, so a subscriber
            // can get Unfocused without a matching Focused before it.
            if (!this.ReadOnly)
            {
                EventHandler<EventArgs> focusEvent = this.Focused;
                // The null-conditional call on a local copy takes the same snapshot as the
                // explicit null checks above.
                focusEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires when the editor view go out of focus.
        /// </summary>
        internal void RaiseUnfocuseEvent()
        {
            // Raised whether or not ReadOnly is set.
            EventHandler<EventArgs> unfocusEvent = this.Unfocused;
            unfocusEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Updates the focus state when the <see cref="SfRichTextEditor"/> gets focus.
        /// </summary>
        private void Editor_Focused(object sender, EventArgs e)
        {
            // Set from this view's own Focused event, which the constructor hooks up.
            // RaiseFocuseEvent does not touch it, so it is updated even when ReadOnly suppresses
            // the public event.
            this.isFocused = true;
        }

        /// <summary>
        /// Updates the focus state when the <see cref="SfRichTextEditor"/> loses focus.
        /// </summary>
        private void Editor_UnFocused(object sender, EventArgs e)
        {
            // Cleared from this view's own Unfocused event, independently of the inner editor
            // view's focus events.
            this.isFocused = false;
        }
        #endregion
    }
}
