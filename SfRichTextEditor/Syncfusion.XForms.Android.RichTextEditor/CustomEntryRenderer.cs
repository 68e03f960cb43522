/*
 * Tints the native Android entry's background with colours from the linked rich text editor's
 * toolbar settings, switching tints as the entry gains and loses focus. OnElementChanged caches
 * the entry, its editor and two colours, applies the default tint and subscribes to the focus
 * events. The focus handlers swap between the focus and default tints, and Dispose removes those
 * subscriptions. Every tint change requires the editor's IsThemeApplied flag. On API 21 and later
 * the tint goes through BackgroundTintList; on older versions a SrcAtop colour filter is applied
 * to the background drawable.
 */
using System.Security;
using Android.OS;
using Android.Content.Res;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Syncfusion.XForms.RichTextEditor;
using Color = Android.Graphics.Color;

namespace Syncfusion.XForms.Android.RichTextEditor
{
    /// <summary>
    /// CustomEntry Renderer
    /// </summary>
    [SecuritySafeCritical]
    internal class CustomEntryRenderer : EntryRenderer
    {
        /// <summary>
        /// Kept so that Dispose can unsubscribe the same handlers that OnElementChanged attached.
        /// </summary>
        private CustomEntry customEntry;

        /// <summary>
        /// Supplies the toolbar colours and the IsThemeApplied flag that every tint change checks.
        /// </summary>
        private Syncfusion.XForms.RichTextEditor.SfRichTextEditor richTextEditor;

        /// <summary>
        /// Taken from ColorButtonSelectionColor only when a theme is applied; otherwise it keeps
        /// its default value and is never used.
        /// </summary>
        private Color focusColor;

        /// <summary>
        /// Taken from ToolbarSettings.TextColor and restored whenever the entry loses focus.
        /// </summary>
        private Color defaultColor;

        public CustomEntryRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Raises when Element Changed
        /// </summary>
        /// <param name="e">e</param>
        [SecuritySafeCritical]
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Setup is skipped when no native control exists yet or the element is being detached
            // (NewElement is null), so the cached fields keep their earlier values.
            if (Control == null || e.NewElement == null)
            {
                return;
            }
            customEntry = e.NewElement as CustomEntry;

            richTextEditor = customEntry.RichTextEditor;
            // The handlers are attached before the theme check, so they exist even without a
            // theme; each handler checks IsThemeApplied again when it runs.
            customEntry.Focused += this.CustomEntry_Focused;
            customEntry.Unfocused += this.CustomEntry_Unfocused;

            // The colours are read only once here, so later changes to ToolbarSettings take effect
            // only after the element changes again.
            if (customEntry != null && richTextEditor != null && richTextEditor.IsThemeApplied)
            {
                this.defaultColor = richTextEditor.ToolbarSettings.TextColor.ToAndroid();
                this.focusColor = richTextEditor.ToolbarSettings.ColorButtonSelectionColor.ToAndroid();
                // SrcAtop keeps the drawable's shape and alpha but replaces its colour, which
                // gives older devices the same look as the tint list.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(this.defaultColor);
                }
                else
                {
                    Control.Background.SetColorFilter(this.defaultColor, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                }
            }
        }

        /// <summary>
        /// Called when [dispose].
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        [SecuritySafeCritical]
        protected override void Dispose(bool disposing)
        {
            // Detaching the handlers stops the element's events from holding a reference to this
            // disposed renderer.
            customEntry.Focused -= this.CustomEntry_Focused;
            customEntry.Unfocused -= this.CustomEntry_Unfocused;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Launch the Custom entryview unfocused event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event information.</param>
        [SecuritySafeCritical]
        private void CustomEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // This uses the same guard as OnElementChanged, so defaultColor is applied only when
            // it was captured there.
            if (customEntry != null && richTextEditor != null && richTextEditor.IsThemeApplied)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(this.defaultColor);
                }
                else
                {
                    Control.Background.SetColorFilter(this.defaultColor, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                }
            }
        }

        /// <summary>
        /// Launch the Custom entryview focused event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event information.</param>
        [SecuritySafeCritical]
        private void CustomEntry_Focused(object sender, FocusEventArgs e)
        {
            // This uses the same guard as OnElementChanged, so focusColor is applied only when it
            // was captured there.
            if (customEntry != null && richTextEditor != null && richTextEditor.IsThemeApplied)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                {
                    Control.BackgroundTintList = ColorStateList.ValueOf(this.focusColor);
                }
                else
                {
                    Control.Background.SetColorFilter(this.focusColor, global::Android.Graphics.PorterDuff.Mode.SrcAtop);
                }
            }
        }
    }
}
