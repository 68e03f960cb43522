/*
 * Sizes the editor and keeps its toolbar in step with layout and flow direction. OnMeasure builds
 * a requested size from hidden measuring controls, the toolbar grid (or a fixed per-item estimate
 * on iOS), the height requests and, with AutoSize set to TextChanges, the content height.
 * OnSizeAllocated then records whether the allocated height differs from that request. A
 * flow-direction change rebuilds the toolbar and sends the right-to-left state to the native view.
 * GetHexString and FormatInputValue turn colors and plain text into the strings passed to the
 * native formatter.
 */
using System;
using System.Linq;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    public partial class SfRichTextEditor : ContentView
    {
        #region View

        #region variable initialization

        internal ImageInsertedEventArgs imageInsertedEventArgs;
        internal FontButtonClickedEventArgs fontEventArgs;

        /// <summary>
        /// This counter is raised on every read of DefaultBase64FontName, so successive reads give
        /// "defaultFont0", "defaultFont1" and so on.
        /// </summary>
        private int defaultFontCount = 0;

        /// <summary>
        /// Base64 of the first bytes of a TrueType or OpenType font: 0x00010000, "OTTO", "true" or "ttcf".
        /// </summary>
        private static readonly string[] FontDataStarts = { "AAEAA", "T1RUT", "dHJ1Z", "dHRjZ" };

        /// <summary>
        /// This field holds only the RightToLeft bit of the effective direction, so it is either
        /// RightToLeft or zero.
        /// </summary>
        internal Xamarin.Forms.EffectiveFlowDirection EffectiveFlowDirection;

        private SfToolbarContainer toolbarContainer;

        internal bool HaveMinimumHeight;

        internal Grid rteContainerGrid;

        /// <summary>
        /// This flag is set by Editor_Focused and Editor_UnFocused, and read through IsFocused and
        /// by Unfocus.
        /// </summary>
        internal bool isFocused;

        internal Label dummyLabel;

        internal SfButton dummyButton;

        private string urlString;

        private string titleText;

        /// <summary>
        /// This is the last height computed by OnMeasure. OnSizeAllocated compares it with the
        /// allocated height.
        /// </summary>
        private double standardHeight;

        private double standardWidth;

        /// <summary>
        /// Gets or sets the type of image. We can only insert png,jpg and jpeg type of image in SfRichTextEditor. Please do not change this property.
        /// </summary>
        internal string imageType = "png";

        /// <summary>
        /// Gets or sets the type of font. We can only insert ttf type style in SfRichTextEditor. Please do not change this property.
        /// </summary>
        internal string fontType = "ttf";

        private SfToolbarItemCollection tempCollection;

        /// <summary>
        /// This is the toolbar height from the last measure. When ShowToolbar is false, OnMeasure
        /// leaves it at its previous value.
        /// </summary>
        internal double toolbarHeight;

        private bool isThemeApplied;
        #endregion

        #region OnSizeAllocated and OnMeasure

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            this.standardHeight = 0;

            this.standardWidth = 0;

            double toolbarHeight = 0;

            var actualSize = new Size();

            var requestSize = this.dummyLabel.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;

            var buttonSize = this.dummyButton.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;

            if (Device.RuntimePlatform != "iOS")
            {
                actualSize = this.toolbarContainer.ToolbarGrid.Measure(double.PositiveInfinity, double.PositiveInfinity).Request;
            }

            // Setting width
            if (widthConstraint != double.PositiveInfinity)
            {
                // With a bounded width, the request is a narrow minimum of three button widths, or
                // 3 × 52 = 156 on iOS.
                if (Device.RuntimePlatform != "iOS")
                {
                    this.standardWidth = 3 * buttonSize.Width;
                }
                else
                {
                    this.standardWidth = 3 * 52;
                }
            }
            else
            {
                // With unbounded width, the request is the whole toolbar's width, measured on iOS
                // by MeasureToolBar.
                if (Device.RuntimePlatform != "iOS")
                {
                    this.standardWidth = actualSize.Width;
                }
                else
                {
                    this.standardWidth = this.MeasureToolBar();
                }
            }

            // Setting height
            if (this.MinimumHeightRequest > 0)
            {
                this.standardHeight = this.MinimumHeightRequest;
                if (this.SFRTEView.NativeObject != null)
                {
                    DependencyService.Get<IFormatter>().SetMinimumHeight(this.SFRTEView.NativeObject, this.MinimumHeightRequest);
                }
            }
            else
            {
                // Example: with no minimum height and a label measuring 45, the base height is 93.
                this.standardHeight = requestSize.Height + 48;
            }

            // non scrollable height
            if (this.AutoSize == AutoSizeOption.TextChanges && this.ContentHeight != 0)
            {
                // The content height wins only when it exceeds MinimumHeightRequest.
                if (this.ContentHeight > this.MinimumHeightRequest)
                {
                    this.standardHeight = this.ContentHeight;
                }
            }

            if (this.ShowToolbar)
            {
                if (Device.RuntimePlatform != "iOS")
                {
                    this.toolbarHeight = toolbarHeight = actualSize.Height;
                }
                else
                {
                    this.toolbarHeight = toolbarHeight = 56;
                }
            }

            // The local toolbarHeight stays 0 when the toolbar is hidden. Example: 93 + 50 for the
            // toolbar = 143, which a MaximumHeightRequest of 120 would cap to 120.
            this.standardHeight += toolbarHeight;
            if (this.standardHeight > this.MaximumHeightRequest)
            {
                this.standardHeight = this.MaximumHeightRequest;
            }

            return new SizeRequest(new Size(this.standardWidth, this.standardHeight));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Only integer parts are compared. A measured 143.6 against an allocated 143.2 counts
            // as equal and leaves HaveMinimumHeight false.
            if ((int)this.standardHeight != (int)height)
            {
                this.HaveMinimumHeight = true;
            }
            else
            {
                this.HaveMinimumHeight = false;
            }

            base.OnSizeAllocated(width, height);
            if (this.AutoSize == AutoSizeOption.TextChanges)
            {
                if (this.ShowToolbar)
                {
                    if (Device.RuntimePlatform != "iOS")
                    {
                        this.toolbarHeight = this.toolbarContainer.ToolbarGrid.Measure(double.PositiveInfinity, double.PositiveInfinity).Request.Height;
                    }
                    else
                    {
                        this.toolbarHeight = 56;
                    }
                }
            }
        }        

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == VisualElement.FlowDirectionProperty.PropertyName)
            {
                this.EffectiveFlowDirection = ((IVisualElementController)this).EffectiveFlowDirection & Xamarin.Forms.EffectiveFlowDirection.RightToLeft;

                // The rebuild and the RTL update run only when the toolbar already has items. The
                // rebuild always uses ToolbarOptions.All rather than the current ToolbarOptions
                // value.
                if (this.Toolbar.ToolbarItems.Count > 0)
                {
                    this.Toolbar.ToolbarItems.Clear();

                    this.ToolbarHelper.InitializeParentToolbar(ToolbarOptions.All,this.Toolbar);

                    this.toolbarContainer.SubToolbar.ToolbarItems.Clear();
                    if (this.EffectiveFlowDirection == Xamarin.Forms.EffectiveFlowDirection.RightToLeft)
                    {
                        this.EnableRTL(true);
                    }
                    else
                    {
                        this.EnableRTL(false);
                    }

                }
            }
        }

        #endregion

        #region Toolbar size
        private double MeasureToolBar()
        {
            var toolbarItems = this.Toolbar.ToolbarItems;

            var standardWidth = 0d;

            // Each item adds 4 plus 100 for "fontstyle" or 48 otherwise. Ten items with one
            // "fontstyle" give 10 × 4 + 100 + 9 × 48 = 572.
            foreach (var tItems in toolbarItems)
            {
                standardWidth += 4;
                if (tItems.Name == "fontstyle")
                {
                    standardWidth += 100;
                }
                else
                {
                    standardWidth += 48;
                }
            }

            return standardWidth;
        }        
        #endregion        

        #region Toolbar container

        internal SfToolbarContainer GetToolbarContainer()
        {
            return this.toolbarContainer;
        }
        #endregion

        #region SetTextColor
        internal void SetTextColor(Color color)
        {
            // This changes only the main toolbar's buttons, not the sub toolbar's. Equal colors
            // are skipped to avoid needless property changes.
            foreach (var item in this.Toolbar.ToolbarItems)
            {
                if (item.Button.TextColor != color)
                {
                    item.Button.TextColor = color;
                }
            }
        }        
        #endregion

        #region SetBackgroundColor
        internal void SetBackgroundColor(Color color)
        {
            foreach (var item in this.Toolbar.ToolbarItems)
            {
                if (item.Button.BackgroundColor != color)
                {
                    item.Button.BackgroundColor = color;
                }
            }
        }        
        #endregion
               
        #region GetHexString

        /// <summary>
        /// For getting the hexa value of color.
        /// </summary>
        internal string GetHexString(Color color)
        {
#pragma warning disable CA1305 // Specify IFormatProvider
            // Components in 0–1 are scaled by 255 and truncated, and alpha is dropped. Example:
            // (1, 0.5, 0) gives 255, 127, 0, which is "#FF7F00".
            return string.Format("#{0:X2}{1:X2}{2:X2}",
                  (int)(color.R * 255),
                  (int)(color.G * 255),
                  (int)(color.B * 255));
#pragma warning restore CA1305 // Specify IFormatProvider
        }
        #endregion

        #region FormatInputValue
        /// <summary>
        /// For converting the line breaks of the input into HTML line breaks.
        /// </summary>
        internal string FormatInputValue(string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                bool isContainsPattern = false;
                // The pair "\r\n" is replaced first so it becomes one break rather than two. The
                // reversed pair "\n\r" becomes two breaks.
                if (input.Contains("\r\n"))
                {
                    input = input.Replace("\r\n", "<br>");
                    isContainsPattern = true;
                }

                if (input.Contains("\n\r"))
                {
                    input = input.Replace("\n\r", "<br><br>");
                    isContainsPattern = true;
                }

                // These match a literal backslash followed by n or r, as typed text, not control
                // characters.
                if (input.Contains("\\n"))
                {
                    input = input.Replace("\\n", "<br>");
                    isContainsPattern = true;
                }

                if (input.Contains("\\r"))
                {
                    input = input.Replace("\\r", "<br>");
                    isContainsPattern = true;
                }

                if (input.Contains("\n"))
                {
                    input = input.Replace("\n", "<br>");
                    isContainsPattern = true;
                }

                if (input.Contains("\r"))
                {
                    input = input.Replace("\r", "<br>");
                    isContainsPattern = true;
                }

                if (isContainsPattern)
                {
                    // Converted text is wrapped in a paragraph unless it has both an opening html
                    // tag and "</html>". Example: "a\r\nb" becomes "<p>a<br>b</p>". Null, empty,
                    // or break-free input is returned unchanged.
                    if (!input.Contains("<html") || !input.Contains("</html>"))
                    {
                        input = "<p>" + input + "</p>";
                    }
                }
            }

            return input;
        }
        #endregion

        #region Invalidate
        /// <summary>
        /// For executing when anything of size has been changed in ContentView.
        /// </summary>
        internal void Invalidate()
        {
            // Invalidating the layout makes OnMeasure run again, so changed height limits take
            // effect.
            this.InvalidateLayout();
        }        

        #endregion
        #endregion
    }
}
