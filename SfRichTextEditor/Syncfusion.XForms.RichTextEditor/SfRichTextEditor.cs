/*
 * Builds the editor's visual tree and wires its focus state. The constructor places the editor
 * view and, except on iOS, the toolbar grid into one grid. On UWP the toolbar sits in an
 * auto-height top row above the editor; elsewhere the editor fills a star row with the toolbar in
 * an auto row below it. Hidden measuring controls are added for OnMeasure. The public getters
 * return strings cached on the control, which are null until something else sets them.
 */
using System.ComponentModel;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Themes;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    /// <summary>
    /// This is a class used to implement the SfRichTextEditor.
    /// </summary>
    [DesignTimeVisible(true)]
    public partial class SfRichTextEditor : ContentView, IParentThemeElement, IThemeElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfRichTextEditor"/> class.
        /// </summary>
        public SfRichTextEditor()
        {
            this.rteContainerGrid = new Grid();
            this.SFRTEView = new SfRichTextEditorView(this);
            // Native focus changes are routed into RaiseFocuseEvent and RaiseUnfocuseEvent.
            // RaiseFocuseEvent does nothing while ReadOnly is true, so a read-only editor never
            // raises Focused.
            this.SFRTEView.Focused += (sender, args) => { this.RaiseFocuseEvent(); };
            this.SFRTEView.Unfocused += (sender, args) => { this.RaiseUnfocuseEvent(); };

            // The toolbar must exist before the container and helper below, because both receive
            // it in their constructors.
            this.Toolbar = new SfToolbar(this);

            this.toolbarContainer = new SfToolbarContainer(this.Toolbar, this);
            // This assignment fires OnToolbarSettingsChanged, which reads Toolbar and
            // toolbarContainer. Moving it above their creation would dereference null.
            this.ToolbarSettings = new ToolbarSettings();
            this.ToolbarHelper = new ToolbarHelper(this.Toolbar, this, this.toolbarContainer);
            // On UWP the editor goes in row 1 under the auto toolbar row. On other platforms it
            // goes in the star row 0.
            if (Device.RuntimePlatform == "UWP")
            {
                this.rteContainerGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                this.rteContainerGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                Grid.SetRow(this.SFRTEView, 1);
                Grid.SetRowSpan(this.SFRTEView, 2);
            }
            else
            {
                this.rteContainerGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                this.rteContainerGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                Grid.SetRow(this.SFRTEView, 0);
            }

            this.rteContainerGrid.Children.Add(this.SFRTEView);

            // The toolbar grid is added second, making it child index 1.
            // OnShowToolbarPropertyChanged relies on that index, and it skips iOS, where index 1
            // is the measuring label instead.
            if (Device.RuntimePlatform != "iOS")
            {
                if (Device.RuntimePlatform == "UWP")
                {
                    Grid.SetRow(this.toolbarContainer.ToolbarGrid, 0);
                }
                else
                {
                    Grid.SetRow(this.toolbarContainer.ToolbarGrid, 1);
                }

                this.rteContainerGrid.Children.Add(this.toolbarContainer.ToolbarGrid);
            }

            // These two controls stay invisible and are only measured in OnMeasure: the label sets
            // the base height and the button sets the narrow width.
            this.dummyLabel = new Label() { Text = "RTE \n Rte \n Rte", FontSize = 12, IsVisible = false };
            this.dummyButton = new SfButton() { Text = Device.RuntimePlatform == "Android" ? "\xE70E".ToString() : "\xE70E".ToString(), FontFamily = Device.RuntimePlatform == "iOS" ? "Font Stepprogress icon" : Device.RuntimePlatform == "Android" ? "SfRTE_Font_Fabric.ttf#" : "ms-appx:///Syncfusion.SfRichTextEditor.XForms.UWP/Xamarin iOS uwp.ttf# Xamarin iOS uwp", FontSize = 20, IsVisible = false };

            if (Device.RuntimePlatform == "iOS")
            {
                this.dummyLabel.FontFamily = "TimesNewRomanPSMT";
                this.dummyLabel.FontSize = 15;
            }

            this.rteContainerGrid.Children.Add(this.dummyLabel);
            this.rteContainerGrid.Children.Add(this.dummyButton);

            this.rteContainerGrid.RowSpacing = 0;
            this.Content = this.rteContainerGrid;
            // These subscribe to the control's own Focused and Unfocused events, which
            // RaiseFocuseEvent and RaiseUnfocuseEvent invoke, so isFocused follows the editor
            // view.
            this.Focused += this.Editor_Focused;
            this.Unfocused += this.Editor_UnFocused;
            ThemeElement.InitializeThemeResources(this, "SfRichTextEditorTheme");
            ThemeElement.InitializeThemeResources(this, "SfPickerTheme");
            ThemeElement.InitializeThemeResources(this, "SfPopupLayoutTheme");
            ThemeElement.InitializeThemeResources(this, "SfComboBoxTheme");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets html string.
        /// </summary>
        /// <returns>The whole HTML string.</returns>
        public string GetHtmlString()
        {
            return this.HtmlString;
        }

        /// <summary>
        /// Gets selected text.
        /// </summary>
        /// <returns>The selected text string.</returns>
        public string GetSelectedText()
        {
            return this.SelectedText;
        }

        /// <summary>
        /// Gets raw string.
        /// </summary>
        /// <returns>Raw string that user typed.</returns>
        public string GetRawString()
        {
            return this.RawString;
        }
        #endregion
    }
}
