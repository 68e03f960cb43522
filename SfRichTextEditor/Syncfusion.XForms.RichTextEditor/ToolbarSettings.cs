/*
 * Holds the toolbar colors of the rich text editor as bindable properties and pushes each change
 * onto the parent editor's toolbar views. Every change callback accepts two kinds of bindable.
 * When the bindable is an SfRichTextEditor, the value is forwarded into that editor's
 * ToolbarSettings, which raises the same callback again with the settings object. When the
 * bindable is the ToolbarSettings itself, the background, text, border and divider callbacks
 * repaint the views. Nothing is applied until Parent and Parent.Toolbar are set. On iOS,
 * background and text changes also ask the platform IFormatter to refresh the native toolbar.
 */
namespace Syncfusion.XForms.RichTextEditor
{
    using Syncfusion.XForms.ComboBox;
    using Xamarin.Forms;
    using SystemColor = System.Drawing.Color;

    /// <summary>
    /// Represents a class that specifies the settings for the SfRichTextEditor toolbar.
    /// </summary>
    public class ToolbarSettings : BindableObject
    {
        /// <summary>
        /// Identifies the <see cref="ToolbarBackgroundColor"/> dependency property.
        /// </summary>
        public static readonly BindableProperty ToolbarBackgroundColorProperty = BindableProperty.Create("ToolbarBackgroundColor", typeof(Color), typeof(ToolbarSettings), Color.FromHex("#FAFAFA"), BindingMode.OneWay, null, OnToolbarBackgroundColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="BackgroundColor"/> dependency property.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color), typeof(ToolbarSettings), Color.FromHex("#FAFAFA"), BindingMode.OneWay, null, OnBackgroundColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="TextColor"/> dependency property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(ToolbarSettings), Color.FromHex("#DE333333"), BindingMode.OneWay, null, OnTextColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="ToolbarBorderColor"/> dependency property.
        /// </summary>
        internal static readonly BindableProperty ToolbarBorderColorProperty = BindableProperty.Create("ToolbarBorderColor", typeof(Color), typeof(ToolbarSettings), Color.FromRgba(0, 0, 0, 0.12), BindingMode.OneWay, null, OnToolbarBorderColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="ToolbarLineSeparatorColor"/> dependency property.
        /// </summary>
        internal static readonly BindableProperty ToolbarLineSeparatorColorProperty = BindableProperty.Create("ToolbarLineSeparatorColor", typeof(Color), typeof(ToolbarSettings), Color.LightGray, BindingMode.OneWay, null, OnToolbarDividerColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="PopupBorderColor"/> dependency property.
        /// </summary>
        internal static readonly BindableProperty PopupBorderColorProperty = BindableProperty.Create("PopupBorderColor", typeof(Color), typeof(ToolbarSettings), Color.LightGray, BindingMode.OneWay, null, OnPopupBorderColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="ButtonToggleColor"/> dependency property.
        /// </summary>
        internal static readonly BindableProperty ButtonToggleColorProperty = BindableProperty.Create("ButtonToggleColor", typeof(Color), typeof(ToolbarSettings), Color.FromHex("#DE333333"), BindingMode.OneWay, null, OnButtonSelectionColorChanged, null, null);

        /// <summary>
        /// Identifies the <see cref="ColorButtonSelectionColor"/> dependency property.
        /// </summary>
        internal static readonly BindableProperty ColorButtonSelectionColorProperty = BindableProperty.Create("ColorButtonSelectionColor", typeof(Color), typeof(ToolbarSettings), Color.FromHex("#DE333333"), BindingMode.OneWay, null, OnColorButtonSelectionColorChanged, null, null);

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarSettings"/> class.
        /// </summary>
        public ToolbarSettings()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating parent view.
        /// </summary>
        internal SfRichTextEditor Parent { get; set; }

        /// <summary>
        /// Gets or sets the bordar color for the toolbar.
        /// </summary>
        internal Color ToolbarBorderColor
        {
            get
            {
                // Reads the stored value, which starts as black at 0.12 alpha until it is set.
                return (Color)this.GetValue(ToolbarBorderColorProperty);
            }

            set
            {
                // Raises OnToolbarBorderColorChanged when the value changes, which repaints both
                // border strips if the toolbar exists.
                this.SetValue(ToolbarBorderColorProperty, value);
            }
        }

        /// <summary>
        /// The color given to every Label child of the toolbar; OnToolbarDividerColorChanged
        /// applies it.
        /// </summary>
        internal Color ToolbarLineSeparatorColor
        {
            get
            {
                return (Color)this.GetValue(ToolbarLineSeparatorColorProperty);
            }

            set
            {
                this.SetValue(ToolbarLineSeparatorColorProperty, value);
            }
        }

        /// <summary>
        /// The editor branch of OnPopupBorderColorChanged forwards the color here. When this setter
        /// runs, that callback does no view work for a ToolbarSettings bindable, so the value is
        /// only recorded.
        /// </summary>
        internal Color PopupBorderColor
        {
            get
            {
                return (Color)this.GetValue(PopupBorderColorProperty);
            }

            set
            {
                this.SetValue(PopupBorderColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets color value used to display text in a toolbar.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return (Color)this.GetValue(TextColorProperty);
            }

            set
            {
                this.SetValue(TextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets background color of a toolbar.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return (Color)this.GetValue(BackgroundColorProperty);
            }

            set
            {
                this.SetValue(BackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets background color of a toolbar.
        /// </summary>
        public Color ToolbarBackgroundColor
        {
            get
            {
                return (Color)this.GetValue(ToolbarBackgroundColorProperty);
            }

            set
            {
                this.SetValue(ToolbarBackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating The toggle color of the button
        /// </summary>
        internal Color ButtonToggleColor
        {
            // The editor branch of OnButtonSelectionColorChanged forwards the color here. When
            // this setter runs, the callback ignores a ToolbarSettings bindable, so the value is
            // only stored.
            get
            {
                return (Color)this.GetValue(ButtonToggleColorProperty);
            }

            set
            {
                this.SetValue(ButtonToggleColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating The toggle color of the Color buttons in popup
        /// </summary>
        internal Color ColorButtonSelectionColor
        {
            // Like ButtonToggleColor, this value is only stored. Its callback acts only when the
            // bindable is an editor.
            get
            {
                return (Color)this.GetValue(ColorButtonSelectionColorProperty);
            }

            set
            {
                this.SetValue(ColorButtonSelectionColorProperty, value);
            }
        }

        /// <summary>
        /// change the value of button selection color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnButtonSelectionColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfRichTextEditor)
            {
                // Only the editor case is handled here. The forwarded assignment re-enters this
                // method with a ToolbarSettings bindable, which the type check skips, so it never
                // recurses further.
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                // If the editor's toolbar has not been built yet, the value is not forwarded and
                // the settings object keeps its previous color.
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.ButtonToggleColor = (Color)newValue;
                }
            }
        }

        /// <summary>
        /// change the value of toolbar bordar color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnToolbarBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfRichTextEditor || bindable is ToolbarSettings)
            {
                // Resolves the settings object for either bindable kind. The type check above
                // guarantees the fallback cast is not null.
                var newToolbarSettings = bindable as ToolbarSettings ?? (bindable as SfRichTextEditor).ToolbarSettings;
                // The border views belong to the container returned by GetToolbarContainer, so a
                // toolbar must exist before they are touched.
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    // The top and bottom border strips both take the same color, so the toolbar is
                    // framed evenly.
                    newToolbarSettings.Parent.GetToolbarContainer().ToolbarGridBorder.BackgroundColor = (Color)newValue;
                    newToolbarSettings.Parent.GetToolbarContainer().ToolbarGridBottomBorder.BackgroundColor = (Color)newValue;
                }
            }
        }

        /// <summary>
        /// change the value of toolbar divider color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnToolbarDividerColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfRichTextEditor || bindable is ToolbarSettings)
            {
                var newToolbarSettings = bindable as ToolbarSettings ?? (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    // Walks the direct children of the toolbar. Only Label children are recolored,
                    // since the code treats them as separator lines; buttons and other views keep
                    // their colors.
                    foreach(View child in newToolbarSettings.Parent.Toolbar.Children)
                    {
                        if (child is Label)
                        {
                            child.BackgroundColor = (Color)newValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// change the value of popup bordar color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnPopupBorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfRichTextEditor)
            {
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.PopupBorderColor = (Color)newValue;
                }
            }
        }

        /// <summary>
        /// change the value of button selection color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnColorButtonSelectionColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfRichTextEditor)
            {
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.ColorButtonSelectionColor = (Color)newValue;
                }
            }
        }

        /// <summary>
        /// change the value of background color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnToolbarBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Editor bindable: copies the color into its ToolbarSettings. That assignment fires
            // this callback again and takes the ToolbarSettings branch, which does the painting.
            if (bindable is SfRichTextEditor)
            {
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.ToolbarBackgroundColor = (Color)newValue;
                }
            }
            else if (bindable is ToolbarSettings)
            {
                var newToolbarSettings = bindable as ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    // The toolbar, the container's main and sub grids and the sub toolbar all get
                    // the color, so no region keeps the old one.
                    newToolbarSettings.Parent.Toolbar.BackgroundColor = (Color)newValue;

                    newToolbarSettings.Parent.GetToolbarContainer().ToolbarGrid.BackgroundColor= (Color)newValue;
                    newToolbarSettings.Parent.GetToolbarContainer().SubToolbarGrid.BackgroundColor = (Color)newValue;
                    newToolbarSettings.Parent.GetToolbarContainer().SubToolbar.BackgroundColor = (Color)newValue; 


                    // Runs after the Forms views are repainted. The platform formatter, fetched as
                    // a global instance, refreshes the native toolbar for the editor's native
                    // object.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        DependencyService.Get<IFormatter>(DependencyFetchTarget.GlobalInstance).SetToolbarSettings(newToolbarSettings.Parent.SFRTEView.NativeObject);
                    }
                }
            }
        }

        /// <summary>
        /// change the value of background color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnBackgroundColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The same two-step pattern as the toolbar background. An editor bindable forwards the
            // value to its settings, and the settings branch then paints the individual toolbar
            // item buttons.
            if (bindable is SfRichTextEditor)
            {
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.BackgroundColor = (Color)newValue;
                }
            }
            else if (bindable is ToolbarSettings)
            {
                var toolbarSettings = bindable as ToolbarSettings;
                if (toolbarSettings != null && toolbarSettings.Parent != null && toolbarSettings.Parent.Toolbar != null)
                {
                    // Each entry of ToolbarItems is cast to SfToolbarItem.
                    foreach (SfToolbarItem item in toolbarSettings.Parent.Toolbar.ToolbarItems)
                    {
                        // Items with no Button are skipped. Items whose button already has this
                        // color are skipped as well, including their theme border updates below.
                        if (item.Button != null && item.Button.BackgroundColor != (Color)newValue)
                        {
                            item.Button.BackgroundColor = (Color)newValue;
                            // With a theme applied, button items get a border and backing matching
                            // the background so they blend in. Other item kinds are only adjusted
                            // on UWP; elsewhere they get just the button background set above.
                            if (toolbarSettings.Parent.IsThemeApplied)
                            {
                                if (item is SfButtonItemExt)
                                {
                                    (item as SfButtonItemExt).Border.BorderColor = (Color)newValue;
                                    (item as SfButtonItemExt).Border.BackgroundColor = (Color)newValue;
                                    item.Button.BorderColor = (Color)newValue;
                                }
                                else if (Device.RuntimePlatform == "UWP")
                                {
                                    // A combo box item colors both the box and its drop-down
                                    // button on UWP. Any other item kind gets its button border
                                    // set to the background color.
                                    if (item is SfComboBoxExt)
                                    {
                                        (item as SfComboBoxExt).ComboBox.BackgroundColor = (Color)newValue;
                                        (item as SfComboBoxExt).ComboBox.DropDownButtonSettings.BackgroundColor = (Color)newValue;
                                    }
                                    else if (item != null)
                                    {
                                        item.Button.BorderColor = (Color)newValue;
                                    }
                                }
                            }
                        }
                    }

                    // As in the toolbar background callback, iOS needs the native toolbar
                    // refreshed after the item colors change.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        DependencyService.Get<IFormatter>(DependencyFetchTarget.GlobalInstance).SetToolbarSettings(toolbarSettings.Parent.SFRTEView.NativeObject);
                    }
                }
            }
        }

        /// <summary>
        /// change the value of text color.
        /// </summary>
        /// <param name="bindable">Bindable object.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // An editor bindable forwards the text color to its settings object, whose own change
            // then runs the ToolbarSettings branch to recolor item text.
            if (bindable is SfRichTextEditor)
            {
                var newToolbarSettings = (bindable as SfRichTextEditor).ToolbarSettings;
                if (newToolbarSettings != null && newToolbarSettings.Parent != null && newToolbarSettings.Parent.Toolbar != null)
                {
                    newToolbarSettings.TextColor = (Color)newValue;
                }
            }
            else if (bindable is ToolbarSettings)
            {
                var toolbarSettings = bindable as ToolbarSettings;
                if (toolbarSettings != null && toolbarSettings.Parent != null && toolbarSettings.Parent.Toolbar != null)
                {
                    foreach (SfToolbarItem item in toolbarSettings.Parent.Toolbar.ToolbarItems)
                    {
                        // An item is skipped if it has no Button or its button text already
                        // matches. In that case the combo box text below is not touched either.
                        if (item.Button != null && item.Button.TextColor != (Color)newValue)
                        {
                            item.Button.TextColor = (Color)newValue;
                            // Combo box items also need their inner ComboBox text recolored. This
                            // is done only when a theme is applied and the platform is UWP;
                            // otherwise only the button text changes.
                            if (item is SfComboBoxExt)
                            {
                                if (toolbarSettings.Parent.IsThemeApplied && Device.RuntimePlatform == "UWP")
                                {
                                    (item as SfComboBoxExt).ComboBox.TextColor = (Color)newValue;
                                }
                            }
                        }
                    }

                    // Native iOS toolbar text is refreshed through the platform formatter after
                    // the item loop finishes.
                    if (Device.RuntimePlatform == "iOS")
                    {
                        DependencyService.Get<IFormatter>(DependencyFetchTarget.GlobalInstance).SetToolbarSettings(toolbarSettings.Parent.SFRTEView.NativeObject);
                    }
                }
            }
        }
    }
}
