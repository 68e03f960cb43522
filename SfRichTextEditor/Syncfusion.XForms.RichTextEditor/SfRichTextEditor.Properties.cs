using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using System.Linq;
using System.Text.RegularExpressions;

namespace Syncfusion.XForms.RichTextEditor
{
    public partial class SfRichTextEditor : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// Identifies the <see cref="Padding"/> of a <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>Indicates the space between the view and its child views.</value>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SfRichTextEditor), new Thickness(16, 16), BindingMode.OneWay, null, OnContentPaddingPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="ShowToolbar"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To get or set the visibility of toolbar items for <see cref="SfRichTextEditor"/>, you must use this property.
        /// </remarks>
        public static readonly BindableProperty ShowToolbarProperty = BindableProperty.Create(nameof(ShowToolbar), typeof(bool), typeof(SfRichTextEditor), true, BindingMode.OneWay, null, OnShowToolbarPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="Text"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the value of <see cref="Text"/> property for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfRichTextEditor), null, BindingMode.TwoWay, null, OnTextPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="HtmlText"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the value of <see cref="HtmlText"/> property for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty HtmlTextProperty = BindableProperty.Create(nameof(HtmlText), typeof(string), typeof(SfRichTextEditor), null, BindingMode.TwoWay, null, OnTextPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="ToolbarOptions"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To select the <see cref="ToolbarOptions" /> for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty ToolbarOptionsProperty = BindableProperty.Create(nameof(ToolbarOptions), typeof(ToolbarOptions), typeof(SfRichTextEditor), ToolbarOptions.All, BindingMode.OneWay, null, OnToolbarOptionsChanged);

        /// <summary>
        /// Identifies the <see cref="ToolbarSettings"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set <see cref="ToolbarSettings"/> for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty ToolbarSettingsProperty = BindableProperty.Create(nameof(ToolbarSettings), typeof(ToolbarSettings), typeof(SfRichTextEditor), null, BindingMode.OneWay, null, OnToolbarSettingsChanged);

        /// <summary>
        /// Identifies the <see cref="PlaceHolder"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the value of <see cref="PlaceHolder"/> property for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(SfRichTextEditor), null, BindingMode.OneWay, null, OnPlaceHolderChanged);

        /// <summary>
        /// Identifies the <see cref="DefaultFontSize"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the value of <see cref="DefaultFontSize"/> property for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty DefaultFontSizeProperty = BindableProperty.Create(nameof(DefaultFontSize), typeof(double), typeof(SfRichTextEditor), double.PositiveInfinity, BindingMode.OneWay, null, OnFontSizeChanged);

        /// <summary>
        /// Identifies the <see cref="DefaultFontColor"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the value of <see cref="DefaultFontColor"/> property for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty DefaultFontColorProperty = BindableProperty.Create(nameof(DefaultFontColor), typeof(Color), typeof(SfRichTextEditor), Color.Black, BindingMode.OneWay, null, OnFontColorChanged);

        /// <summary>
        /// Identifies the <see cref="AutoSize"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To resize the view using <see cref="AutoSize"/> property for <see cref="AutoSizeOption"/>.
        /// </remarks>
        public static readonly BindableProperty AutoSizeProperty = BindableProperty.Create(nameof(AutoSize), typeof(AutoSizeOption), typeof(SfRichTextEditor), AutoSizeOption.Disabled, BindingMode.OneWay, null, OnAutoSizeChanged);

        /// <summary>
        /// Identifies the <see cref="ReadOnly"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the <see cref="ReadOnly"/> property for the <see cref="SfRichTextEditor"/>.
        /// </remarks>
        public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create(nameof(ReadOnly), typeof(bool), typeof(SfRichTextEditor), false, BindingMode.OneWay, null, OnReadOnlyPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="BackgroundColor"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the background color for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static new readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(SfRichTextEditor), Color.FromRgba(255, 255, 255, 255), BindingMode.OneWay, null, OnBackgroundColorPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="MaximumHeightRequest"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the maximum height of the <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty MaximumHeightRequestProperty = BindableProperty.Create(nameof(MaximumHeightRequest), typeof(double), typeof(SfRichTextEditor), double.PositiveInfinity, BindingMode.OneWay, null, OnMaximumHeightRequestChanged);

        /// <summary>
        /// Identifies the <see cref="MinimumHeightRequest"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the minimum height of the <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(SfRichTextEditor), 0.0, BindingMode.OneWay, null, OnMinimumHeightRequestChanged);

        /// <summary>
        /// Identifies the <see cref="ImageInsertCommand"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the command for  insert image swtiching from default browse for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty ImageInsertCommandProperty = BindableProperty.Create(nameof(ImageInsertCommand), typeof(ICommand), typeof(SfRichTextEditor), null, BindingMode.Default);

        /// <summary>
        /// Identifies the <see cref="FontButtonCommand"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the command for font family switching from default picker for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty FontButtonCommandProperty = BindableProperty.Create(nameof(FontButtonCommand), typeof(ICommand), typeof(SfRichTextEditor), null, BindingMode.Default);

        /// <summary>
        /// Identifies the <see cref="DefaultFont"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the default font with fontfamily for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty DefaultFontProperty = BindableProperty.Create(nameof(DefaultFont), typeof(string), typeof(SfRichTextEditor), "", BindingMode.Default, null, OnDefaultFontPropertyChanged);

        /// <summary>
        /// Identifies the <see cref="PlaceHolderFontColor"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the the placeholder font color for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty PlaceHolderFontColorProperty = BindableProperty.Create(nameof(PlaceHolderFontColor), typeof(Color), typeof(SfRichTextEditor), Color.Black, BindingMode.OneWay, null, OnPlaceHolderFontColorChanged);

        /// <summary>
        /// Identifies the <see cref="PlaceHolderFontFamily"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the the placeholder font family for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty PlaceHolderFontFamilyProperty = BindableProperty.Create(nameof(PlaceHolderFontFamily), typeof(string), typeof(SfRichTextEditor), null, BindingMode.OneWay, null, OnPlaceHolderFontFamilyChanged);

        /// <summary>
        /// Identifies the <see cref="PlaceHolderFontSize"/> bindable property.
        /// </summary>
        /// <remarks>
        /// To set the the placeholder font size for <see cref="SfRichTextEditor"/>, use this property.
        /// </remarks>
        public static readonly BindableProperty PlaceHolderFontSizeProperty = BindableProperty.Create(nameof(PlaceHolderFontSize), typeof(double), typeof(SfRichTextEditor), double.PositiveInfinity, BindingMode.OneWay, null, OnPlaceHolderFontSizeChanged);

        #endregion

        #region Internal properties

        internal double ContentHeight { get; set; }

        /// <summary>
        /// The editor view that the platform client reads from when the page finishes loading.
        /// </summary>
        internal SfRichTextEditorView SFRTEView { get; set; }

        internal SfToolbar Toolbar { get; set; }

        internal ToolbarHelper ToolbarHelper { get; set; }

        internal bool EnableUndo { get; set; }

        internal bool EnableRedo { get; set; }

        internal string SelectedText { get; set; }

        internal string RawString { get; set; }

        internal string HtmlString { get; set; }

        /// <summary>
        /// Set from Text or HtmlText changes, and passed through FormatInputValue to the page's
        /// load() on every full page load.
        /// </summary>
        internal string CurrentString { get; set; }

        /// <summary>
        /// Values of "undefined" are ignored and the previous URL is kept. The setter needs a
        /// non-null value.
        /// </summary>
        internal string URLString
        {
            get
            {
                return this.urlString;
            }

            set
            {
                if (!(value.Equals("undefined")))
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        this.urlString = value.Replace("file:///android_asset/", "");
                    }
                    else
                    {
                        this.urlString = value;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike URLString, "undefined" clears the title to empty instead of keeping the old
        /// value. Null is stored as null.
        /// </summary>
        internal string TitleText
        {
            get
            {
                return this.titleText;
            }

            set
            {
                if (value != "undefined")
                {
                    this.titleText = value;
                }
                else if (value == "undefined")
                {
                    this.titleText = string.Empty;
                }
            }
        }

        internal bool IsThemeApplied { get; set; }

        internal string DefaultFontColorHexaValue { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value of <see cref="Padding"/> for <see cref="SfRichTextEditor"/> that indicates the space between the view and its child views.
        /// </summary>
        /// <value>
        /// Default Value: 16,16
        /// </value>
        public Thickness Padding
        {
            get
            {
                return (Thickness)this.GetValue(PaddingProperty);
            }

            set
            {
                this.SetValue(PaddingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether toolbar items are visible or not for the <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: true
        /// </value>
        public bool ShowToolbar
        {
            get
            {
                return (bool)this.GetValue(ShowToolbarProperty);
            }

            set
            {
                this.SetValue(ShowToolbarProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text of <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: null
        /// </value>
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }

            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the HtmlText of <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: null
        /// </value>
        public string HtmlText
        {
            get
            {
                return (string)this.GetValue(HtmlTextProperty);
            }

            set
            {
                this.SetValue(HtmlTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether toolbar options are visible or not for the <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: All toolbar options are enabled.
        /// </value>
        public ToolbarOptions ToolbarOptions
        {
            get
            {
                return (ToolbarOptions)this.GetValue(ToolbarOptionsProperty);
            }

            set
            {
                this.SetValue(ToolbarOptionsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="ToolbarSettings"/> that controls the appearance of the toolbar.
        /// </summary>
        /// <returns>
        /// The <see cref="ToolbarSettings"/> to control the appearance of the toolbar.
        /// </returns>
        public ToolbarSettings ToolbarSettings
        {
            get
            {
                return (ToolbarSettings)this.GetValue(ToolbarSettingsProperty);
            }

            set
            {
                this.SetValue(ToolbarSettingsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="ReadOnly"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: false
        /// </value>
        public bool ReadOnly
        {
            get
            {
                return (bool)this.GetValue(ReadOnlyProperty);
            }

            set
            {
                this.SetValue(ReadOnlyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="AutoSize"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// Default Value: AutoSizeOption is set to <see cref="AutoSizeOption.Disabled"/> by default.
        /// </value>
        public AutoSizeOption AutoSize
        {
            get
            {
                return (AutoSizeOption)this.GetValue(AutoSizeProperty);
            }

            set
            {
                this.SetValue(AutoSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the <see cref="SfRichTextEditor"/> is in focus.
        /// </summary>
        /// <returns>
        /// true if the view is focused; otherwise, false.
        /// </returns>
        public bool IsFocused
        {
            get
            {
                return this.isFocused;
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="BackgroundColor"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is #ffffff.
        /// </value>
        public new Color BackgroundColor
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
        /// Gets or sets the value of <see cref="MaximumHeightRequest"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is double.PostiveInfinity.
        /// </value>
        public double MaximumHeightRequest
        {
            get
            {
                return (double)this.GetValue(MaximumHeightRequestProperty);
            }

            set
            {
                this.SetValue(MaximumHeightRequestProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="MinimumHeightRequest"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        /// <value>
        /// The default value is 0.
        /// </value>
        public double MinimumHeightRequest
        {
            get
            {
                return (double)this.GetValue(MinimumHeightRequestProperty);
            }

            set
            {
                this.SetValue(MinimumHeightRequestProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="PlaceHolder"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string PlaceHolder
        {
            get
            {
                return (string)this.GetValue(PlaceHolderProperty);
            }

            set
            {
                this.SetValue(PlaceHolderProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="DefaultFontSize"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double DefaultFontSize
        {
            get
            {
                return (double)this.GetValue(DefaultFontSizeProperty);
            }

            set
            {
                this.SetValue(DefaultFontSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="DefaultFontColor"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Color DefaultFontColor
        {
            get
            {
                return (Color)this.GetValue(DefaultFontColorProperty);
            }

            set
            {
                this.SetValue(DefaultFontColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="ImageInsertCommand"/> for <see cref="SfRichTextEditor"/>. It is an ICommand and executed when inserting image.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public ICommand ImageInsertCommand
        {
            get
            {
                return (ICommand)this.GetValue(ImageInsertCommandProperty);
            }

            set
            {
                this.SetValue(ImageInsertCommandProperty, value);
            }
        }

        internal string DefaultFontName { get; set; }

        internal string DefaultFontString { get; set; }

        /// <summary>
        /// Holds a "data:font/ttf;base64," URI when DefaultFont was given as base64 data. It is
        /// checked before DefaultFont when the page loads.
        /// </summary>
        internal string DefaultBase64string { get; set; }

        internal string PlaceHolderFontString { get; set; }

        /// <summary>
        /// Same as DefaultBase64string, but for the placeholder font.
        /// </summary>
        internal string PlaceHolderBase64String { get; set; }

        internal bool IsLoading { get; set; }

        /// <summary>
        /// Every read returns a new name and advances the counter. If the counter is 3, the read
        /// returns "defaultFont3" and leaves 4. Read it once per font registration and reuse the
        /// result.
        /// </summary>
        internal string DefaultBase64FontName
        {
            get
            {
                return "defaultFont" + this.defaultFontCount++;
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="FontButtonCommand"/> for <see cref="SfRichTextEditor"/>. It is an ICommand and executed when clicking the font button.
        /// </summary>
        /// <value>
        /// The default value is null.
        /// </value>
        public ICommand FontButtonCommand
        {
            get
            {
                return (ICommand)this.GetValue(FontButtonCommandProperty);
            }

            set
            {
                this.SetValue(FontButtonCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="DefaultFont"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string DefaultFont
        {
            get
            {
                return (string)this.GetValue(DefaultFontProperty);
            }

            set
            {
                this.SetValue(DefaultFontProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="PlaceHolderFontColor"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        public Color PlaceHolderFontColor
        {
            get
            {
                return (Color)this.GetValue(PlaceHolderFontColorProperty);
            }

            set
            {
                this.SetValue(PlaceHolderFontColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="PlaceHolderFontFamily"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        public string PlaceHolderFontFamily
        {
            get
            {
                return (string)this.GetValue(PlaceHolderFontFamilyProperty);
            }

            set
            {
                this.SetValue(PlaceHolderFontFamilyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of <see cref="PlaceHolderFontSize"/> for <see cref="SfRichTextEditor"/>.
        /// </summary>
        [Xamarin.Forms.TypeConverter(typeof(FontSizeConverter))]
        public double PlaceHolderFontSize
        {
            get
            {
                return (double)this.GetValue(PlaceHolderFontSizeProperty);
            }

            set
            {
                this.SetValue(PlaceHolderFontSizeProperty, value);
            }
        }

        #endregion

        #region internal properties

        /// <summary>
        /// Hidden from the editor and only settable internally, so consumers cannot replace the
        /// editor's own layout through Content.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new View Content
        {
            get
            {
                return (View)this.GetValue(ContentView.ContentProperty);
            }

            internal set
            {
                this.SetValue(ContentView.ContentProperty, value);
            }
        }

        #endregion

        #region Bindable Property Changed Events

        /// <summary>
        /// Changes are forwarded only after the native view exists. Earlier values reach the page
        /// through the Padding check in the load handler.
        /// </summary>
        private static void OnContentPaddingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            if (richtextEditor != null && newValue != null)
            {
                if (richtextEditor.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().SetContentPadding(richtextEditor.SFRTEView.NativeObject, (Thickness)newValue);
                }
            }
        }

        /// <summary>
        /// For executing when visibility of toolbar items are changed.
        /// </summary>        
        private static void OnShowToolbarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Outside iOS the toolbar is the Grid at Children[1] of the container. This requires
            // at least two children, with the second being a Grid. The layout is redone only when
            // visibility actually changes.
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            bool visibility = (bool)newValue;
            if (Device.RuntimePlatform != "iOS")
            {
                Grid toolbarGrid = richtextEditor.rteContainerGrid.Children[1] as Grid;
                if (toolbarGrid.IsVisible != visibility)
                {
                    toolbarGrid.IsVisible = visibility;
                    richtextEditor.UpdateChildrenLayout();
                }
            }

            // The native toolbar is shown or hidden as well, once the native view exists.
            if (richtextEditor.SFRTEView.NativeObject != null)
            {
                if (visibility)
                {
                    DependencyService.Get<IFormatter>().ShowToolbar(richtextEditor.SFRTEView.NativeObject);
                }
                else
                {
                    DependencyService.Get<IFormatter>().HideToolbar(richtextEditor.SFRTEView.NativeObject);
                }
            }
        }

        /// <summary>
        ///  For executing when values of text changed.
        /// </summary>
        private static void OnTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Shared by Text and HtmlText. A value equal to RawString is not reloaded into the
            // page.
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            if (richtextEditor.RawString != (string)newValue)
            {
                richtextEditor.CurrentString = newValue as string;
                richtextEditor.LoadData(newValue as string);
            }
        }

        /// <summary>
        /// For executing when toolbar options has been changed.
        /// </summary>
        private static void OnToolbarOptionsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            // Counts as true when the toolbar currently holds no items. In that case it is rebuilt
            // even if the options did not change, and nothing needs clearing first.
            bool toolbarClear = richtextEditor.Toolbar.ToolbarItems != null & richtextEditor.Toolbar.ToolbarItems.Count == 0;
            var subToolbar = richtextEditor.toolbarContainer.SubToolbar;
            if (newValue != oldValue || toolbarClear)
            {
                // Existing items of the toolbar and sub-toolbar are cleared before rebuilding, so
                // items are not added twice.
                if (!toolbarClear)
                {
                    richtextEditor.Toolbar.ClearToolbarItems();
                    if (subToolbar.ToolbarItems != null && subToolbar.ToolbarItems.Count > 0)
                    {
                        subToolbar.ClearToolbarItems();
                    }
                }

                richtextEditor.ToolbarHelper.InitializeParentToolbar(richtextEditor.ToolbarOptions,richtextEditor.Toolbar);
            }
        }

        /// <summary>
        /// For executing when autosize property is changed.
        /// </summary>
        private static void OnAutoSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            if (richtextEditor != null && richtextEditor.SFRTEView.NativeObject != null)
            {
                // Asks the native view for its scroll height so sizing follows the new AutoSize
                // mode.
                DependencyService.Get<IFormatter>().GetScrollHeight(richtextEditor.SFRTEView.NativeObject);
            }
        }

        /// <summary>
        /// For executing when toolbar settings is changed.
        /// </summary>
        private static void OnToolbarSettingsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The settings must be non-null. Assigning the same instance back does not raise this
            // callback again, because BindableObject skips equal values.
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            richtextEditor.ToolbarSettings = newValue as ToolbarSettings;
            // Parenting the settings to the editor before copying their colors into the toolbar,
            // the sub-toolbar and the button text and background.
            richtextEditor.ToolbarSettings.Parent = richtextEditor;
            richtextEditor.Toolbar.BackgroundColor = richtextEditor.ToolbarSettings.ToolbarBackgroundColor;
            richtextEditor.toolbarContainer.SubToolbar.BackgroundColor = richtextEditor.ToolbarSettings.ToolbarBackgroundColor;
            richtextEditor.SetTextColor(richtextEditor.ToolbarSettings.TextColor);
            richtextEditor.SetBackgroundColor(richtextEditor.ToolbarSettings.BackgroundColor);
        }

        /// <summary>
        /// Fires when value for placeholder has been changed.
        /// </summary>
        private static void OnPlaceHolderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;            
            rte.SetPlaceHolder(newValue as string);
        }

        /// <summary>
        /// Fires when value for default font size has been changed.
        /// </summary>
        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            rte.SetDefaultFontSize((double)newValue);
        }

        /// <summary>
        /// Fires when value for default font color has been changed.
        /// </summary>
        private static void OnFontColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            Color color = (Color)newValue;
            var hexaValue = rte.GetHexString(color);
            rte.SetDefaultFontColor(hexaValue);
        }

        /// <summary>
        /// Fires when readonly property changed.
        /// </summary>
        private static void OnReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Button visibility is updated first, then the page's read-only state. A focused
            // editor loses focus when it becomes read-only.
            var rte = bindable as SfRichTextEditor;
            rte.ToolbarHelper.UpdateButtonVisibility();
            bool readOnly = (bool)newValue;
            rte.SetReadOnly(readOnly);
            if (readOnly && rte.IsFocused)
            {
                rte.Unfocus();
            }
        }

        /// <summary>
        /// Fires when backgroud color has been changed.
        /// </summary>
        private static void OnBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor richtextEditor = bindable as SfRichTextEditor;
            Color color = (Color)newValue;
            var hexaValue = richtextEditor.GetHexString(color);
            richtextEditor.SetBackgroundColorForRTE(hexaValue);
        }

        /// <summary>
        /// Fires when maximum hegiht has been changed.
        /// </summary>
        private static void OnMaximumHeightRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            if (rte != null)
            {
                // Re-measures so the new height bound takes effect.
                rte.Invalidate();
            }
        }

        /// <summary>
        /// Fires when minimum height has been changed.
        /// </summary>
        private static void OnMinimumHeightRequestChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            if (rte != null)
            {
                rte.Invalidate();
            }
        }

        /// <summary>
        /// Fires when font family has been changed.
        /// </summary>
        private static void OnDefaultFontPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // DefaultFont takes one of three forms: base64 font data, a path containing ".ttf", or
            // a family name. Null is ignored.
            SfRichTextEditor rte = bindable as SfRichTextEditor;
            if (newValue != null)
            {
                //This code will clarify first whether the font value set in SfRichTextEditor is font name or font family.
                var fontPath = newValue as string;
                var fontName = newValue as string;
                fontName = fontName.Trim();
                // The base64 test runs on the trimmed text, while the ".ttf" test below runs on
                // the untrimmed value.
                if (IsBase64FontData(fontName))
                {
                    // The data is wrapped as a data URI, so "<data>" becomes
                    // "data:font/ttf;base64,<data>". The URI is also kept for the next page load.
                    rte.DefaultBase64string = "data:font/ttf;base64," + fontName;
                    rte.UpdateDefaultFont(rte.DefaultBase64FontName, rte.DefaultBase64string);
                }
                else
                {
                    if (fontPath.Contains(".ttf") || fontPath.Contains(".TTF"))
                    {
                        // A file path is loaded from an embedded resource and registered under a
                        // name derived from the path.
                        rte.SetFontFamily(fontPath);
                    }
                    else
                    {
                        // A plain family name is passed as it stands. Reading
                        // DefaultBase64FontName here still uses up a counter number.
                        rte.UpdateDefaultFont(rte.DefaultBase64FontName, rte.DefaultFont);
                    }
                }
            }
        }

        /// <summary>
        /// Fires when font color has been changed.
        /// </summary>
        private static void OnPlaceHolderFontColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            Color color = (Color)newValue;
            var hexaValue = rte.GetHexString(color);
            rte.SetPlaceHolderFontColor(hexaValue);
        }

        /// <summary>
        /// Fires when font family has been changed.
        /// </summary>
        private static void OnPlaceHolderFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfRichTextEditor rte = bindable as SfRichTextEditor;
            if (newValue != null)
            {
                // Mirrors OnDefaultFontPropertyChanged but stores into the placeholder fields. The
                // base64 test uses the trimmed text and the ".ttf" test uses the untrimmed value.
                var fontPath = newValue as string;
                var fontName = newValue as string;
                fontName = fontName.Trim();
                if (IsBase64FontData(fontName))
                {
                    rte.PlaceHolderBase64String = "data:font/ttf;base64," + fontName;
                    rte.UpdatePlaceHolderFont(rte.DefaultBase64FontName, rte.PlaceHolderBase64String);
                }
                else
                {
                    if (fontPath.Contains(".ttf") || fontPath.Contains(".TTF"))
                    {
                        rte.SetPlaceHolderFont(fontPath);
                    }
                    else
                    {
                        rte.UpdatePlaceHolderFont(rte.DefaultBase64FontName, rte.PlaceHolderFontFamily);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the font size for placeholder.
        /// </summary>
        private static void OnPlaceHolderFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var rte = bindable as SfRichTextEditor;
            rte.SetPlaceHolderFontSize((double)newValue);
        }

        /// <summary>
        /// Tells whether the value is a font's data in base64, rather than a font's name or file.
        /// </summary>
        private static bool IsBase64FontData(string fontName)
        {
            // All three tests must pass: the length is a multiple of 4, the text contains only
            // base64 characters with at most three trailing '=', and it starts with one of
            // FontDataStarts. "Arial" (length 5) fails the first test. A four-letter name like
            // "Lato" passes the first two, so the prefix check decides.
            return fontName.Length % 4 == 0 && Regex.IsMatch(fontName, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None) && FontDataStarts.Any(start => fontName.StartsWith(start, StringComparison.Ordinal));
        }

        /// <summary>
        /// The name is stored in DefaultFontName because the page load handler registers the face
        /// again under it. For example, "Fonts/My_Font.ttf" becomes "FontsMyFontttf".
        /// </summary>
        internal void SetFontFamily(string defaultFont)
        {
            this.DefaultFontName = this.RemoveSpecialChars(defaultFont);
            this.SetDefaultFont(this.DefaultFontName, GetStream(defaultFont));
        }

        /// <summary>
        /// The derived name is not stored. The load handler derives it again from
        /// PlaceHolderFontFamily, so both places must use RemoveSpecialChars.
        /// </summary>
        internal void SetPlaceHolderFont(string placeHolderFont)
        {
            this.SetPlaceHolderFontFamily(this.RemoveSpecialChars(placeHolderFont), GetStream(placeHolderFont));
        }

        /// <summary>
        /// Removes each listed character everywhere it appears. Spaces and hyphens are kept.
        /// </summary>
        internal string RemoveSpecialChars(string stringPath)
        {
            string[] specialChars = new string[] { ",", ".", "/", "!", "@", "#", "$", "%", "^", "&", "*", "'", "\"", ";", "_", "(", ")", ":", "|", "[", "]" };
            for (int i = 0; i < specialChars.Length; i++)
            {
                if (stringPath.Contains(specialChars[i]))
                {
                    stringPath = stringPath.Replace(specialChars[i], string.Empty);
                }
            }

            return stringPath;
        }

        internal Stream GetStream(string defaultFont)
        {
            // Looks for the font resource in a calling assembly rather than in this library.
            var currentAssembly = Assembly.GetExecutingAssembly();
            // Takes the assemblies on the current call stack that reference this library,
            // deduplicated in order from the innermost frame outward.
            var assemblies =
                 (from t in new StackTrace().GetFrames()
                  let assembly = t.GetMethod().ReflectedType.Assembly
                  where assembly.GetReferencedAssemblies().Any(x => x.FullName == currentAssembly.FullName)
                  select assembly).Distinct();

            // The last entry is the outermost such assembly on the stack. At least one frame must
            // belong to an assembly that references this library, or Last throws.
            var caller = assemblies.Last();
            var actual = this.GetResourcePath(defaultFont, caller);
            return assemblies.Last().GetManifestResourceStream(actual);
        }

        /// <summary>
        /// Returns the first manifest resource whose name contains resourceName as a case-sensitive
        /// substring, or an empty string if none does. When several names match, the assembly's
        /// resource order decides which one is used.
        /// </summary>
        internal string GetResourcePath(string resourceName, Assembly assembly)
        {
            string actual = string.Empty;
            foreach (var resource in assembly.GetManifestResourceNames())
            {
                if (resource.Contains(resourceName))
                {
                    actual = resource;
                    break;
                }
            }

            return actual;
        }

        #endregion
    }
}
