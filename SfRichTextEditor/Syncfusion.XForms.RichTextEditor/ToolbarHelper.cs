/*
 * Builds and drives the rich text editor's formatting toolbar. It creates toolbar items for the
 * enabled ToolbarOptions flags and routes each click to an editor command. It also reflects the
 * editor's reported formatting status back onto those items. A sub toolbar holds color swatches,
 * alignment buttons and link actions; it is built on demand and shows one ParentGroup at a time.
 * UWP uses combo boxes and desktop color grids in place of pickers and swatches. Handlers share
 * state such as toolbarParent, the lazily built pickers and popup, and the list of loaded fonts.
 */
namespace Syncfusion.XForms.RichTextEditor
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Syncfusion.Buttons.XForms;
    using Syncfusion.XForms.Primitives;
    using Syncfusion.XForms.RichTextEditor.Resources;
    using Xamarin.Forms;
    using System.Windows.Input;
    using System.Collections.Specialized;
    using Syncfusion.SfPicker.XForms;
    using Syncfusion.XForms.PopupLayout;

#pragma warning disable
    /// <summary>
    /// Keeps a reference to each toolbar control it creates, so click handlers and status updates
    /// can reach them. A control field stays null when its ToolbarOptions flag was not set or its
    /// platform branch was not taken. That is why nearly every method tests for null before
    /// touching a control.
    /// </summary>
    internal class ToolbarHelper
    {
        /// <summary>
        /// Plain glyph buttons. The left, center, right and justify buttons are set only when
        /// InitializeSubToolBarOnDemand first builds the sub toolbar. Undo and Redo exist only on
        /// UWP without a theme. The update methods skip any of these that are still null.
        /// </summary>
        private SfToolbarItem boldButton, italicButton, underlineButton, alignmentButton, increaseIndentButton, decreaseIndentButton,
                              clearFormatButton, bulletListButton, numberListButton, fontSizeButton, fontStyleButton, UndoButton, RedoButton,
                              hyperlinkButton, insertImageButton, fontFamilyButton, leftAlignmentButton, justifyAlignmentButton,
                              rightAlignmentButton, centerAlignmentButton;
        /// <summary>
        /// Icon font family used by every glyph button, chosen by platform. iOS and Android each
        /// get their own value, and every other platform, UWP included, falls through to the last
        /// string. The glyph codes set in the constructor depend on which font this selects.
        /// </summary>
        private string Font = Device.RuntimePlatform == Device.iOS ? "Font Stepprogress icon" : Device.RuntimePlatform == Device.Android ? "SfRTE_Font_Fabric.ttf#" : "ms-appx:///Syncfusion.SfRichTextEditor.XForms.UWP/V3 Font Xamarin iOS uwp.ttf# V3 Font Xamarin iOS uwp";
        /// <summary>
        /// UWP replacements for the font size, paragraph format, alignment and font family buttons.
        /// On other platforms they stay null, and CloseSubToolBarItems, CollapseComboBox and the
        /// drop-down handlers check for that before use.
        /// </summary>
        internal SfComboBoxExt fontSizeCombobox;
        internal SfComboBoxExt fontStylecombobox;
        internal SfComboBoxExt alignmentCombobox;
        internal SfComboBoxExt fontFamilyCombobox;
        /// <summary>
        /// Dialog pickers opened from the font size, paragraph format and font family buttons. Each
        /// is built on the first Android click of its button, with a footer from CreateFooterGrid,
        /// and then reused. Its footer and setup are therefore created only once.
        /// </summary>
        internal Syncfusion.SfPicker.XForms.SfPicker sizePicker;
        internal Syncfusion.SfPicker.XForms.SfPicker stylePicker;
        internal Syncfusion.SfPicker.XForms.SfPicker fontFamilyPicker;
        /// <summary>
        /// Light gray that CreatePickerStyle applies to unthemed picker borders and button
        /// backgrounds before overriding some of them.
        /// </summary>
        private readonly Color GRAY_COLOR = Color.FromHex("#FAFAFA");
        private readonly Color TEXT_COLOR = Color.FromHex("#DE333333");
        /// <summary>
        /// Not readonly: UpdateToolbar replaces it with the theme's ButtonToggleColor when a theme
        /// is applied. It colors checked toggle buttons and the background of color buttons that
        /// show a current color.
        /// </summary>
        private Color TOGGLE_COLOR = Color.FromRgb(227, 227, 227);
        /// <summary>
        /// Color buttons are SfButtonItemExt so their Border can be tinted with the current text or
        /// highlight color; UpdateFontColor and UpdateBackColor set that tint. closeButton uses the
        /// same type, and only its Border is placed into the sub toolbar grid.
        /// </summary>
        private SfButtonItemExt fontColorButton, backcolorButton, closeButton;
        private SfToolbar toolbar;
        private SfRichTextEditor richTextEditor;
        private SfToolbarContainer toolbarContainer;
        /// <summary>
        /// UWP palettes used instead of the swatch sub toolbar. Each is built on the first click of
        /// its color button and placed in row 1 of the editor's container grid. After that it is
        /// only toggled between visible and hidden.
        /// </summary>
        internal ColorGridForDesktop FontColorGrid, BackColorGrid;
        /// <summary>
        /// Popup for inserting or editing a link, built once by InitializeHyperlinkLayout and
        /// reused. Its body holds the URL and display text labels and entries.
        /// </summary>
        internal Syncfusion.XForms.PopupLayout.SfPopupLayout HyperlinkLayout;
        internal Syncfusion.XForms.PopupLayout.SfPopupLayout EditLinkLayout;
        /// <summary>
        /// Backing fields for HyperLinkTextEntry and HyperLinkUrlEntry. Read through those
        /// properties so the entries are created on first use.
        /// </summary>
        internal CustomEntry hyperLinkTextEntry;
        internal CustomEntry hyperLinkUrlEntry;
        /// <summary>
        /// Popup body and its two labels. They are created with the popup and recolored in
        /// HyperlinkButtonClicked when a theme is applied.
        /// </summary>
        internal StackLayout PopStack;
        internal Label Urllabel;
        internal Label DisplayTextLabel;
        /// <summary>
        /// Footer buttons of each picker, captured by CreateFooterGrid so ApplyThemeForPicker can
        /// recolor them. Each pair stays null until its picker's footer has been built.
        /// </summary>
        internal Button pickersizeSelectButton;
        internal Button pickersizeCancelButton;
        internal Button pickerFontstyleSelectButton;
        internal Button pickerFontstyleCancelButton;
        internal Button pickerFontFamilySelectButton;
        internal Button pickerFontFamilyCancelButton;
        /// <summary>
        /// Records which command opened the sub toolbar: FontColor, BgColor, Alignment or
        /// hyperlink. Colorbtn_Clicked and DefaultButton_Clicked test only for FontColor, so any
        /// other value makes a color click set the highlight.
        /// </summary>
        private string toolbarParent;
        /// <summary>
        /// Identifiers written to the Name of the matching items. They serve as keys and differ
        /// from the glyph text each button shows.
        /// </summary>
        private readonly string BOLD_ID = "bold";
        private readonly string ITALIC_ID = "italic";
        private readonly string UNDERLINE_ID = "underline";
        private readonly string FONTCOLOR_ID = "fontcolor";
        private readonly string BACKCOLOR_ID = "backcolor";
        private readonly string FONTSIZE_ID = "fontsize";
        private readonly string FONTSTYLE_ID = "fontstyle";
        private readonly string ALIGNMENT_ID = "alignment";
        private readonly string UNORDEREDLIST_ID = "unorderedlist";
        private readonly string ORDEREDLIST_ID = "orderedlist";
        private readonly string HYPERLINK_ID = "hyperlink";
        private readonly string INSERTIMAGE_ID = "insertimages";
        private readonly string FONTFAMILY_ID = "fontfamily";
        /// <summary>
        /// Font name to stream map last returned through FontButtonClickedEventArgs. Its keys fill
        /// the font picker or combo box, and its streams go to SetorApplyFont.
        /// </summary>
        internal Dictionary<string, Stream> fontFamilyStreamCollection;
        /// <summary>
        /// One-entry placeholder source for the UWP font family combo box, used until the font
        /// event supplies real names.
        /// </summary>
        private List<string> fontFamily;
        /// <summary>
        /// Names of fonts already registered through SetFont. SetorApplyFont checks it so each font
        /// stream is loaded at most once per name.
        /// </summary>
        internal List<string> installedFonts;

        // RTE Toolbar - Start
        private readonly string Bold;
        private readonly string Italic;
        private readonly string Underline;
        private readonly string Close;
        private readonly string FontColor;
        private readonly string BackColor;
        private readonly string LeftAlignment;
        private readonly string RightAlignment;
        private readonly string CenterAlignment;
        private readonly string Justify;
        private readonly string BulletList;
        private readonly string NumberList;
        private readonly string IncreaseIndent;
        private readonly string DecreaseIndent;
        private readonly string ClearFormat;
        /// <summary>
        /// Undo and Redo use one glyph on every platform, while the constructor picks the other
        /// glyphs per platform.
        /// </summary>
        private readonly string Undo = "\xE717";
        private readonly string Redo = "\xE718";
        private readonly string Hyperlink;
        private readonly string InsertImage;


        /// <summary>
        /// Stores the toolbar, editor and container that all later methods write to, then fills the
        /// glyph fields. No items are created here; InitializeParentToolbar does that after
        /// construction.
        /// </summary>
        internal ToolbarHelper(SfToolbar toolbar, SfRichTextEditor editor, SfToolbarContainer toolbarContainer)
        {
            this.toolbar = toolbar;
            this.richTextEditor = editor;
            this.toolbarContainer = toolbarContainer;

            // Android uses a different icon font (see Font), so each glyph has a separate code per
            // platform. The same code can mean different buttons across platforms: the Android
            // Bold code is the non-Android Justify code.
            Bold = Device.RuntimePlatform == Device.Android ? "\xE701" : "\xE703";
            Italic = Device.RuntimePlatform == Device.Android ? "\xE708" : "\xE709";
            Underline = Device.RuntimePlatform == Device.Android ? "\xE70D" : "\xE705";
            // Close uses one code on all platforms.
            Close = "\xE70E";
            FontColor = Device.RuntimePlatform == Device.Android ? "\xE70A" : "\xE707";
            BackColor = Device.RuntimePlatform == Device.Android ? "\xE70C" : "\xE702";
            LeftAlignment = Device.RuntimePlatform == Device.Android ? "\xE703" : "\xE704";
            RightAlignment = Device.RuntimePlatform == Device.Android ? "\xE707" : "\xE706";
            CenterAlignment = Device.RuntimePlatform == Device.Android ? "\xE705" : "\xE70C";
            Justify = Device.RuntimePlatform == Device.Android ? "\xE700" : "\xE701";

            BulletList = Device.RuntimePlatform == Device.Android ? "\xE706" : "\xE708";
            NumberList = Device.RuntimePlatform == Device.Android ? "\xE704" : "\xE70A";
            IncreaseIndent = Device.RuntimePlatform == Device.Android ? "\xE70F" : "\xE711";
            DecreaseIndent = Device.RuntimePlatform == Device.Android ? "\xE710" : "\xE70F";
            ClearFormat = Device.RuntimePlatform == Device.Android ? "\xE711" : "\xE710";


            Hyperlink = Device.RuntimePlatform == Device.Android ? "\xE709" : "\xE70B";
            InsertImage = Device.RuntimePlatform == Device.Android ? "\xE702" : "\xE700";
        }

        /// <summary>
        /// Created on first read, with the editor, placeholder and automation id set. The popup
        /// template, the status update path and InsertHyperlink therefore all use one entry
        /// instance. The setter replaces that instance, and later reads return the replacement.
        /// </summary>
        internal CustomEntry HyperLinkUrlEntry
        {
            get
            {
                if (hyperLinkUrlEntry == null)
                {
                    hyperLinkUrlEntry = new CustomEntry
                    {
                        RichTextEditor = this.richTextEditor,
                        Placeholder = RichTextEditorResourceManager.URLPlaceHolder,
                        AutomationId = RichTextEditorResourceManager.URLTextEntry
                    };
                }
                return hyperLinkUrlEntry;
            }
            set
            {
                this.hyperLinkUrlEntry = value;
            }
        }

        /// <summary>
        /// Same lazy pattern as HyperLinkUrlEntry, holding the link's display text.
        /// </summary>
        internal CustomEntry HyperLinkTextEntry
        {
            get
            {
                if (hyperLinkTextEntry == null)
                {
                    hyperLinkTextEntry = new CustomEntry()
                    {
                        RichTextEditor = this.richTextEditor,
                        Placeholder = RichTextEditorResourceManager.DisplayTextPlaceHolder,
                        AutomationId = RichTextEditorResourceManager.DisplayTextEntry
                    };

                }
                return hyperLinkTextEntry;
            }
            set { hyperLinkTextEntry = value; }
        }
        /// <summary>
        /// Written only by UpdateToolbar, and only while a theme is applied. Without a theme it
        /// keeps its last value.
        /// </summary>
        internal SfToolbarStatus CurrentToolbarStatus { get; set; }

        /// <summary>
        /// Creates the main toolbar items selected by toolbarOptionsValue and wires each one's
        /// click handler, automation id and, for most, Name. The creation helpers add items to
        /// this.toolbar themselves, so block order is the visible order for left-to-right flow. For
        /// right-to-left flow most helpers insert at index 0, which reverses the order. The UWP
        /// combo boxes are always appended. Most items start enabled or disabled according to
        /// ReadOnly.
        /// </summary>
        internal void InitializeParentToolbar(ToolbarOptions toolbarOptionsValue, SfToolbar toolbar)
        {
            // Example: with Bold | Italic only the first two blocks run; with ToolbarOptions.All
            // every block runs.
            if (CanCreateToolbarItem(ToolbarOptions.Bold, toolbarOptionsValue))
            {
                boldButton = CreateToolbarItem(Bold, "Text");
                AutomationProperties.SetIsInAccessibleTree(boldButton.Button, true);
                this.boldButton.Button.AutomationId = RTEResources.Sfrte_boldbutton;
                boldButton.Clicked += BoldButton_Clicked;
                boldButton.Name = BOLD_ID;
                // Bold, italic, underline and the two list buttons get checkable visual states, so
                // UpdateToolbarItem can show them as toggled. The other buttons get no such states
                // here.
                ApplyVSMToButton(this.boldButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.Italic, toolbarOptionsValue))
            {
                italicButton = CreateToolbarItem(Italic, "Text");
                AutomationProperties.SetIsInAccessibleTree(italicButton.Button, true);
                this.italicButton.Button.AutomationId = RTEResources.Sfrte_italicbutton;
                italicButton.Clicked += ItalicButton_Clicked;
                italicButton.Name = ITALIC_ID;
                ApplyVSMToButton(this.italicButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.Underline, toolbarOptionsValue))
            {
                underlineButton = CreateToolbarItem(Underline, "Text");
                AutomationProperties.SetIsInAccessibleTree(underlineButton.Button, true);
                this.underlineButton.Button.AutomationId = RTEResources.Sfrte_underlinebutton;
                underlineButton.Clicked += UnderlineButton_Clicked;
                underlineButton.Name = UNDERLINE_ID;
                ApplyVSMToButton(this.underlineButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.FontColor, toolbarOptionsValue))
            {
                // Color buttons get a larger glyph and a separate Border, through
                // CreateColorbutton, instead of checkable states.
                fontColorButton = CreateColorbutton(FontColor, "Color");
                AutomationProperties.SetIsInAccessibleTree(fontColorButton.Button, true);
                this.fontColorButton.Button.AutomationId = RTEResources.Sfrte_fontcolorbutton;
                fontColorButton.Clicked += FontColorButton_Clicked;
                fontColorButton.Name = FONTCOLOR_ID;
                // Despite its name, DisableButton enables the button when the editor is editable
                // and disables it when read-only.
                this.DisableButton(fontColorButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.HighlightColor, toolbarOptionsValue))
            {
                backcolorButton = CreateColorbutton(BackColor, "Color");
                AutomationProperties.SetIsInAccessibleTree(backcolorButton.Button, true);
                this.backcolorButton.Button.AutomationId = RTEResources.Sfrte_backcolorbutton;
                backcolorButton.GroupName = "Color";
                backcolorButton.Clicked += BackcolorButton_Clicked;
                backcolorButton.Name = BACKCOLOR_ID;
                this.DisableButton(backcolorButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.FontSize, toolbarOptionsValue))
            {
                // UWP gets a combo box that applies the size on selection; other platforms get a
                // button that opens a picker. Name is set on whichever control was built, and the
                // other stays null.
                if (Device.RuntimePlatform != "UWP")
                {
                    this.CreateFontSizeItem();
                    fontSizeButton.Name = FONTSIZE_ID;
                }
                else
                {
                    this.CreateFontSizeItemforUWP();
                    fontSizeCombobox.Name = FONTSIZE_ID;
                }
            }
            if (CanCreateToolbarItem(ToolbarOptions.Font, toolbarOptionsValue))
            {
                if (Device.RuntimePlatform != "UWP")
                {
                    this.CreateFontFamilyPicker();
                    fontFamilyButton.Name = FONTFAMILY_ID;
                }
                else
                {
                    this.CreateFontFamilyItemforUWP();
                    fontFamilyCombobox.Name = FONTFAMILY_ID;
                }
            }
            if (CanCreateToolbarItem(ToolbarOptions.ParagraphFormat, toolbarOptionsValue))
            {
                if (Device.RuntimePlatform != "UWP")
                {
                    this.CreateFontStylesItem();
                    fontStyleButton.Name = FONTSTYLE_ID;
                }
                else
                {
                    this.CreateFontStyleItemforUWP();
                    fontStylecombobox.Name = FONTSTYLE_ID;
                }
            }
            if (CanCreateToolbarItem(ToolbarOptions.BulletList, toolbarOptionsValue))
            {
                bulletListButton = CreateToolbarItem(BulletList, "List");
                AutomationProperties.SetIsInAccessibleTree(bulletListButton.Button, true);
                this.bulletListButton.Button.AutomationId = RTEResources.Sfrte_bulletlistbutton;
                bulletListButton.Clicked += BulletListButton_Clicked;
                bulletListButton.Name = UNORDEREDLIST_ID;
                this.ApplyVSMToButton(this.bulletListButton.Button);

            }
            if (CanCreateToolbarItem(ToolbarOptions.NumberList, toolbarOptionsValue))
            {
                numberListButton = CreateToolbarItem(NumberList, "List");
                AutomationProperties.SetIsInAccessibleTree(numberListButton.Button, true);
                this.numberListButton.Button.AutomationId = RTEResources.Sfrte_numberlistbutton;
                numberListButton.Clicked += NumberedListButton_Clicked;
                numberListButton.Name = ORDEREDLIST_ID;
                this.ApplyVSMToButton(this.numberListButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.Alignment, toolbarOptionsValue))
            {
                // Outside UWP the alignment button opens the align group of the sub toolbar and
                // shows the current alignment glyph. On UWP a combo box lists the four alignments
                // directly and gets no Name.
                if (Device.RuntimePlatform != "UWP")
                {
                    alignmentButton = CreateToolbarItem(this.LeftAlignment, "Alignment");
                    AutomationProperties.SetIsInAccessibleTree(alignmentButton.Button, true);
                    this.alignmentButton.Button.AutomationId = RTEResources.Sfrte_alignmentbutton;
                    alignmentButton.Clicked += Alignment_Clicked;
                    alignmentButton.Name = ALIGNMENT_ID;
                    alignmentButton.GroupName = "Alignment";
                    this.DisableButton(alignmentButton.Button);
                }
                else
                {
                    this.CreateFontAlignmentItem();
                }

            }
            // The indent and clear format buttons get no Name and no checkable states.
            if (CanCreateToolbarItem(ToolbarOptions.IncreaseIndent, toolbarOptionsValue))
            {
                increaseIndentButton = CreateToolbarItem(IncreaseIndent, "Indent");
                AutomationProperties.SetIsInAccessibleTree(increaseIndentButton.Button, true);
                this.increaseIndentButton.Button.AutomationId = RTEResources.Sfrte_increaseindentbutton;
                increaseIndentButton.Clicked += IncreaseIndentButton_Clicked;
                this.DisableButton(increaseIndentButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.DecreaseIndent, toolbarOptionsValue))
            {
                decreaseIndentButton = CreateToolbarItem(DecreaseIndent, "Indent");
                AutomationProperties.SetIsInAccessibleTree(decreaseIndentButton.Button, true);
                this.decreaseIndentButton.Button.AutomationId = RTEResources.Sfrte_decreaseindentbutton;
                decreaseIndentButton.Clicked += DecreaseIndentButton_Clicked;
                this.DisableButton(decreaseIndentButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.InsertImage, toolbarOptionsValue))
            {
                // Built inline rather than through CreateToolbarItem, but with the same font,
                // size, text color and flow-direction placement.
                insertImageButton = new SfToolbarItem(richTextEditor) { Text = this.InsertImage };
                insertImageButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                insertImageButton.Button.FontFamily = this.Font;
                insertImageButton.Button.FontSize = 18;
                insertImageButton.GroupName = "InsertImage";
                AutomationProperties.SetIsInAccessibleTree(insertImageButton.Button, true);
                this.insertImageButton.Button.AutomationId = RTEResources.Sfrte_insertimagebutton;
                insertImageButton.Clicked += InsertImageButton_Clicked;
                if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                {
                    this.toolbar.ToolbarItems.Add(insertImageButton);
                }
                else
                {
                    this.toolbar.ToolbarItems.Insert(0, insertImageButton);
                }
                this.DisableButton(insertImageButton.Button);
                insertImageButton.Name = INSERTIMAGE_ID;
            }
            if (CanCreateToolbarItem(ToolbarOptions.Hyperlink, toolbarOptionsValue))
            {
                hyperlinkButton = CreateToolbarItem(Hyperlink, "Hyperlink");
                hyperlinkButton.Name = HYPERLINK_ID;
                AutomationProperties.SetIsInAccessibleTree(hyperlinkButton.Button, true);
                this.hyperlinkButton.Button.AutomationId = RTEResources.Sfrte_hyperlinkbutton;
                hyperlinkButton.Clicked += HyperlinkButton_Clicked;
                this.DisableButton(hyperlinkButton.Button);
            }
            if (CanCreateToolbarItem(ToolbarOptions.ClearFormat, toolbarOptionsValue))
            {
                clearFormatButton = CreateToolbarItem(ClearFormat, "Clear");
                AutomationProperties.SetIsInAccessibleTree(clearFormatButton.Button, true);
                this.clearFormatButton.Button.AutomationId = RTEResources.Sfrte_clearformattbutton;
                clearFormatButton.Clicked += ClearFormatButton_Clicked;
                this.DisableButton(clearFormatButton.Button);
            }
            // Undo and Redo exist only on UWP when no theme is applied. They start disabled with
            // the gray read-only look. UpdateUndoRedoStatus enables them when the editor reports
            // EnableUndo or EnableRedo.
            if (Device.RuntimePlatform == "UWP")
            {
                if (CanCreateToolbarItem(ToolbarOptions.Undo, toolbarOptionsValue) && !richTextEditor.IsThemeApplied)
                {
                    UndoButton = CreateToolbarItem(Undo, "UndoRedo");
                    UndoButton.Clicked += UndoButton_Clicked;
                    UndoButton.Button.IsEnabled = false;
                    UndoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    UndoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    UndoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
                if (CanCreateToolbarItem(ToolbarOptions.Redo, toolbarOptionsValue) && !richTextEditor.IsThemeApplied)
                {
                    RedoButton = CreateToolbarItem(Redo, "UndoRedo");
                    RedoButton.Clicked += RedoButton_Clicked;
                    RedoButton.Button.IsEnabled = false;
                    RedoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    RedoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    RedoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
            }
        }

        #region HyperLink

        /// <summary>
        /// Adds the three link actions to the sub toolbar in the order open, edit, remove. All
        /// carry ParentGroup hyperlink, so ShowToolbarItems shows them together and hides them
        /// whenever another group is shown.
        /// </summary>
        private void InitializeHyperlinkToolbar(SfToolbarItemCollection items)
        {
            items.Add(CreateOpenBrowserButton());
            items.Add(CreateEditHyperlinkButton());
            items.Add(CreateRemoveHyperlinkButton());
        }

        /// <summary>
        /// Builds the sub toolbar item that opens the current link through OpenLink.
        /// </summary>
        private SfToolbarItem CreateOpenBrowserButton()
        {
            var openBrowserItems = new SfToolbarItem(this.richTextEditor);
            openBrowserItems.Clicked += OpenBrowserItem_Clicked;
            openBrowserItems.Button.Text = "\xE719";
            AutomationProperties.SetIsInAccessibleTree(openBrowserItems.Button, true);
            openBrowserItems.Button.AutomationId = "OpenBrowser";
            openBrowserItems.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(openBrowserItems);
            return openBrowserItems;
        }

        /// <summary>
        /// Does nothing when the editor reports no URL, so an empty link never reaches OpenLink.
        /// </summary>
        private void OpenBrowserItem_Clicked(object sender, EventArgs e)
        {
            if (!(string.IsNullOrEmpty(this.richTextEditor.URLString)))
            {
                this.OpenLink(this.richTextEditor.URLString);
            }
        }

        internal void OpenLink(string url)
        {
            var urlString = new System.Text.StringBuilder(url);
            var t = string.Empty;
            // Only texts longer than eight characters are scanned. A shorter one, such as abc.net,
            // leaves t empty and receives the prefix.
            if (urlString.Length > 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    t = t + urlString[i];
                    if (t == "http://")
                    {
                        break;
                    }
                }
            }
            if ((t == "http://" || t == "https://"))
            {
                Device.OpenUri(new Uri(url));
            }
            else
            {
                Device.OpenUri(new Uri("http://" + url));
            }
        }

        /// <summary>
        /// Builds the sub toolbar item that reopens the link popup to edit the current link.
        /// </summary>
        private SfToolbarItem CreateEditHyperlinkButton()
        {
            var editHyperlinkButton = new SfToolbarItem(richTextEditor);
            editHyperlinkButton.Clicked += EditHyperlinkButton_Clicked;
            editHyperlinkButton.Button.Text = "\xE71B";
            AutomationProperties.SetIsInAccessibleTree(editHyperlinkButton.Button, true);
            editHyperlinkButton.Button.AutomationId = "EditHyperlink";
            editHyperlinkButton.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(editHyperlinkButton);
            return editHyperlinkButton;
        }

        /// <summary>
        /// Shows the popup in edit mode, pre-filled with the current URL. The UPDATE caption routes
        /// the popup's confirm action to EditHyperlink, because InsertHyperlink inserts only when
        /// the caption contains INSERT. HyperlinkLayout_Opened may still replace the title and
        /// caption with resource strings when both URL and title text are present.
        /// </summary>
        private void EditHyperlinkButton_Clicked(object sender, EventArgs e)
        {
            InitializeHyperlinkLayout();
            HyperlinkLayout.PopupView.HeaderTitle = "Edit Link";
            HyperlinkLayout.PopupView.DeclineButtonText = "UPDATE";
            HyperLinkUrlEntry.Text = richTextEditor.URLString;
            this.HyperlinkLayout.Show(false);
        }

        /// <summary>
        /// Builds the sub toolbar item that asks the editor to remove the current link.
        /// </summary>
        private SfToolbarItem CreateRemoveHyperlinkButton()
        {
            var removeHyperlinkButton = new SfToolbarItem(richTextEditor);
            removeHyperlinkButton.Clicked += RemoveHyperlinkItem_Clicked;
            removeHyperlinkButton.Button.Text = "\xE71A";
            AutomationProperties.SetIsInAccessibleTree(removeHyperlinkButton.Button, true);
            removeHyperlinkButton.Button.AutomationId = "RemoveHyperlink";
            removeHyperlinkButton.ParentGroup = "hyperlink";
            this.CreateHyperlinkButton(removeHyperlinkButton);
            return removeHyperlinkButton;
        }

        private void RemoveHyperlinkItem_Clicked(object sender, EventArgs e)
        {
            richTextEditor.RemoveHyperlink();
        }

        /// <summary>
        /// Applies the shared look of the link action buttons. On UWP it also adds padding and lets
        /// the button fill the bar's height.
        /// </summary>
        private void CreateHyperlinkButton(SfToolbarItem hyperlinkItem)
        {
            hyperlinkItem.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            hyperlinkItem.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            hyperlinkItem.Button.FontFamily = this.Font;
            hyperlinkItem.Button.FontSize = 18;
            if(Device.RuntimePlatform=="UWP")
            {
                hyperlinkItem.Button.Padding = new Thickness(10, 10, 10, 10);
                hyperlinkItem.Button.VerticalOptions = LayoutOptions.FillAndExpand;
            }
        }

        /// <summary>
        /// Sets the popup's title, caption and fields on opening, in three cases. If URL and title
        /// text are both present, both entries are filled and edit wording is used. If only display
        /// text is present, for example from the selection, it is kept and insert wording is used.
        /// Otherwise both entries are cleared and insert wording is used.
        /// </summary>
        private void HyperlinkLayout_Opened(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(richTextEditor.URLString) && !string.IsNullOrEmpty(richTextEditor.TitleText))
            {
                this.HyperLinkTextEntry.Text = richTextEditor.TitleText;
                this.HyperLinkUrlEntry.Text = richTextEditor.URLString;
                this.HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.EditInsertLinkTitle;
                this.HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Update;
            }
            else if (!string.IsNullOrEmpty(HyperLinkTextEntry.Text))
            {
                HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
            }
            else
            {
                HyperLinkTextEntry.Text = HyperLinkUrlEntry.Text = string.Empty;
                HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
            }
        }

        /// <summary>
        /// Clears both entries and the editor's stored link title and URL when the popup closes,
        /// then hides the sub toolbar. The next open therefore starts from whatever the editor
        /// reports then.
        /// </summary>
        private void HyperlinkLayout_Closed(object sender, EventArgs e)
        {
            HyperLinkUrlEntry.Text = HyperLinkTextEntry.Text = string.Empty;
            richTextEditor.TitleText = richTextEditor.URLString = string.Empty;
            this.toolbarContainer.HideSubToolbar();
        }
        #endregion HyperLink

        /// <summary>
        /// Undo and Redo handlers forward to the editor; UpdateUndoRedoStatus manages their enabled
        /// state.
        /// </summary>
        private void RedoButton_Clicked(object sender, EventArgs e)
        {

            richTextEditor.Redo();
        }

        private void UndoButton_Clicked(object sender, EventArgs e)
        {
            richTextEditor.Undo();
        }

        #region ColorGrid

        /// <summary>
        /// Builds the UWP text color palette from a 6 by 10 color table passed to
        /// ColorGridForDesktop along with this helper. It is added to the editor's container grid
        /// and starts hidden.
        /// </summary>
        private void InitializeFontColorGrid()
        {
            var colors = new Color[,]{
                {Color.FromHex("#FEFEFE"),Color.FromHex("#030000"),Color.FromHex("#E9E7EA"),Color.FromHex("#465467"),Color.FromHex("#4770C0"),Color.FromHex("#F57E2B"),Color.FromHex("#A1A7A8"),Color.FromHex("#FCBF03"),Color.FromHex("#70A944"),Color.FromHex("#FD0100")
                },{Color.FromHex("#F3F3F3"),Color.FromHex("#7F7F7F"),Color.FromHex("#CDCBCE"),Color.FromHex("#D6DDE3"),Color.FromHex("#DCDFF1"),Color.FromHex("#EDE8DF"),Color.FromHex("#F4EBE7"),Color.FromHex("#F8F2DF"),Color.FromHex("#E0ECE0"),Color.FromHex("#F6CBC3")
                },{Color.FromHex("#D9D9D9"),Color.FromHex("#595959"),Color.FromHex("#B1ADAA"),Color.FromHex("#ADB9CB"),Color.FromHex("#B2C4E5"),Color.FromHex("#F8C9AC"),Color.FromHex("#E1DAD6"),Color.FromHex("#FCE69E"),Color.FromHex("#C6E0B1"),Color.FromHex("#FD7A85")
                },{Color.FromHex("#BFBFBF"),Color.FromHex("#3F3F3F"),Color.FromHex("#747071"),Color.FromHex("#8298B7"),Color.FromHex("#8FACDC"),Color.FromHex("#FCB17F"),Color.FromHex("#D0C8BE"),Color.FromHex("#FADD66"),Color.FromHex("#ABD08C"),Color.FromHex("#FE3437")
                },{Color.FromHex("#A5A5A5"),Color.FromHex("#262626"),Color.FromHex("#3C3734"),Color.FromHex("#343D50"),Color.FromHex("#2B599D"),Color.FromHex("#CE5707"),Color.FromHex("#7E7B78"),Color.FromHex("#BB9002"),Color.FromHex("#538138"),Color.FromHex("#B50305")
                },{Color.FromHex("#7E7E7E"),Color.FromHex("#0D0D0D"),Color.FromHex("#141213"),Color.FromHex("#282A36"),Color.FromHex("#22396A"),Color.FromHex("#7F3E11"),Color.FromHex("#545156"),Color.FromHex("#7A5F05"),Color.FromHex("#325924"),  Color.FromHex("#630500")}};
            FontColorGrid = new ColorGridForDesktop(colors, this);
            // The 160 left margin positions this palette; the highlight palette uses 200. Both sit
            // in row 1 of the container grid.
            FontColorGrid.Margin = new Thickness(160, 0, 0, 0);
            FontColorGrid.HorizontalOptions = LayoutOptions.Start;
            this.richTextEditor.rteContainerGrid.Children.Add(FontColorGrid);
            Grid.SetRow(FontColorGrid, 1);
            FontColorGrid.IsVisible = false;

        }

        /// <summary>
        /// Builds the UWP highlight palette from the same 6 by 10 table as the text color palette.
        /// Only its margin and the field it fills differ.
        /// </summary>
        private void InitializeHighlightColorGrid()
        {
            var colors = new Color[,]{
                {Color.FromHex("#FEFEFE"),Color.FromHex("#030000"),Color.FromHex("#E9E7EA"),Color.FromHex("#465467"),Color.FromHex("#4770C0"),Color.FromHex("#F57E2B"),Color.FromHex("#A1A7A8"),Color.FromHex("#FCBF03"),Color.FromHex("#70A944"),Color.FromHex("#FD0100")
                },{Color.FromHex("#F3F3F3"),Color.FromHex("#7F7F7F"),Color.FromHex("#CDCBCE"),Color.FromHex("#D6DDE3"),Color.FromHex("#DCDFF1"),Color.FromHex("#EDE8DF"),Color.FromHex("#F4EBE7"),Color.FromHex("#F8F2DF"),Color.FromHex("#E0ECE0"),Color.FromHex("#F6CBC3")
                },{Color.FromHex("#D9D9D9"),Color.FromHex("#595959"),Color.FromHex("#B1ADAA"),Color.FromHex("#ADB9CB"),Color.FromHex("#B2C4E5"),Color.FromHex("#F8C9AC"),Color.FromHex("#E1DAD6"),Color.FromHex("#FCE69E"),Color.FromHex("#C6E0B1"),Color.FromHex("#FD7A85")
                },{Color.FromHex("#BFBFBF"),Color.FromHex("#3F3F3F"),Color.FromHex("#747071"),Color.FromHex("#8298B7"),Color.FromHex("#8FACDC"),Color.FromHex("#FCB17F"),Color.FromHex("#D0C8BE"),Color.FromHex("#FADD66"),Color.FromHex("#ABD08C"),Color.FromHex("#FE3437")
                },{Color.FromHex("#A5A5A5"),Color.FromHex("#262626"),Color.FromHex("#3C3734"),Color.FromHex("#343D50"),Color.FromHex("#2B599D"),Color.FromHex("#CE5707"),Color.FromHex("#7E7B78"),Color.FromHex("#BB9002"),Color.FromHex("#538138"),Color.FromHex("#B50305")
                },{Color.FromHex("#7E7E7E"),Color.FromHex("#0D0D0D"),Color.FromHex("#141213"),Color.FromHex("#282A36"),Color.FromHex("#22396A"),Color.FromHex("#7F3E11"),Color.FromHex("#545156"),Color.FromHex("#7A5F05"),Color.FromHex("#325924"),  Color.FromHex("#630500")}};
            BackColorGrid = new ColorGridForDesktop(colors, this)
            {
                Margin = new Thickness(200, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start
            };
            this.richTextEditor.rteContainerGrid.Children.Add(BackColorGrid);
            Grid.SetRow(BackColorGrid, 1);
            // Starts hidden; BackcolorButton_Clicked makes it visible right after building it.
            BackColorGrid.IsVisible = false;
        }

        /// <summary>
        /// On UWP, hides both palettes and closes the size, paragraph format and alignment
        /// drop-downs, skipping any that do not exist. On other platforms it does nothing.
        /// </summary>
        internal void CloseSubToolBarItems()
        {
            if (Device.RuntimePlatform == "UWP")
            {
                if (FontColorGrid != null)
                    FontColorGrid.IsVisible = false;
                if (BackColorGrid != null)
                    BackColorGrid.IsVisible = false;
                if (this.fontSizeCombobox != null)
                    this.fontSizeCombobox.ComboBox.IsDropDownOpen = false;
                if (this.fontStylecombobox != null)
                    this.fontStylecombobox.ComboBox.IsDropDownOpen = false;
                if (this.alignmentCombobox != null)
                    this.alignmentCombobox.ComboBox.IsDropDownOpen = false;
            }
        }

        #endregion ColorGrid

        #region subToolbar

        /// <summary>
        /// Creates the close button and puts its Border in column 1 of the sub toolbar grid,
        /// outside the sub toolbar's item collection. ShowToolbarItems therefore never hides it
        /// while the grid is shown. Font size is 24 on UWP and 18 elsewhere.
        /// </summary>
        private void CreateCloseButton()
        {
            closeButton = new SfButtonItemExt(this.richTextEditor);
            closeButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            closeButton.Border.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            closeButton.Button.Text = Close;
            closeButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            closeButton.Button.FontFamily = this.Font;
            if (Device.RuntimePlatform == "UWP")
            {
                closeButton.Button.FontSize = 24;
            }
            else
            {
                closeButton.Button.FontSize = 18;
            }
            closeButton.Border.Margin = new Thickness(2, 0, 2, 0);

            closeButton.Clicked += CloseSubToolBar_Clicked;
            Grid.SetColumn(closeButton.Border, 1);
            this.toolbarContainer.SubToolbarGrid.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            this.toolbarContainer.SubToolbarGrid.Children.Add(closeButton.Border);
        }

        /// <summary>
        /// Resets the color chosen by toolbarParent: black text when the sub toolbar was opened for
        /// FontColor, otherwise the #FFFFFE highlight. UpdateBackColor treats #FFFFFE as no
        /// highlight. Then it hides the sub toolbar.
        /// </summary>
        private void DefaultButton_Clicked(object sender, EventArgs e)
        {
            if (toolbarParent == "FontColor")
            {
                richTextEditor.SetFontColor("#000000");

            }
            else
            {
                richTextEditor.SetHighlightColor("#FFFFFE");
            }
            this.toolbarContainer.HideSubToolbar();
        }

        /// <summary>
        /// Close button handler; the container does the hiding.
        /// </summary>
        private void CloseSubToolBar_Clicked(object sender, EventArgs e)
        {
            this.toolbarContainer.HideSubToolbar();
        }


        #endregion SubToolbar

        #region private methods

        /// <summary>
        /// Tests whether one option flag is enabled in the user's flags. Example: with userOptions
        /// Bold | Italic, Bold ANDs to nonzero and yields true. Underline ANDs to zero, and
        /// userOptions is not All, so it yields false.
        /// </summary>
        private bool CanCreateToolbarItem(ToolbarOptions existOptions, ToolbarOptions userOptions)
        {
            return ((userOptions & existOptions) != 0) || (userOptions == ToolbarOptions.All);
        }

        /// <summary>
        /// Builds the paragraph format labels. The ParagraphFormat enum names only size the list;
        /// the first seven are overwritten with localized labels: Heading1 to Heading4, Code,
        /// Quotation, Paragraph. The enum must have at least seven names, or the indexing throws.
        /// Paragraph at index 6 is why the UWP combo box starts at SelectedIndex 6.
        /// </summary>
        private List<string> InitializeHeadingStyle()
        {
            var styleList = Enum.GetNames(typeof(ParagraphFormat)).ToList();
            styleList[0] = RichTextEditorResourceManager.Heading1;
            styleList[1] = RichTextEditorResourceManager.Heading2;
            styleList[2] = RichTextEditorResourceManager.Heading3;
            styleList[3] = RichTextEditorResourceManager.Heading4;
            styleList[4] = RichTextEditorResourceManager.Code;
            styleList[5] = RichTextEditorResourceManager.Quotation;
            styleList[6] = RichTextEditorResourceManager.Paragraph;
            return styleList;
        }

        /// <summary>
        /// Fixed size choices in points. 12 sits at index 2, matching the default button text and
        /// the UWP combo box's SelectedIndex of 2.
        /// </summary>
        private List<string> InitializeFontSize()
        {
            var sizeList = new List<string>()
            {
                "8",
                "10",
                "12",
                "14",
                "18",
                "24",
                "36"
            };
            return sizeList;
        }

        /// <summary>
        /// Creates the non-UWP font size button showing 12; clicking it opens the size picker.
        /// </summary>
        private void CreateFontSizeItem()
        {
            fontSizeButton = new SfToolbarItem(richTextEditor) { Text = "12" };
            fontSizeButton.GroupName = "Size";
            this.CreatePickerButtonStyle(fontSizeButton);
            AutomationProperties.SetIsInAccessibleTree(fontSizeButton.Button, true);
            this.fontSizeButton.Button.AutomationId = RTEResources.Sfrte_fontsizebutton;
            fontSizeButton.Clicked += FontSizeButton_Clicked;
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                this.toolbar.ToolbarItems.Add(fontSizeButton);
            }
            else
            {
                this.toolbar.ToolbarItems.Insert(0, fontSizeButton);
            }
            this.DisableButton(fontSizeButton.Button);
        }

        /// <summary>
        /// Builds a picker footer with a separator row and Cancel and Select buttons. pickerName
        /// picks the Select handler and the field pair that stores the buttons. fontsize maps to
        /// FontSize_Changed, FONT STYLE to FontStyle_SelectionChanged, and any other name to
        /// ApplyFontFamily.
        /// </summary>
        private Grid CreateFooterGrid(string pickerName)
        {
            var footerGrid = new Grid();
            footerGrid.Padding = new Thickness(0f);
            footerGrid.Margin = new Thickness(0);
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            // Row 0 is a 0.5-unit absolute line spanning both columns; row 1 sizes to the buttons.
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Absolute) });
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            footerGrid.RowSpacing = 0f;
            var line = new Label()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(line, 0);
            Grid.SetColumnSpan(line, 2);
            Grid.SetRow(line, 0);
            footerGrid.Children.Add(line);

            var cancelButton = new Button()
            {
                Text = RichTextEditorResourceManager.Cancel,
                Padding = new Thickness(0f),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(cancelButton, 0);
            Grid.SetRow(cancelButton, 1);
            footerGrid.Children.Add(cancelButton);

            var selectButton = new Button()
            {
                Text = RichTextEditorResourceManager.Select,
                Padding = new Thickness(0f),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(selectButton, 1);
            Grid.SetRow(selectButton, 1);
            footerGrid.Children.Add(selectButton);
            // Without a theme the footer gets fixed colors here. With a theme, ApplyThemeForPicker
            // colors it each time the picker is opened.
            if (!richTextEditor.IsThemeApplied)
            {
                line.BackgroundColor = Color.LightGray;
                cancelButton.TextColor = Color.FromHex("#046EE4");
                selectButton.TextColor = Color.FromHex("#046EE4");
                cancelButton.BackgroundColor = Color.FromHex("#FFFFFF");
                selectButton.BackgroundColor = Color.FromHex("#FFFFFF");
            }
            if (pickerName == "fontsize")
            {
                selectButton.Clicked += FontSize_Changed;
                this.pickersizeCancelButton = cancelButton;
                this.pickersizeSelectButton = selectButton;
            }
            else if (pickerName == "FONT STYLE")
            {
                selectButton.Clicked += FontStyle_SelectionChanged;
                this.pickerFontstyleCancelButton = cancelButton;
                this.pickerFontstyleSelectButton = selectButton;
            }
            else
            {
                selectButton.Clicked += ApplyFontFamily;
                this.pickerFontFamilyCancelButton = cancelButton;
                this.pickerFontFamilySelectButton = selectButton;
            }
            // All pickers share Cancel_Clicked, which closes whichever picker is open.
            cancelButton.Clicked += Cancel_Clicked;
            return footerGrid;
        }

        /// <summary>
        /// Toggles the font size picker, preselected with the size shown on the button. On Android
        /// it first preserves and reselects the editor's range and builds the picker on first use.
        /// </summary>
        private void FontSizeButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                this.richTextEditor.PreserveRange();
                this.richTextEditor.SelectRange();
                if (sizePicker == null)
                {
                    this.sizePicker = new Syncfusion.SfPicker.XForms.SfPicker();
                    sizePicker.HeaderText = RichTextEditorResourceManager.FontSizeTitle;
                    sizePicker.ShowFooter = true;
                    sizePicker.FooterView = this.CreateFooterGrid("fontsize");
                    this.CreatePickerStyle(sizePicker);
                    sizePicker.ItemsSource = InitializeFontSize();
                }
            }
            // The selection follows the button text, which UpdateFontSize keeps in step with the
            // editor's status.
            sizePicker.SelectedItem = fontSizeButton.Text;
            // Toggles rather than opens, so a second click closes the picker.
            sizePicker.IsOpen = !sizePicker.IsOpen;
            this.ApplyThemeForPicker(sizePicker, pickersizeCancelButton, pickersizeSelectButton);
        }

        /// <summary>
        /// With a theme, recolors the picker and its footer from the toolbar background and
        /// selection color. The buttons are skipped when either is null. Without a theme nothing
        /// changes.
        /// </summary>
        private void ApplyThemeForPicker(Syncfusion.SfPicker.XForms.SfPicker picker, Button cancelButton, Button selectButton)
        {
            if (this.richTextEditor.IsThemeApplied)
            {
                var backgroundColor = this.richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                var selectionColor = this.richTextEditor.ToolbarSettings.ColorButtonSelectionColor;
                picker.FooterView.BackgroundColor = backgroundColor;
                picker.BackgroundColor = backgroundColor;
                if (cancelButton != null && selectButton != null)
                {
                    cancelButton.BackgroundColor = backgroundColor;
                    selectButton.BackgroundColor = backgroundColor;
                    cancelButton.TextColor = selectionColor;
                    selectButton.TextColor = selectionColor;
                }
            }
        }

        /// <summary>
        /// Closes any open picker, checking each one because it may never have been built.
        /// </summary>
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            if (sizePicker != null && sizePicker.IsOpen)
            {
                sizePicker.IsOpen = false;
            }
            if (stylePicker != null && stylePicker.IsOpen)
            {
                stylePicker.IsOpen = false;
            }
            if (fontFamilyPicker != null && fontFamilyPicker.IsOpen)
            {
                fontFamilyPicker.IsOpen = false;
            }
        }

        /// <summary>
        /// Creates the non-UWP paragraph format button showing the Paragraph label; clicking it
        /// opens the style picker.
        /// </summary>
        private void CreateFontStylesItem()
        {
            fontStyleButton = new SfToolbarItem(richTextEditor) { Text = RichTextEditorResourceManager.Paragraph };
            fontStyleButton.GroupName = "Format";
            this.CreatePickerButtonStyle(fontStyleButton);
            AutomationProperties.SetIsInAccessibleTree(fontStyleButton.Button, true);
            this.fontStyleButton.Button.AutomationId = RTEResources.Sfrte_fontstylebutton;
            fontStyleButton.Clicked += FontStyleButton_Clicked;
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                this.toolbar.ToolbarItems.Add(fontStyleButton);
            }
            else
            {
                this.toolbar.ToolbarItems.Insert(0, fontStyleButton);
            }
            this.DisableButton(fontStyleButton.Button);
        }

        /// <summary>
        /// Creates the non-UWP font family button showing the Roboto label. Clicking it asks the
        /// app for fonts and opens the font picker.
        /// </summary>
        private void CreateFontFamilyPicker()
        {
            fontFamilyButton = new SfToolbarItem(richTextEditor) { Text = RichTextEditorResourceManager.RobotoFont };
            fontFamilyButton.GroupName = "FontFamily";
            this.CreatePickerButtonStyle(fontFamilyButton);
            AutomationProperties.SetIsInAccessibleTree(fontFamilyButton.Button, true);
            this.fontFamilyButton.Button.AutomationId = "FontFamily";
            fontFamilyButton.Clicked += FontFamilyButton_Clicked;
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                this.toolbar.ToolbarItems.Add(fontFamilyButton);
            }
            else
            {
                this.toolbar.ToolbarItems.Insert(0, fontFamilyButton);
            }
            this.DisableButton(fontFamilyButton.Button);
        }

        /// <summary>
        /// Applies the font chosen in the picker or the UWP combo box. The picker branch also
        /// writes the name on the button and closes the picker. The combo branch is skipped while
        /// its source holds only the Times New Roman placeholder. A font is applied only when a
        /// name was chosen and fontEventArgs exists, and FontFamilyButton_Clicked is what creates
        /// it.
        /// </summary>
        private void ApplyFontFamily(object sender, EventArgs e)
        {
            string selectedstring = null;
            if (fontFamilyPicker != null)
            {
                selectedstring = fontFamilyPicker.SelectedItem.ToString();
                fontFamilyButton.Text = selectedstring;
                fontFamilyPicker.IsOpen = false;
            }
            else if (fontFamilyCombobox != null)
            {
                if (fontFamilyCombobox.ComboBox.ComboBoxSource.Count != 1 || !fontFamilyCombobox.ComboBox.ComboBoxSource.Contains("Times New Roman"))
                {
                    selectedstring = fontFamilyCombobox.ComboBox.SelectedItem.ToString();
                }
            }
            if (selectedstring != null && richTextEditor.fontEventArgs != null)
            {
                // If the name is missing from the map, TryGetValue leaves stream null; the name is
                // passed on anyway.
                richTextEditor.fontEventArgs.FontStreamCollection.TryGetValue(selectedstring, out Stream stream);
                SetorApplyFont(selectedstring, stream);
            }
        }

        /// <summary>
        /// To avoid font reload
        /// </summary>
        internal void SetorApplyFont(string selectedString, Stream stream)
        {
            // On the first use of a name, SetFont loads the font from its stream and the name is
            // recorded. On later uses, ApplyFont applies it by name. Example: choosing the same
            // font twice calls SetFont once, then ApplyFont.
            if (installedFonts == null || installedFonts != null && !installedFonts.Contains(selectedString))
            {
                richTextEditor.SetFont(selectedString, stream);
                if (installedFonts == null)
                    installedFonts = new List<string>();
                installedFonts.Add(selectedString);
            }
            else
            {
                richTextEditor.ApplyFont(selectedString);
            }
        }

        /// <summary>
        /// Shared picker setup: 275 wide, dialog mode, no column header, footer shown. Outside iOS
        /// the picker is added to the editor's container grid; Parent is set on every platform.
        /// Without a theme, fixed header, button and item colors are applied.
        /// </summary>
        private void CreatePickerStyle(Syncfusion.SfPicker.XForms.SfPicker picker)
        {
            picker.PickerWidth = 275;
            picker.ShowColumnHeader = false;
            picker.ShowFooter = true;
            picker.PickerMode = PickerMode.Dialog;
            if (Device.RuntimePlatform != "iOS")
            {
                this.richTextEditor.rteContainerGrid.Children.Add(picker);
            }
            if (!richTextEditor.IsThemeApplied)
            {
                picker.HeaderBackgroundColor = GRAY_COLOR;
                picker.HeaderBackgroundColor = Color.FromHex("#046EE4");
                picker.HeaderTextColor = Color.FromHex("#FFFFFF");
                picker.OKButtonBackgroundColor = picker.BorderColor = picker.CancelButtonBackgroundColor = GRAY_COLOR;
                picker.OKButtonBackgroundColor = Color.FromHex("#046EE4");
                picker.OKButtonTextColor = Color.FromHex("#FFFFFF");
                picker.CancelButtonBackgroundColor = Color.FromHex("#046EE4");
                picker.CancelButtonTextColor = Color.FromHex("#FFFFFF");
                picker.SelectedItemTextColor = Color.FromHex("#046EE4");
                picker.UnSelectedItemTextColor = Color.FromHex("#686666");
                picker.SelectionBackgroundColor = Color.FromHex("#FFFFFF");
            }
            picker.Parent = this.richTextEditor.rteContainerGrid;
        }

        /// <summary>
        /// Buttons that open pickers use the toolbar text color at size 18 but keep the default
        /// font, because they show words rather than icon glyphs.
        /// </summary>
        private void CreatePickerButtonStyle(SfToolbarItem item)
        {
            item.Button.TextColor = this.richTextEditor.ToolbarSettings.TextColor;
            item.Button.FontSize = 18;
        }

        /// <summary>
        /// Same flow as FontSizeButton_Clicked, for the paragraph format picker. It preserves the
        /// range on Android, builds the picker once, preselects the current label and toggles the
        /// picker.
        /// </summary>
        private void FontStyleButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                this.richTextEditor.PreserveRange();
                this.richTextEditor.SelectRange();
                if (stylePicker == null)
                {
                    this.stylePicker = new Syncfusion.SfPicker.XForms.SfPicker();
                    stylePicker.HeaderText = RichTextEditorResourceManager.FontFormatTitle;
                    stylePicker.ShowFooter = true;
                    stylePicker.FooterView = this.CreateFooterGrid("FONT STYLE");
                    this.CreatePickerStyle(stylePicker);
                    stylePicker.ItemsSource = InitializeHeadingStyle();
                }
            }
            stylePicker.SelectedItem = fontStyleButton.Text;
            stylePicker.IsOpen = !stylePicker.IsOpen;
            this.ApplyThemeForPicker(stylePicker, pickerFontstyleCancelButton, pickerFontstyleSelectButton);
        }

        /// <summary>
        /// Asks the app for images. A fresh collection is wrapped in ImageInsertedEventArgs,
        /// ImageInsertCommand runs if set and allowed, and OnImageInsert is called with the same
        /// arguments. Any image a handler adds to that collection is inserted through
        /// ImageSourceCollection_CollectionChanged.
        /// </summary>
        private void InsertImageButton_Clicked(object sender, EventArgs e)
        {
            ObservableCollection<ImageSource> imageSourceCollection = new ObservableCollection<ImageSource>();
            // The arguments are stored on the editor, and each click replaces them with a new
            // collection.
            richTextEditor.imageInsertedEventArgs = new ImageInsertedEventArgs(imageSourceCollection);
            richTextEditor.imageInsertedEventArgs.ImageSourceCollection.CollectionChanged += ImageSourceCollection_CollectionChanged;
            if (richTextEditor.ImageInsertCommand != null)
            {
                if (richTextEditor.ImageInsertCommand.CanExecute(richTextEditor.imageInsertedEventArgs))
                {
                    richTextEditor.ImageInsertCommand.Execute(richTextEditor.imageInsertedEventArgs);
                }
            }
            richTextEditor.OnImageInsert(richTextEditor.imageInsertedEventArgs);
        }

        /// <summary>
        /// Inserts the first new item of each Add notification into the editor; other actions such
        /// as Remove or Reset are ignored.
        /// </summary>
        private void ImageSourceCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    richTextEditor.InsertImage(e.NewItems[0] as ImageSource);
                    break;
            }
        }

        /// <summary>
        /// Collects fonts from the app and shows them. It preserves the range, wraps the current
        /// font map in new FontButtonClickedEventArgs, and runs FontButtonCommand if set and
        /// allowed. It then calls OnFontFamilyChange. The map is read back afterwards. If nonempty,
        /// its keys become the UWP combo box source, or the picker's items with the picker toggled.
        /// An empty map opens nothing.
        /// </summary>
        private void FontFamilyButton_Clicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                this.richTextEditor.PreserveRange();
                this.richTextEditor.SelectRange();
                if (fontFamilyPicker == null)
                {
                    this.fontFamilyPicker = new Syncfusion.SfPicker.XForms.SfPicker();
                    fontFamilyPicker.HeaderText = RichTextEditorResourceManager.FontFamilyTitle;
                    fontFamilyPicker.ShowFooter = true;
                    fontFamilyPicker.FooterView = this.CreateFooterGrid("FONT FAMILY");
                    this.CreatePickerStyle(fontFamilyPicker);
                }
                // Theme colors are reapplied on each Android click, not only when the picker is
                // built.
                this.ApplyThemeForPicker(fontFamilyPicker, pickerFontFamilyCancelButton, pickerFontFamilySelectButton);
            }
            this.richTextEditor.PreserveRange();
            this.richTextEditor.fontEventArgs = new FontButtonClickedEventArgs(this.fontFamilyStreamCollection);
            if (richTextEditor.FontButtonCommand != null)
            {
                if (richTextEditor.FontButtonCommand.CanExecute(richTextEditor.fontEventArgs))
                {
                    richTextEditor.FontButtonCommand.Execute(richTextEditor.fontEventArgs);
                }
            }
            richTextEditor.OnFontFamilyChange(richTextEditor.fontEventArgs);
            // The map is taken from the event arguments after the command and event have run, so
            // it holds whatever they left there.
            fontFamilyStreamCollection = richTextEditor.fontEventArgs.FontStreamCollection;
            if (fontFamilyStreamCollection.Count > 0)
            {
                if (fontFamilyCombobox != null)
                {
                    fontFamilyCombobox.ComboBox.ComboBoxSource = fontFamilyStreamCollection.Keys.ToList();

                }
                else
                {
                    // The picker branch runs whenever no UWP combo box exists.
                    fontFamilyPicker.ItemsSource = fontFamilyStreamCollection.Keys;
                    fontFamilyPicker.IsOpen = !fontFamilyPicker.IsOpen;
                }

            }
        }

        /// <summary>
        /// Creates a glyph button in the icon font at size 18 and adds it to the main toolbar,
        /// appended or at index 0 for right-to-left flow. It sets the enabled state from ReadOnly,
        /// so callers only wire events, ids and names.
        /// </summary>
        private SfToolbarItem CreateToolbarItem(string ttfText, string group)
        {
            var item = new SfToolbarItem(richTextEditor) { Text = ttfText };
            item.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            item.Button.FontFamily = this.Font;
            item.Button.FontSize = 18;
            item.GroupName = group;
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                toolbar.ToolbarItems.Add(item);
            }
            else
            {
                toolbar.ToolbarItems.Insert(0, item);
            }
            this.DisableButton(item.Button);
            return item;
        }
        #endregion private methods
        #region public method
        /// <summary>
        /// Reapplies the read-only or editable look. When ReadOnly, the toolbar, its grids and the
        /// sub toolbar get a fixed light gray; otherwise they get the configured toolbar
        /// background. Each main toolbar item then passes through DisableButton, so its enabled
        /// state follows ReadOnly. Color button borders are cleared, dropping any current-color
        /// frame until the next UpdateToolbar.
        /// </summary>
        internal void UpdateButtonVisibility()
        {
            if (richTextEditor.ReadOnly)
            {
                richTextEditor.Toolbar.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().ToolbarGrid.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().SubToolbarGrid.BackgroundColor = Color.FromHex("#FAFAFA");
                richTextEditor.GetToolbarContainer().SubToolbar.BackgroundColor = Color.FromHex("#FAFAFA");

            }
            else
            {
                richTextEditor.Toolbar.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().ToolbarGrid.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().SubToolbarGrid.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                richTextEditor.GetToolbarContainer().SubToolbar.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }
            foreach (var item in richTextEditor.Toolbar.ToolbarItems)
            {
                // Combo box items are handled through their inner ComboBox, and button items
                // through their Button.
                SfComboBoxExt cboItem = item as SfComboBoxExt;
                if (cboItem != null)
                {
                    this.DisableButton(cboItem.ComboBox);
                }
                else if (item as SfToolbarItem != null)
                {
                    SfButtonItemExt btn = item as SfButtonItemExt;
                    if (btn != null)
                    {
                        btn.Border.BorderColor = Color.Transparent;
                        btn.Button.BorderColor = Color.Transparent;
                    }
                    DisableButton(item.Button);
                }
            }
        }
        #endregion public method
        #region private method
        /// <summary>
        /// Starts link insertion or editing. It builds the popup if needed, hides the color sub
        /// toolbar and takes the display text from the selection. When the selection, URL and title
        /// text are all present, an existing link is reported, so the sub toolbar shows the open,
        /// edit and remove actions. Otherwise the popup opens for a new link. Theme colors for the
        /// popup body are applied on every call.
        /// </summary>
        internal void HyperlinkButtonClicked()
        {
            InitializeHyperlinkLayout();
            if (richTextEditor.IsThemeApplied)
            {
                HyperlinkLayout.PopupView.PopupStyle.BorderColor = richTextEditor.ToolbarSettings.PopupBorderColor;
            }
            this.HideColorSubToolBar();
            var selectedstring = richTextEditor.SelectedText;
            // A null selection keeps the previous display text; an empty one clears it.
            if (selectedstring != null)
            {
                HyperLinkTextEntry.Text = selectedstring;
            }
            // The editor's range is preserved before the sub toolbar or popup appears.
            this.richTextEditor.PreserveRange();
            if (!string.IsNullOrEmpty(selectedstring) && !string.IsNullOrEmpty(richTextEditor.URLString) && !string.IsNullOrEmpty(richTextEditor.TitleText))
            {
                HyperLinkTextEntry.Text = richTextEditor.TitleText;
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                InitializeSubToolBarOnDemand();
                toolbarParent = "hyperlink";
                toolbarContainer.SubToolbar.parentItem = "hyperlink";
                this.toolbarContainer.SubToolbarGrid.IsVisible = true;
                ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "hyperlink");
            }
            else
            {
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                // The popup is parented to the editor before being shown.
                this.HyperlinkLayout.Parent = this.richTextEditor;
                HyperlinkLayout.Show(false);
            }
            if (richTextEditor.IsThemeApplied)
            {
                PopStack.BackgroundColor = HyperlinkLayout.PopupView.PopupStyle.FooterBackgroundColor;
                // On platforms other than UWP and iOS, the popup's two buttons take the popup's
                // own background.
                if (Device.RuntimePlatform != Device.UWP && Device.RuntimePlatform != Device.iOS)
                {
                    HyperlinkLayout.PopupView.PopupStyle.DeclineButtonBackgroundColor = this.HyperlinkLayout.BackgroundColor;
                    HyperlinkLayout.PopupView.PopupStyle.AcceptButtonBackgroundColor = this.HyperlinkLayout.BackgroundColor;
                }
                Urllabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                DisplayTextLabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkUrlEntry.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkUrlEntry.PlaceholderColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkTextEntry.TextColor = richTextEditor.ToolbarSettings.TextColor;
                HyperLinkTextEntry.PlaceholderColor = richTextEditor.ToolbarSettings.TextColor;
            }
        }

        /// <summary>
        /// Despite its name, sets the enabled state to match ReadOnly. Read-only disables and grays
        /// a button or combo box; editable enables it and applies the toolbar colors. A T that is
        /// not an SfCustomButton is tried as an SfComboBox. Anything else leaves both null, and
        /// nothing changes.
        /// </summary>
        private void DisableButton<T>(T item)
        {
            SfCustomButton button = null;
            Syncfusion.XForms.ComboBox.SfComboBox comboBox = null;
            if (item is SfCustomButton)
            {
                button = item as SfCustomButton;
            }
            else
            {
                comboBox = item as Syncfusion.XForms.ComboBox.SfComboBox;
            }


            // In read-only mode only a control that is currently enabled is restyled; one already
            // disabled keeps its look.
            if (richTextEditor.ReadOnly)
            {
                if (button != null && button.IsEnabled)
                {
                    button.IsEnabled = false;
                    button.TextColor = Color.FromHex("#4D333333");
                    button.BackgroundColor = Color.FromHex("#FAFAF9");
                    button.BorderColor = Color.FromHex("#FAFAF9");
                }
                else if (comboBox != null && comboBox.IsEnabled)
                {
                    comboBox.IsEnabled = false;
                    comboBox.TextColor = Color.FromHex("#4D333333");
                    comboBox.BackgroundColor = Color.FromHex("#FAFAF9");
                }
            }
            else
            {
                // In editable mode the control is enabled and recolored whatever its previous
                // state.
                if (button != null)
                {
                    button.IsEnabled = true;

                    button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                }
                else if (comboBox != null)
                {
                    comboBox.IsEnabled = true;
                    comboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    comboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                }
            }
        }

        /// <summary>
        /// Without a theme, makes the button checkable and gives it Checked and Unchecked visual
        /// states. Setting IsChecked in UpdateToolbarItem then switches its background between
        /// TOGGLE_COLOR and the toolbar background. With a theme no states are added, and
        /// UpdateToolbarItem colors the button directly.
        /// </summary>
        private void ApplyVSMToButton(SfCustomButton button)
        {
            if (!richTextEditor.IsThemeApplied)
            {
                button.IsCheckable = true;
                VisualStateGroupList visualStateGroupList = new VisualStateGroupList();
                VisualStateGroup visualGroup = new VisualStateGroup();
                VisualState uncheckedState = new VisualState() { Name = "Unchecked" };
                uncheckedState.Setters.Add(new Setter() { Property = Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty, Value = richTextEditor.ToolbarSettings.BackgroundColor });
                VisualState checkedState = new VisualState() { Name = "Checked" };
                // Color is a struct, so the setter keeps TOGGLE_COLOR's value at this moment.
                // UpdateToolbar replaces TOGGLE_COLOR only under a theme, and then this method
                // adds no states.
                checkedState.Setters.Add(new Setter() { Property = Syncfusion.XForms.Buttons.SfButton.BackgroundColorProperty, Value = TOGGLE_COLOR });
                checkedState.Setters.Add(new Setter() { Property = Syncfusion.XForms.Buttons.SfButton.PressedBackgroundColorProperty, Value = TOGGLE_COLOR });
                visualGroup.States.Add(checkedState);
                visualGroup.States.Add(uncheckedState);
                visualStateGroupList.Add(visualGroup);
                VisualStateManager.SetVisualStateGroups(button, visualStateGroupList);
                // A read-only editor re-applies the disabled look after the states are attached.
                if (richTextEditor.ReadOnly)
                {
                    this.DisableButton(button);
                }
            }
        }

        /// <summary>
        /// Like CreateToolbarItem, but for color buttons. The glyph is centered and sized 18 on
        /// Android or 24 elsewhere, and the Border gets a small margin so a colored frame can
        /// surround it. With a theme the Border also takes the toolbar background.
        /// </summary>
        private SfButtonItemExt CreateColorbutton(string ttfText, string group)
        {

            var item = new SfButtonItemExt(richTextEditor) { Text = ttfText };
            if (richTextEditor.IsThemeApplied)
            {
                item.Border.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
            item.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            item.Button.FontFamily = this.Font;
            item.Button.VerticalOptions = LayoutOptions.Center;
            item.Button.HorizontalOptions = LayoutOptions.Center;
            item.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
            item.GroupName = group;
            item.Border.Margin = new Thickness(2, 0, 2, 0);
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                toolbar.ToolbarItems.Add(item);
            }
            else
            {
                toolbar.ToolbarItems.Insert(0, item);
            }
            this.DisableButton(item.Button);
            return item;
        }

        private void HyperlinkButton_Clicked(object sender, EventArgs e)
        {
            this.HyperlinkButtonClicked();
        }

        /// <summary>
        /// Builds the link popup once. Accept shows Cancel and Decline shows Insert, and
        /// DeclineButtonCustomCommand calls InsertHyperlink on confirm. The body is a padded stack
        /// with URL and display text labels and their entries.
        /// </summary>
        private void InitializeHyperlinkLayout()
        {
            if (HyperlinkLayout == null)
            {

                HyperlinkLayout = new Syncfusion.XForms.PopupLayout.SfPopupLayout();
                this.HyperlinkLayout.PopupView.AppearanceMode = AppearanceMode.TwoButton;
                // The accept side acts as cancel and the decline side as confirm; InsertHyperlink
                // reads the decline caption to choose insert or edit.
                HyperlinkLayout.PopupView.AcceptButtonText = RichTextEditorResourceManager.Cancel;
                HyperlinkLayout.PopupView.DeclineButtonText = RichTextEditorResourceManager.Insert;
                // The command holds this helper so it can call back into InsertHyperlink.
                var command = new DeclineButtonCustomCommand() { ToolbarHelper = this };
                HyperlinkLayout.PopupView.DeclineCommand = command;
                HyperlinkLayout.PopupView.HeaderTitle = RichTextEditorResourceManager.InsertLinkTitle;
                this.HyperlinkLayout.PopupView.PopupStyle.HeaderFontSize = 18;
                HyperlinkLayout.PopupView.PopupStyle.HeaderFontAttribute = FontAttributes.Bold;
                this.HyperlinkLayout.PopupView.PopupStyle.DeclineButtonTextColor = Color.FromHex("#2D85E8");
                HyperlinkLayout.PopupView.PopupStyle.AcceptButtonTextColor = Color.Black;
                HyperlinkLayout.PopupView.AutoSizeMode = AutoSizeMode.Height;
                // Closed and Opened are attached only in this once-only branch, so each handler is
                // registered once.
                HyperlinkLayout.Closed += HyperlinkLayout_Closed;
                HyperlinkLayout.Opened += HyperlinkLayout_Opened;

                PopStack = new StackLayout
                {
                    Padding = new Thickness(10f, 10f, 10f, 10f)
                };

                Urllabel = new Label
                {
                    Text = RichTextEditorResourceManager.URLTitle,
                    TextColor = Color.FromHex("#000000"),
                    FontSize = 14
                };

                DisplayTextLabel = new Label
                {
                    Text = RichTextEditorResourceManager.DisplayTextTitle,
                    TextColor = Color.FromHex("#000000"),
                    FontSize = 14
                };

                if (richTextEditor.IsThemeApplied)
                {
                    this.PopStack.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                    if (Device.RuntimePlatform != Device.UWP && Device.RuntimePlatform != Device.iOS)
                    {
                        HyperlinkLayout.PopupView.PopupStyle.DeclineButtonBackgroundColor = this.HyperlinkLayout.BackgroundColor;
                        HyperlinkLayout.PopupView.PopupStyle.AcceptButtonBackgroundColor = this.HyperlinkLayout.BackgroundColor;
                    }
                    Urllabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    DisplayTextLabel.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }

                // The template returns the single PopStack instance, with the shared entry
                // properties as children. Text set on those entries elsewhere therefore shows in
                // the popup.
                this.HyperlinkLayout.PopupView.ContentTemplate = new DataTemplate(() =>
                {
                    PopStack.Children.Add(Urllabel);
                    PopStack.Children.Add(HyperLinkUrlEntry);
                    PopStack.Children.Add(DisplayTextLabel);
                    PopStack.Children.Add(HyperLinkTextEntry);
                    return PopStack;
                });

            }
        }


        /// <summary>
        /// Adds the eleven swatches. Left-to-right flow appends them from #FFFFFE to #D400CF.
        /// Right-to-left flow inserts each at index 0, so the final order runs from #D400CF back to
        /// #FFFFFE.
        /// </summary>
        private void InitializeColorSubToolbar(SfToolbarItemCollection items)
        {
            if (this.richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
            {
                items.Add(CreateColorButtonExt("#FFFFFE", Color.FromHex("#FFFFFE")));
                items.Add(CreateColorButtonExt("#000000", Color.FromHex("#000000")));
                items.Add(CreateColorButtonExt("#E00009", Color.FromHex("#E00009")));
                items.Add(CreateColorButtonExt("#FF8200", Color.FromHex("#FF8200")));
                items.Add(CreateColorButtonExt("#FFD900", Color.FromHex("#FFD900")));
                items.Add(CreateColorButtonExt("#75D302", Color.FromHex("#75D302")));
                items.Add(CreateColorButtonExt("#0EA400", Color.FromHex("#0EA400")));
                items.Add(CreateColorButtonExt("#00B09F", Color.FromHex("#00B09F")));
                items.Add(CreateColorButtonExt("#0C00B3", Color.FromHex("#0C00B3")));
                items.Add(CreateColorButtonExt("#7500E7", Color.FromHex("#7500E7")));
                items.Add(CreateColorButtonExt("#D400CF", Color.FromHex("#D400CF")));
            }
            else
            {
                items.Insert(0, CreateColorButtonExt("#FFFFFE", Color.FromHex("#FFFFFE")));
                items.Insert(0, CreateColorButtonExt("#000000", Color.FromHex("#000000")));
                items.Insert(0, CreateColorButtonExt("#E00009", Color.FromHex("#E00009")));
                items.Insert(0, CreateColorButtonExt("#FF8200", Color.FromHex("#FF8200")));
                items.Insert(0, CreateColorButtonExt("#FFD900", Color.FromHex("#FFD900")));
                items.Insert(0, CreateColorButtonExt("#75D302", Color.FromHex("#75D302")));
                items.Insert(0, CreateColorButtonExt("#0EA400", Color.FromHex("#0EA400")));
                items.Insert(0, CreateColorButtonExt("#00B09F", Color.FromHex("#00B09F")));
                items.Insert(0, CreateColorButtonExt("#0C00B3", Color.FromHex("#0C00B3")));
                items.Insert(0, CreateColorButtonExt("#7500E7", Color.FromHex("#7500E7")));
                items.Insert(0, CreateColorButtonExt("#D400CF", Color.FromHex("#D400CF")));
            }
        }

        /// <summary>
        /// Builds the sub toolbar contents the first time any feature needs them: swatches, close
        /// button, alignment buttons and link actions, in that order. On later calls with a theme
        /// applied, it only refreshes the close button and alignment button colors.
        /// </summary>
        private void InitializeSubToolBarOnDemand()
        {
            var items = this.toolbarContainer.SubToolbar.ToolbarItems;
            // An empty item collection is what marks the sub toolbar as not yet built.
            if (items.Count == 0)
            {
                this.InitializeColorSubToolbar(items);
                this.CreateCloseButton();
                this.InitializeAlignmentToolbar(this.toolbarContainer.SubToolbar.ToolbarItems);
                this.InitializeHyperlinkToolbar(this.toolbarContainer.SubToolbar.ToolbarItems);
            }
            else
            {
                if (richTextEditor.IsThemeApplied)
                {
                    if (closeButton != null)
                    {
                        this.closeButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                        this.closeButton.Border.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                        this.closeButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                    }
                    if (this.centerAlignmentButton != null && this.rightAlignmentButton != null &&
                        this.centerAlignmentButton != null && leftAlignmentButton != null)
                    {
                        CreateAlignmentButton(centerAlignmentButton);
                        CreateAlignmentButton(rightAlignmentButton);
                        CreateAlignmentButton(justifyAlignmentButton);
                        CreateAlignmentButton(leftAlignmentButton);
                    }
                }
            }
        }
        /// <summary>
        /// Makes one 36 by 36 swatch whose Name is the hex text. On non-UWP platforms
        /// Colorbtn_Clicked sends that Name to the editor as the color. SetColorBorder compares the
        /// BackgroundColor to frame the current color.
        /// </summary>
        private SfButtonItemExt CreateColorButtonExt(string name, Color backgroundColor)
        {
            SfButtonItemExt color = new SfButtonItemExt(this.richTextEditor) { ParentGroup = "color", Name = name, BackgroundColor = backgroundColor };

            AutomationProperties.SetIsInAccessibleTree(color.Button, true);
            color.Button.AutomationId = this.GetColorName(name);
            color.Border.VerticalOptions = LayoutOptions.Center;
            color.Border.WidthRequest = color.Border.HeightRequest = 36;
            color.Clicked += Colorbtn_Clicked;
            return color;
        }

        /// <summary>
        /// Maps each of the eleven swatch hex strings to the automation id of its button; any other
        /// string yields an empty id.
        /// </summary>
        private string GetColorName(string name)
        {
            var colorName = "";
            switch (name)
            {
                case "#FFFFFE":
                    colorName = "White";
                    break;
                case "#000000":
                    colorName = "Black";
                    break;
                case "#E00009":
                    colorName = "Red";
                    break;
                case "#FF8200":
                    colorName = "Orange";
                    break;
                case "#FFD900":
                    colorName = "Yellow";
                    break;
                case "#75D302":
                    colorName = "LightGreen";
                    break;
                case "#0EA400":
                    colorName = "DrakGreen";
                    break;
                case "#00B09F":
                    colorName = "PersianGreen";
                    break;
                case "#0C00B3":
                    colorName = "Blue";
                    break;
                case "#7500E7":
                    colorName = "Violet";
                    break;
                case "#D400CF":
                    colorName = "Pink";
                    break;
            }
            return colorName;
        }

        /// <summary>
        /// Adds the four alignment buttons in the order left, center, right, justify; each is
        /// tagged with ParentGroup align.
        /// </summary>
        private void InitializeAlignmentToolbar(SfToolbarItemCollection items)
        {

            items.Add(CreateLeftAlignmentButton());
            items.Add(CreateCenterAlignmentButton());
            items.Add(CreateRightAlignmentButton());
            items.Add(CreateJustifyAlignmentButton());

        }

        /// <summary>
        /// Each alignment creator stores its button in a field so InitializeSubToolBarOnDemand can
        /// restyle it later, and applies the shared style through CreateAlignmentButton.
        /// </summary>
        private SfToolbarItem CreateLeftAlignmentButton()
        {
            leftAlignmentButton = new SfToolbarItem(richTextEditor);
            leftAlignmentButton.Clicked += LeftAlignment_Clicked;
            leftAlignmentButton.Button.Text = LeftAlignment;
            AutomationProperties.SetIsInAccessibleTree(leftAlignmentButton.Button, true);
            leftAlignmentButton.Button.AutomationId = "LeftAlignment";
            leftAlignmentButton.ParentGroup = "align";
            this.CreateAlignmentButton(leftAlignmentButton);
            return leftAlignmentButton;
        }

        private SfToolbarItem CreateCenterAlignmentButton()
        {
            centerAlignmentButton = new SfToolbarItem(richTextEditor);
            centerAlignmentButton.Clicked += CenterAlignment_Clicked;
            centerAlignmentButton.Button.Text = CenterAlignment;
            AutomationProperties.SetIsInAccessibleTree(centerAlignmentButton.Button, true);
            centerAlignmentButton.Button.AutomationId = "CenterAlignment";
            this.CreateAlignmentButton(centerAlignmentButton);
            centerAlignmentButton.ParentGroup = "align";
            return centerAlignmentButton;
        }

        private SfToolbarItem CreateRightAlignmentButton()
        {
            rightAlignmentButton = new SfToolbarItem(richTextEditor);
            rightAlignmentButton.Clicked += RightAlignment_Clicked;
            rightAlignmentButton.Button.Text = RightAlignment;
            AutomationProperties.SetIsInAccessibleTree(rightAlignmentButton.Button, true);
            rightAlignmentButton.Button.AutomationId = "RightAlignment";
            rightAlignmentButton.ParentGroup = "align";
            this.CreateAlignmentButton(rightAlignmentButton);
            return rightAlignmentButton;
        }

        private SfToolbarItem CreateJustifyAlignmentButton()
        {
            justifyAlignmentButton = new SfToolbarItem(richTextEditor);
            justifyAlignmentButton.Clicked += JustifyAlignment_Clicked;
            justifyAlignmentButton.Button.Text = Justify;
            AutomationProperties.SetIsInAccessibleTree(justifyAlignmentButton.Button, true);
            justifyAlignmentButton.Button.AutomationId = "JustifyAlignment";
            justifyAlignmentButton.ParentGroup = "align";
            this.CreateAlignmentButton(justifyAlignmentButton);
            return justifyAlignmentButton;
        }

        /// <summary>
        /// Shared style for the alignment sub toolbar buttons: icon font, size 18, and the toolbar
        /// background and text colors.
        /// </summary>
        private void CreateAlignmentButton(SfToolbarItem childAlignment)
        {
            childAlignment.Button.FontFamily = this.Font;
            childAlignment.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            childAlignment.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
            childAlignment.Button.FontSize = 18;
        }


        /// <summary>
        /// Hides the color sub toolbar before toggling, so a formatting click leaves no swatches
        /// visible. The other plain formatting handlers below follow the same pattern.
        /// </summary>
        private void BoldButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ToggleBold();
        }

        /// <summary>
        /// Non-UWP alignment button: makes sure the sub toolbar exists, then shows only its align
        /// group.
        /// </summary>
        private void Alignment_Clicked(object sender, EventArgs e)
        {
            this.InitializeSubToolBarOnDemand();
            this.DisplayAlignmentSubToolBar("Alignment");
        }

        /// <summary>
        /// Builds the UWP alignment combo box bound to a DataSourceViewModel. Each drop-down row
        /// shows an icon button bound to IconText next to a label bound to Text.
        /// FontAlignment_SelectionChanged decodes a selection by that Text label.
        /// </summary>
        private void CreateFontAlignmentItem()
        {
            alignmentCombobox = new SfComboBoxExt(richTextEditor);
            alignmentCombobox.ComboBox.SelectionChanged += FontAlignment_SelectionChanged;
            alignmentCombobox.ComboBox.DropDownOpen += Alignment_DropDownOpened;
            DataSourceViewModel viewModel = new DataSourceViewModel();
            alignmentCombobox.ComboBox.BindingContext = viewModel;
            DataTemplate itemTemplate = new DataTemplate(() =>
            {
                StackLayout layout = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal
                };
                Syncfusion.XForms.Buttons.SfButton buttonView = new Syncfusion.XForms.Buttons.SfButton();
                buttonView.SetBinding(Syncfusion.XForms.Buttons.SfButton.TextProperty, "IconText");
                buttonView.FontFamily = this.Font;
                buttonView.FontSize = 16;
                buttonView.TextColor = richTextEditor.ToolbarSettings.TextColor;
                buttonView.BackgroundColor = Color.Transparent;
                buttonView.BorderWidth = 0;
                Label label = new Label() { FontSize = 16 };
                label.TextColor = richTextEditor.ToolbarSettings.TextColor;
                label.SetBinding(Label.TextProperty, "Text");
                layout.Children.Add(buttonView);
                layout.Children.Add(label);
                return new ViewCell { View = layout };
            });
            // DisplayMemberPath is IconText, so the box's own text is the glyph rather than the
            // label.
            alignmentCombobox.ComboBox.DisplayMemberPath = "IconText";
            alignmentCombobox.ComboBox.ItemTemplate = itemTemplate;
            alignmentCombobox.ComboBox.DataSource = viewModel.DataCollection;
            SetStyleForAlingmentComboBox();
            toolbar.ToolbarItems.Add(alignmentCombobox);
            this.DisableButton(alignmentCombobox.ComboBox);
        }

        /// <summary>
        /// Starts the combo box on the left alignment glyph, in the icon font and toolbar colors,
        /// 70 wide. On UWP the drop-down is 170 wide with a gray selected row.
        /// </summary>
        private void SetStyleForAlingmentComboBox()
        {
            alignmentCombobox.ComboBox.Text = LeftAlignment;
            alignmentCombobox.ComboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            alignmentCombobox.ComboBox.DropDownCornerRadius = 0;
            alignmentCombobox.ComboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
            alignmentCombobox.ComboBox.FontFamily = this.Font;
            alignmentCombobox.ComboBox.TextSize = 16;
            if (Device.RuntimePlatform == Device.UWP)
            {
                alignmentCombobox.ComboBox.DropDownBackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                alignmentCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
                alignmentCombobox.ComboBox.DropDownWidth = 170;
            }
            alignmentCombobox.ComboBox.WidthRequest = 70;
            alignmentCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            alignmentCombobox.ComboBox.ShowBorder = false;

        }

        /// <summary>
        /// Builds the UWP font size combo box from InitializeFontSize, starting at 12. A selection
        /// applies the size at once through ComboBox_SelectionChanged.
        /// </summary>
        private void CreateFontSizeItemforUWP()
        {
            fontSizeCombobox = new SfComboBoxExt(richTextEditor);
            fontSizeCombobox.ComboBox.SelectionChanged += ComboBox_SelectionChanged;
            fontSizeCombobox.ComboBox.DropDownOpen += FontSizeComboBox_DropDownOpen;
            fontSizeCombobox.ComboBox.ComboBoxSource = InitializeFontSize();
            fontSizeCombobox.ComboBox.Text = "12";
            fontSizeCombobox.ComboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontSizeCombobox.ComboBox.DropDownCornerRadius = 0;
            fontSizeCombobox.ComboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
            fontSizeCombobox.ComboBox.FontFamily = this.Font;
            fontSizeCombobox.ComboBox.TextSize = 16;
            fontSizeCombobox.ComboBox.DropDownBackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontSizeCombobox.ComboBox.DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
            fontSizeCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            fontSizeCombobox.ComboBox.DropDownWidth = 70;
            fontSizeCombobox.ComboBox.WidthRequest = 80;
            fontSizeCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            fontSizeCombobox.ComboBox.ShowBorder = false;
            // Index 2 is the 12 entry of InitializeFontSize.
            fontSizeCombobox.ComboBox.SelectedIndex = 2;
            toolbar.ToolbarItems.Add(fontSizeCombobox);
            this.DisableButton(fontSizeCombobox.ComboBox);
        }

        /// <summary>
        /// Before the size drop-down opens, hides both palettes and closes the alignment and font
        /// family drop-downs, so only one overlay is open. With a theme it recolors the drop-down
        /// from the toolbar settings.
        /// </summary>
        private void FontSizeComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
            {
                FontColorGrid.IsVisible = false;
            }
            if (BackColorGrid != null)
            {
                BackColorGrid.IsVisible = false;
            }
            if (alignmentCombobox != null)
            {
                alignmentCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (fontFamilyCombobox != null)
            {
                fontFamilyCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (richTextEditor.IsThemeApplied)
            {
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;

            }
        }

        /// <summary>
        /// Builds the UWP paragraph format combo box from InitializeHeadingStyle. A selection
        /// applies the format through FontStyleComboBox_SelectionChanged.
        /// </summary>
        private void CreateFontStyleItemforUWP()
        {
            fontStylecombobox = new SfComboBoxExt(richTextEditor);
            fontStylecombobox.ComboBox.SelectionChanged += FontStyleComboBox_SelectionChanged;
            fontStylecombobox.ComboBox.DropDownOpen += FontStyleComboBox_DropDownOpen;
            fontStylecombobox.ComboBox.ComboBoxSource = InitializeHeadingStyle();
            fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Paragraph;
            fontStylecombobox.ComboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontStylecombobox.ComboBox.DropDownBackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontStylecombobox.ComboBox.DropDownCornerRadius = 0;
            fontStylecombobox.ComboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
            fontStylecombobox.ComboBox.DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
            fontStylecombobox.ComboBox.FontFamily = this.Font;
            fontStylecombobox.ComboBox.TextSize = 16;
            fontStylecombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            fontStylecombobox.ComboBox.DropDownWidth = 140;
            fontStylecombobox.ComboBox.WidthRequest = 140;
            fontStylecombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            fontStylecombobox.ComboBox.ShowBorder = false;
            // Index 6 is the Paragraph label of InitializeHeadingStyle.
            fontStylecombobox.ComboBox.SelectedIndex = 6;
            toolbar.ToolbarItems.Add(fontStylecombobox);
            this.DisableButton(fontStylecombobox.ComboBox);
        }

        /// <summary>
        /// Builds the UWP font family combo box with a one-item Times New Roman placeholder list.
        /// Opening the drop-down calls FontFamilyButton_Clicked, which replaces the source with
        /// fonts from the app.
        /// </summary>
        private void CreateFontFamilyItemforUWP()
        {
            fontFamilyCombobox = new SfComboBoxExt(richTextEditor);
            fontFamilyCombobox.ComboBox.SelectionChanged += FontFamilyComboBox_SelectionChanged;
            fontFamilyCombobox.ComboBox.DropDownOpen += FontFamilyComboBox_DropDownOpen;
            fontFamilyCombobox.ComboBox.Text = RichTextEditorResourceManager.TimesNewRomanFont;
            fontFamily = new List<string>();
            fontFamily.Add("Times New Roman");
            fontFamilyCombobox.ComboBox.ComboBoxSource = fontFamily;
            fontFamilyCombobox.ComboBox.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontFamilyCombobox.ComboBox.DropDownBackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            fontFamilyCombobox.ComboBox.DropDownCornerRadius = 0;
            fontFamilyCombobox.ComboBox.TextColor = richTextEditor.ToolbarSettings.TextColor;
            fontFamilyCombobox.ComboBox.DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
            fontFamilyCombobox.ComboBox.TextSize = 16;
            fontFamilyCombobox.ComboBox.SelectedDropDownItemColor = Color.FromHex("#BDBDBD");
            fontFamilyCombobox.ComboBox.DropDownWidth = 200;
            fontFamilyCombobox.ComboBox.WidthRequest = 200;
            fontFamilyCombobox.ComboBox.IsSelectedItemsVisibleInDropDown = true;
            fontFamilyCombobox.ComboBox.ShowBorder = false;
            toolbar.ToolbarItems.Add(fontFamilyCombobox);
            this.DisableButton(fontFamilyCombobox.ComboBox);
        }

        /// <summary>
        /// Same overlay closing as FontSizeComboBox_DropDownOpen, for the paragraph format
        /// drop-down.
        /// </summary>
        private void FontStyleComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
            {
                FontColorGrid.IsVisible = false;
            }
            if (BackColorGrid != null)
            {
                BackColorGrid.IsVisible = false;
            }
            if (alignmentCombobox != null)
            {
                alignmentCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (fontFamilyCombobox != null)
            {
                fontFamilyCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (richTextEditor.IsThemeApplied)
            {
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;

            }
        }

        /// <summary>
        /// Closes every other UWP overlay, then asks the app for fonts through
        /// FontFamilyButton_Clicked, which refreshes the list each time the drop-down opens.
        /// </summary>
        private void FontFamilyComboBox_DropDownOpen(object sender, EventArgs e)
        {
            if (FontColorGrid != null)
            {
                FontColorGrid.IsVisible = false;
            }
            if (BackColorGrid != null)
            {
                BackColorGrid.IsVisible = false;
            }
            if (alignmentCombobox != null)
            {
                alignmentCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (fontSizeCombobox != null)
            {
                this.fontSizeCombobox.ComboBox.IsDropDownOpen = false;
            }
            if (fontStylecombobox != null)
            {
                this.fontStylecombobox.ComboBox.IsDropDownOpen = false;
            }
            this.FontFamilyButton_Clicked(sender, e);
            if (richTextEditor.IsThemeApplied)
            {
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                (sender as Syncfusion.XForms.ComboBox.SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
            }
        }

        /// <summary>
        /// Applies the chosen label by mapping it to a block tag in SetParagraphStyle.
        /// </summary>
        private void FontStyleComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {

            this.HideColorSubToolBar();
            SetParagraphStyle(fontStylecombobox.ComboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Applies the chosen font through ApplyFontFamily, which skips the placeholder entry.
        /// </summary>
        private void FontFamilyComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            this.HideColorSubToolBar();
            this.ApplyFontFamily(sender, e);
        }

        /// <summary>
        /// Applies the chosen size in points and writes the number back as the display text. For
        /// example, 18 sends 18pt to the editor.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            this.HideColorSubToolBar();
            richTextEditor.SetFontSize(e.Value.ToString() + "pt");
            fontSizeCombobox.Text = e.Value.ToString();
        }

        /// <summary>
        /// Maps the selected row's Text label to the matching editor command. A null value, a value
        /// of another type, or an unknown label changes nothing.
        /// </summary>
        private void FontAlignment_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            this.HideColorSubToolBar();
            if (e.Value != null && e.Value is AlignmentButtonDataSource)
            {
                var buttonText = (e.Value as AlignmentButtonDataSource).Text;
                switch (buttonText)
                {
                    case "Align Right":
                        richTextEditor.AlignRight();
                        break;
                    case "Align Left":
                        richTextEditor.AlignLeft();
                        break;
                    case "Align Center":
                        richTextEditor.AlignCenter();
                        break;
                    case "Justify":
                        richTextEditor.AlignFull();
                        break;
                }
            }
        }

        /// <summary>
        /// Picker Select handler: applies the picked size in points, shows it on the button and
        /// closes the picker. For example, 24 sends 24pt.
        /// </summary>
        private void FontSize_Changed(object sender, EventArgs e)
        {
            this.HideColorSubToolBar();
            richTextEditor.SetFontSize(sizePicker.SelectedItem.ToString() + "pt");
            fontSizeButton.Text = sizePicker.SelectedItem.ToString();
            sizePicker.IsOpen = false;
        }

        /// <summary>
        /// Sets toolbarParent so a later swatch click sets the highlight. Outside UWP it shows the
        /// color group and frames the swatch that matches this button's border color. On UWP it
        /// toggles the highlight palette, building it first if needed, and hides the text color
        /// palette.
        /// </summary>
        private void BackcolorButton_Clicked(object sender, EventArgs e)
        {
            toolbarParent = "BgColor";
            if (Device.RuntimePlatform != Device.UWP)
            {
                this.InitializeSubToolBarOnDemand();
                this.DisplayColorSubToolBar("BgColor");
                // This button's Border color is the current highlight, set by UpdateBackColor, or
                // Transparent, in which case no swatch is framed.
                this.SetColorBorder(this.backcolorButton.Border.BorderColor);
            }
            else
            {
                if (BackColorGrid == null)
                {
                    this.InitializeHighlightColorGrid();
                }
                if (BackColorGrid != null && BackColorGrid.IsVisible == false)
                {
                    BackColorGrid.IsVisible = true;
                }
                else
                {
                    BackColorGrid.IsVisible = false;
                }
                if (FontColorGrid != null && FontColorGrid.IsVisible == true)
                {
                    FontColorGrid.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Mirror of BackcolorButton_Clicked for text color: it sets toolbarParent to FontColor and
        /// uses the text color palette, or frames the swatch matching the current text color.
        /// </summary>
        private void FontColorButton_Clicked(object sender, EventArgs e)
        {
            toolbarParent = "FontColor";
            if (Device.RuntimePlatform != Device.UWP)
            {
                this.InitializeSubToolBarOnDemand();
                this.DisplayColorSubToolBar("FontColor");
                this.SetColorBorder(this.fontColorButton.Border.BorderColor);
            }
            else
            {
                if (FontColorGrid == null)
                {
                    this.InitializeFontColorGrid();
                }
                if (FontColorGrid != null && FontColorGrid.IsVisible == false)
                {
                    FontColorGrid.IsVisible = true;
                }
                else
                {
                    FontColorGrid.IsVisible = false;
                }

                if (BackColorGrid != null && BackColorGrid.IsVisible == true)
                {
                    BackColorGrid.IsVisible = false;
                }
            }
        }

        private void UnderlineButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ToggleUnderline();
        }

        private void ItalicButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ToggleItalic();
        }

        /// <summary>
        /// Picker Select handler for paragraph formats: applies the picked label, shows it on the
        /// button and closes the picker.
        /// </summary>
        private void FontStyle_SelectionChanged(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            SetParagraphStyle(stylePicker.SelectedItem.ToString());
            fontStyleButton.Text = stylePicker.SelectedItem.ToString();
            stylePicker.IsOpen = false;
        }

        /// <summary>
        /// Maps a localized label to the tag sent to SetParagraphFormat. Heading1 to Heading4 map
        /// to h1 to h4, Code to code and Quotation to blockquote. Anything else, including the
        /// Paragraph label, maps to p. UpdateFontStyle performs the reverse mapping.
        /// </summary>
        private void SetParagraphStyle(string styleName)
        {
            if (styleName == RichTextEditorResourceManager.Heading1)
            {
                richTextEditor.SetParagraphFormat("h1");
            }
            else if (styleName == RichTextEditorResourceManager.Heading2)
            {
                richTextEditor.SetParagraphFormat("h2");
            }
            else if (styleName == RichTextEditorResourceManager.Heading3)
            {
                richTextEditor.SetParagraphFormat("h3");
            }
            else if (styleName == RichTextEditorResourceManager.Heading4)
            {
                richTextEditor.SetParagraphFormat("h4");
            }
            else if (styleName == RichTextEditorResourceManager.Code)
            {
                richTextEditor.SetParagraphFormat("code");
            }
            else if (styleName == RichTextEditorResourceManager.Quotation)
            {
                richTextEditor.SetParagraphFormat("blockquote");
            }
            else
            {
                richTextEditor.SetParagraphFormat("p");
            }
        }

        private void NumberedListButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ToggleNumberedList();
        }

        private void BulletListButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ToggleBulletList();
        }

        private void ClearFormatButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.ClearFormat();
        }

        private void IncreaseIndentButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.IncreaseIndent();
        }
        private void DecreaseIndentButton_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.DecreaseIndent();
        }
        /// <summary>
        /// Applies a color to text or to the highlight, depending on toolbarParent. Outside UWP the
        /// sender is a swatch whose Name, its hex text, is sent as is. On UWP the sender is read as
        /// an SfButton, its BackgroundColor is converted by GetHexString, and the palette for that
        /// target is hidden.
        /// </summary>
        internal void Colorbtn_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            if (Device.RuntimePlatform != Device.UWP)
            {
                if (toolbarParent == "FontColor")
                {
                    richTextEditor.SetFontColor((sender as SfToolbarItem).Name);
                }
                else
                {
                    richTextEditor.SetHighlightColor((sender as SfToolbarItem).Name);
                }
            }
            else
            {
                var newColor = GetHexString((sender as Syncfusion.XForms.Buttons.SfButton).BackgroundColor);
                if (toolbarParent == "FontColor")
                {
                    richTextEditor.SetFontColor(newColor);
                    FontColorGrid.IsVisible = false;
                }
                else
                {
                    richTextEditor.SetHighlightColor(newColor);
                    BackColorGrid.IsVisible = false;
                }
                
            }
        }
        /// <summary>
        /// Formats a color as #RRGGBB from its 0 to 1 components, truncating each scaled value and
        /// dropping alpha. Example: R 1.0, G 0.5, B 0 gives 255, 127, 0, so #FF7F00.
        /// </summary>
        string GetHexString(Color color)
        {
            int red = (int)(color.R * 255);
            int green = (int)(color.G * 255);
            int blue = (int)(color.B * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}", red, green, blue);
        }

        /// <summary>
        /// Frames the sub toolbar swatch whose BackgroundColor equals borderColor and unframes the
        /// others. Items named default are left untouched. Only SfButtonItemExt items are styled,
        /// although the loop casts every item to SfToolbarItem.
        /// </summary>
        private void SetColorBorder(Color borderColor)
        {
            if (toolbarContainer != null && toolbarContainer.SubToolbar.ToolbarItems != null)
            {
                foreach (SfToolbarItem item in toolbarContainer.SubToolbar.ToolbarItems)
                {
                    var colorItem = item as SfButtonItemExt;
                    if (colorItem != null)
                    {
                        if (colorItem.Name != "default")
                        {
                            // Matching swatch: gets a 1-unit inner border and an outer Border in
                            // the theme selection color, or #046EE4 without a theme.
                            if (colorItem.BackgroundColor.Equals(borderColor))
                            {
                                colorItem.Button.BorderWidth = 1;
                                if (richTextEditor.IsThemeApplied)
                                {
                                    colorItem.Button.BorderColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                    colorItem.Border.BorderColor = richTextEditor.ToolbarSettings.ColorButtonSelectionColor;
                                }
                                else
                                {
                                    colorItem.Button.BorderColor = Color.White;
                                    colorItem.Border.BorderColor = Color.FromHex("#046EE4");
                                }
                            }
                            else
                            {
                                // Other swatches lose the outer frame; with a theme their Border
                                // background also takes the toolbar background.
                                if (richTextEditor.IsThemeApplied)
                                {
                                    colorItem.Button.BorderColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                    colorItem.Border.BackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                                }
                                else
                                {
                                    colorItem.Button.BorderColor = Color.FromHex("#CDCDCD");
                                }
                                colorItem.Border.BorderColor = Color.Transparent;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Alignment sub toolbar handlers hide the sub toolbar and then apply their alignment.
        /// </summary>
        private void LeftAlignment_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.AlignLeft();
        }
        private void CenterAlignment_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.AlignCenter();
        }
        private void RightAlignment_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.AlignRight();
        }
        private void JustifyAlignment_Clicked(object sender, EventArgs e)
        {

            this.HideColorSubToolBar();
            richTextEditor.AlignFull();
        }


        /// <summary>
        /// On UWP, hides both palettes and closes the paragraph format and font family drop-downs
        /// before the alignment drop-down shows. With a theme it also recolors that drop-down.
        /// </summary>
        private void Alignment_DropDownOpened(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                if (FontColorGrid != null)
                {
                    FontColorGrid.IsVisible = false;
                }
                if (BackColorGrid != null)
                {
                    BackColorGrid.IsVisible = false;
                }
                if (fontStylecombobox != null)
                {
                    this.fontStylecombobox.ComboBox.IsDropDownOpen = false;
                }
                if (fontFamilyCombobox != null)
                {
                    this.fontFamilyCombobox.ComboBox.IsDropDownOpen = false;
                }
                if (richTextEditor.IsThemeApplied)
                {
                    (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownTextColor = richTextEditor.ToolbarSettings.TextColor;
                    (sender as Syncfusion.XForms.ComboBox.SfComboBox).DropDownBackgroundColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                    (sender as Syncfusion.XForms.ComboBox.SfComboBox).SelectedDropDownItemColor = richTextEditor.ToolbarSettings.ToolbarBackgroundColor;
                }
            }
        }

        /// <summary>
        /// Copies items added to a watched collection into the sub toolbar, on platforms other than
        /// iOS and macOS. Only Add actions are handled, and each new item must be an SfToolbarItem,
        /// or the cast throws.
        /// </summary>
        internal void OnColorToolbarItemChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.macOS && e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    this.toolbarContainer.SubToolbar.ToolbarItems.Add((SfToolbarItem)item);
                }
            }
        }

        /// <summary>
        /// Hides the sub toolbar grid when a sub toolbar exists. It resets the background of the
        /// color buttons and, outside UWP, of the alignment button. The UWP palettes are left as
        /// they are.
        /// </summary>
        internal void HideColorSubToolBar()
        {
            if (this.toolbarContainer.SubToolbar != null)
                this.toolbarContainer.SubToolbarGrid.IsVisible = false;
            if (fontColorButton != null)
            {
                fontColorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
            if (backcolorButton != null)
            {
                backcolorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
            if (Device.RuntimePlatform != Device.UWP && alignmentButton != null)
            {
                alignmentButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
            }
        }

        /// <summary>
        /// Shows the sub toolbar with only the color group visible and stores parent as its
        /// parentItem; the caller sets toolbarParent.
        /// </summary>
        internal void DisplayColorSubToolBar(string parent)
        {
            toolbarContainer.SubToolbar.parentItem = parent;
            toolbarContainer.SubToolbarGrid.IsVisible = true;
            this.ShowToolbarItems(toolbarContainer.SubToolbar.ToolbarItems, "color");
        }

        /// <summary>
        /// Shows the items whose ParentGroup equals group and hides all others, so swatches,
        /// alignment buttons and link actions share one bar. Items with no ParentGroup are hidden.
        /// </summary>
        private void ShowToolbarItems(SfToolbarItemCollection toolbarItems, string group)
        {
            foreach (var item in toolbarItems)
            {
                if (item.ParentGroup != group)
                {
                    this.ToggleVisibility(item, false);
                }
                else
                {
                    this.ToggleVisibility(item, true);
                }
            }
        }

        /// <summary>
        /// For SfButtonItemExt items the Border's visibility is set together with the Button's.
        /// </summary>
        private void ToggleVisibility(SfToolbarItem item, bool visibility)
        {
            item.Button.IsVisible = visibility;
            var sfItemButton = item as SfButtonItemExt;
            if (sfItemButton != null)
            {
                sfItemButton.Border.IsVisible = visibility;
            }
        }

        /// <summary>
        /// Same as DisplayColorSubToolBar for the align group, but it also stores parent in
        /// toolbarParent.
        /// </summary>
        internal void DisplayAlignmentSubToolBar(string parent)
        {
            toolbarParent = parent;
            toolbarContainer.SubToolbar.parentItem = parent;
            this.toolbarContainer.SubToolbarGrid.IsVisible = true;
            this.ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "align");
        }

        /// <summary>
        /// Reflects the editor's reported formatting status onto the toolbar. With a theme,
        /// TOGGLE_COLOR is refreshed and the status stored. For an editable editor the rest is
        /// queued: hide the sub toolbar, then update each control. Hiding comes first so
        /// UpdateHyperlinkToolbar can reopen the bar with link actions. A read-only editor gets no
        /// visual update.
        /// </summary>
        internal void UpdateToolbar(SfToolbarStatus status)
        {
            if (richTextEditor.IsThemeApplied)
            {
                this.TOGGLE_COLOR = this.richTextEditor.ToolbarSettings.ButtonToggleColor;
                CurrentToolbarStatus = status;
            }
            // The queued action runs on the main thread, so view properties change on the UI
            // thread.
            if (!this.richTextEditor.ReadOnly)
                Device.BeginInvokeOnMainThread(() =>
            {
                this.toolbarContainer.HideSubToolbar();
                this.UpdateToolbarItem(boldButton, status.bold);
                this.UpdateToolbarItem(italicButton, status.italic);
                this.UpdateToolbarItem(underlineButton, status.underline);
                this.UpdateFontColor(status);
                this.UpdateBackColor(status);
                this.UpdateFontSize(status);
                this.UpdateToolbarItem(numberListButton, status.orderedlist);
                this.UpdateToolbarItem(bulletListButton, status.unorderedlist);
                this.UpdateAlignment(status);
                this.UpdateFontStyle(status);
                if (Device.RuntimePlatform == Device.UWP && !richTextEditor.IsThemeApplied)
                {
                    // Undo and Redo only exist on UWP without a theme, the same condition used to
                    // create them.
                    this.UpdateUndoRedoStatus();
                }
                UpdateHyperlinkToolbar(status.createlink);
            });
        }

        /// <summary>
        /// When status reports a link, fills both entries from the editor and shows the sub toolbar
        /// with only the link actions. Otherwise it leaves the bar as UpdateToolbar left it,
        /// hidden.
        /// </summary>
        private void UpdateHyperlinkToolbar(bool createlink)
        {
            if (createlink)
            {
                HyperLinkTextEntry.Text = richTextEditor.TitleText;
                HyperLinkUrlEntry.Text = richTextEditor.URLString;
                InitializeSubToolBarOnDemand();
                toolbarParent = "hyperlink";
                toolbarContainer.SubToolbar.parentItem = "hyperlink";
                this.toolbarContainer.SubToolbarGrid.IsVisible = true;
                ShowToolbarItems(this.toolbarContainer.SubToolbar.ToolbarItems, "hyperlink");
            }
        }

        /// <summary>
        /// Enables Undo or Redo with toolbar colors when the editor's matching flag is set, and
        /// otherwise disables it with the gray look. Missing buttons are skipped.
        /// </summary>
        private void UpdateUndoRedoStatus()
        {
            if (!this.richTextEditor.ReadOnly)
            {
                if (this.richTextEditor.EnableUndo && UndoButton != null)
                {
                    UndoButton.Button.IsEnabled = true;
                    UndoButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    UndoButton.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    UndoButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                else if (UndoButton != null)
                {
                    UndoButton.Button.IsEnabled = false;
                    UndoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    UndoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    UndoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
                if (this.richTextEditor.EnableRedo && RedoButton != null)
                {
                    RedoButton.Button.IsEnabled = true;
                    RedoButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    RedoButton.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    RedoButton.Button.TextColor = richTextEditor.ToolbarSettings.TextColor;
                }
                else if (RedoButton != null)
                {
                    RedoButton.Button.IsEnabled = false;
                    RedoButton.Button.BackgroundColor = Color.FromHex("#FAFAF9");
                    RedoButton.Button.BorderColor = Color.FromHex("#FAFAF9");
                    RedoButton.Button.TextColor = Color.FromHex("#4D333333");
                }
            }
        }

        /// <summary>
        /// Sets IsChecked from isEnabled, which drives the visual states when no theme is applied.
        /// With a theme, the background is set to TOGGLE_COLOR or the toolbar background, and on
        /// UWP the border as well. A null item, meaning an option that was not created, is ignored.
        /// </summary>
        private void UpdateToolbarItem(SfToolbarItem item, bool isEnabled)
        {
            if (item != null)
            {
                if (isEnabled)
                {
                    item.Button.IsChecked = true;
                    if (richTextEditor.IsThemeApplied)
                    {
                        item.Button.BackgroundColor = TOGGLE_COLOR;
                        if (Device.RuntimePlatform == Device.UWP)
                        {
                            item.Button.BorderColor = TOGGLE_COLOR;
                        }
                    }
                }
                else
                {
                    item.Button.IsChecked = false;
                    if (richTextEditor.IsThemeApplied)
                    {
                        item.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                        if (Device.RuntimePlatform == Device.UWP)
                        {
                            item.Button.BorderColor = richTextEditor.ToolbarSettings.BackgroundColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the reported size without its pt suffix; for example, 14pt becomes 14. Outside UWP
        /// the picker selection follows the button. If the report is empty, 12 is shown outside
        /// UWP. On UWP the combo text is reset to 12 only when DefaultFontSize equals
        /// double.PositiveInfinity.
        /// </summary>
        private void UpdateFontSize(SfToolbarStatus status)
        {
            if (fontSizeButton != null || fontSizeCombobox != null)
            {
                if (!(string.IsNullOrEmpty(status.fontsize)))
                {
                    if (Device.RuntimePlatform != Device.UWP)
                    {
                        if (sizePicker != null)
                        {
                            sizePicker.SelectedItem = status.fontsize.Replace("pt", "");
                        }
                        fontSizeButton.Text = status.fontsize.Replace("pt", "");
                    }
                    else
                    {
                        fontSizeCombobox.ComboBox.Text = status.fontsize.Replace("pt", "");
                    }
                }
                else
                {
                    if (Device.RuntimePlatform != Device.UWP)
                    {
                        if (sizePicker != null)
                        {
                            sizePicker.SelectedItem = "12";
                        }
                        fontSizeButton.Text = "12";
                    }
                    else
                    {
                        if (richTextEditor.DefaultFontSize == double.PositiveInfinity)
                            fontSizeCombobox.ComboBox.Text = "12";
                    }
                }
            }
        }

        /// <summary>
        /// Frames and tints the text color button only when the reported color is set, is not
        /// 000000, is not inside a link, and is not the editor's default. Example: E00009 draws the
        /// frame in that color with the toggled background. An empty value restores the plain look.
        /// SetColorBorder later compares swatches against this frame color.
        /// </summary>
        private void UpdateFontColor(SfToolbarStatus status)
        {
            if (fontColorButton != null)
            {
                if (!(string.IsNullOrEmpty(status.fontcolor)) && status.fontcolor != "000000" && !status.createlink && status.fontcolor != richTextEditor.DefaultFontColorHexaValue)
                {
                    fontColorButton.Border.BorderColor = Color.FromHex(status.fontcolor);
                    if (richTextEditor.IsThemeApplied)
                    {
                        fontColorButton.Button.BorderColor = TOGGLE_COLOR;
                        fontColorButton.Border.BackgroundColor = TOGGLE_COLOR;
                    }
                    else
                    {
                        fontColorButton.Button.BorderColor = Color.White;
                    }
                    fontColorButton.Button.BackgroundColor = TOGGLE_COLOR;
                    fontColorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                }
                else
                {
                    fontColorButton.Button.BorderColor = Color.Transparent;
                    fontColorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    fontColorButton.Border.BorderColor = Color.Transparent;
                    fontColorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                    if (richTextEditor.IsThemeApplied)
                    {
                        fontColorButton.Border.BackgroundColor = Color.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// Same as UpdateFontColor for the highlight button. FFFFFE counts as no highlight; it is
        /// the value DefaultButton_Clicked applies.
        /// </summary>
        private void UpdateBackColor(SfToolbarStatus status)
        {
            if (backcolorButton != null)
            {
                if (!(string.IsNullOrEmpty(status.backgroundcolor)) && status.backgroundcolor != "FFFFFE")
                {
                    backcolorButton.Border.BorderColor = Color.FromHex(status.backgroundcolor);
                    if (richTextEditor.IsThemeApplied)
                    {
                        backcolorButton.Button.BorderColor = TOGGLE_COLOR;
                        backcolorButton.Border.BackgroundColor = TOGGLE_COLOR;
                    }
                    else
                    {
                        backcolorButton.Button.BorderColor = Color.White;
                    }
                    backcolorButton.Button.BackgroundColor = TOGGLE_COLOR;
                    backcolorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                }
                else
                {
                    backcolorButton.Border.BorderColor = Color.Transparent;
                    backcolorButton.Button.BorderColor = Color.Transparent;
                    backcolorButton.Button.BackgroundColor = richTextEditor.ToolbarSettings.BackgroundColor;
                    backcolorButton.Button.FontSize = Device.RuntimePlatform == Device.Android ? 18 : 24;
                    if (richTextEditor.IsThemeApplied)
                    {
                        backcolorButton.Border.BackgroundColor = Color.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the reported block tag back to its label: p, h1 to h4, code, blockquote. Outside
        /// UWP the button and picker selection change, with headings in bold and the rest regular.
        /// On UWP only the combo text changes. An empty or unknown tag leaves the control
        /// unchanged.
        /// </summary>
        private void UpdateFontStyle(SfToolbarStatus status)
        {
            if (fontStyleButton != null || fontStylecombobox != null)
            {
                if (!(string.IsNullOrEmpty(status.formats)))
                {
                    switch (status.formats)
                    {
                        case "p":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Paragraph;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Paragraph;
                                fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Paragraph;
                            }
                            break;
                        case "h1":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Heading1;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Heading1;
                                fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading1;
                            }
                            break;
                        case "h2":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Heading2;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Heading2;
                                fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading2;
                            }
                            break;
                        case "h3":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Heading3;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Heading3;
                                fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading3;
                            }
                            break;
                        case "h4":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Heading4;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Heading4;
                                fontStyleButton.Button.FontAttributes = FontAttributes.Bold;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Heading4;
                            }
                            break;
                        case "code":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Code;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Code;
                                fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Code;
                            }
                            break;
                        case "blockquote":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                if (stylePicker != null)
                                {
                                    stylePicker.SelectedItem = RichTextEditorResourceManager.Quotation;
                                }
                                fontStyleButton.Text = RichTextEditorResourceManager.Quotation;
                                fontStyleButton.Button.FontAttributes = FontAttributes.None;
                            }
                            else
                            {
                                fontStylecombobox.ComboBox.Text = RichTextEditorResourceManager.Quotation;
                            }
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Use to update Alignment Toolbar
        /// </summary>
        /// <param name="status"> Holds the current status of toolbar </param>
        private void UpdateAlignment(SfToolbarStatus status)
        {
            // Outside UWP the button shows the matching glyph. On UWP the combo box is selected by
            // value for left and right, and by index 1 or 3 for center or justify. With no
            // reported alignment the default is left, or right on UWP under right-to-left flow. An
            // unknown value changes nothing.
            if (alignmentButton != null || alignmentCombobox != null)
            {
                if (!(string.IsNullOrEmpty(status.alignments)))
                {
                    switch (status.alignments)
                    {
                        case "justifyleft":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                alignmentButton.Button.Text = LeftAlignment;
                            }
                            else
                            {
                                alignmentCombobox.ComboBox.SelectedValue = ("Align Left");
                            }
                            break;
                        case "justifycenter":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                alignmentButton.Button.Text = CenterAlignment;
                            }
                            else
                            {
                                alignmentCombobox.ComboBox.SelectedIndex = 1;
                            }
                            break;
                        case "justifyright":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                alignmentButton.Button.Text = RightAlignment;
                            }
                            else
                            {
                                alignmentCombobox.ComboBox.SelectedValue = ("Align Right");
                            }
                            break;
                        case "justifyfull":
                            if (Device.RuntimePlatform != Device.UWP)
                            {
                                alignmentButton.Button.Text = Justify;
                            }
                            else
                            {
                                alignmentCombobox.ComboBox.SelectedIndex = 3;
                            }
                            break;
                    }
                }
                else
                {
                    if (Device.RuntimePlatform != Device.UWP)
                    {
                        alignmentButton.Button.Text = LeftAlignment;
                    }
                    else
                    {
                        if (richTextEditor.EffectiveFlowDirection != EffectiveFlowDirection.RightToLeft)
                        {
                            alignmentCombobox.ComboBox.SelectedValue = "Align Left";
                        }
                        else
                        {
                            alignmentCombobox.ComboBox.SelectedValue = "Align Right";
                        }
                    }
                }
            }
        }
        #endregion private method
        /// <summary>
        /// Closes the UWP size, alignment and paragraph format drop-downs, skipping any that were
        /// not created.
        /// </summary>
        internal void CollapseComboBox()
        {
            if (this.fontSizeCombobox != null)
            {
                this.fontSizeCombobox.comboBox.IsDropDownOpen = false;
            }
            if (this.alignmentCombobox != null)
            {
                this.alignmentCombobox.comboBox.IsDropDownOpen = false;
            }
            if (this.fontStylecombobox != null)
            {
                this.fontStylecombobox.comboBox.IsDropDownOpen = false;
            }
        }
        /// <summary>
        /// Called by the popup's confirm command. If the decline caption contains INSERT, the URL
        /// and display text are inserted as a new link. Otherwise the current link is edited with
        /// them, as happens after EditHyperlinkButton_Clicked sets UPDATE. The check is case
        /// sensitive.
        /// </summary>
        internal void InsertHyperlink()
        {
            if (this.HyperlinkLayout.PopupView.DeclineButtonText.Contains("INSERT"))
            {
                richTextEditor.InsertHyperlink(this.HyperLinkUrlEntry.Text, this.HyperLinkTextEntry.Text);
            }
            else
            {
                richTextEditor.EditHyperlink(this.HyperLinkUrlEntry.Text, this.HyperLinkTextEntry.Text);
            }
        }
        #region subclass
        /// <summary>
        /// Command bound to the popup's decline button. CanExecute returns true for any parameter,
        /// and Execute ignores its parameter and forwards to InsertHyperlink.
        /// </summary>
        internal class DeclineButtonCustomCommand : ICommand
        {

            public event EventHandler CanExecuteChanged;
            internal ToolbarHelper ToolbarHelper;
            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                this.ToolbarHelper.InsertHyperlink();
            }
        }
        #endregion
    }
#pragma warning restore
}
