using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Threading;
using Java.Lang.Ref;
using Syncfusion.XForms.Android.PopupLayout;
using WebView = Android.Webkit.WebView;

namespace Syncfusion.XForms.Android.RichTextEditor
{
    /// <summary>
    /// Provides the initialization of the RichTextEditor renderer.
    /// </summary>
    /// <related topic="Getting Started">{2417E06D-83C8-4E23-9A7C-0C43D5DC7B90}</related>
    /// <exclude/>
    [Preserve (AllMembers = true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SfRichTextEditorRenderer
    {
        /// <summary>
        /// Initializes the rendering properties of the RichTextEditor.
        /// </summary>
        /// <param name="context"></param>
        public static void Init(Context context)
        {
            // Public entry point; all the setup is done by the internal renderer.
            SfRichTextEditorRendererExt.Init(context);
        }
    }
    /// <summary>
    /// Supplies the UI culture of the calling thread, so the result depends on the thread that
    /// asks.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal class AndroidResource : IResource
    {
        public CultureInfo GetCulture()
        {
            return Thread.CurrentThread.CurrentUICulture;
        }
    }

    /// <summary>
    /// WebView that owns the two runnables posted for height measurement and fitting; both are
    /// bound to the renderer passed in.
    /// </summary>
    internal class WebViewExt : WebView
    {
        public WebViewExt(Context context, SfRichTextEditorRendererExt richTextEditorRenderer) : base(context)
        {
            this.Runnable = new PostRunnable(richTextEditorRenderer);
            this.FitRunnable = new FitRunnable(richTextEditorRenderer);
        }
        internal PostRunnable Runnable
        {
            get; set;
        }
        internal FitRunnable FitRunnable
        {
            get; set;
        }
        /// <summary>
        /// Dispose the unmanaged resource
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Pending posts are removed and the renderer reference is cleared before base
            // disposal, so a queued Run cannot touch a disposed renderer. The Handle check skips
            // runnables whose Java peer is already gone.
            if (Runnable != null && Runnable.Handle != System.IntPtr.Zero)
            {
                RemoveCallbacks(Runnable);
                Runnable.Clear();
                Runnable = null;
            }
            if (FitRunnable != null && FitRunnable.Handle != System.IntPtr.Zero)
            {
                RemoveCallbacks(FitRunnable);
                FitRunnable.Clear();
                FitRunnable = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Asks the page for its scroll height. Run checks for null because it can still execute after
    /// Clear.
    /// </summary>
    [global::Android.Runtime.Preserve(AllMembers = true)]
    class PostRunnable : Java.Lang.Object, Java.Lang.IRunnable
    {
        private SfRichTextEditorRendererExt richTextRender;

        internal PostRunnable (SfRichTextEditorRendererExt richTextRender)
        {
            this.richTextRender = richTextRender;
        }

        public void Run()
        {
            if (richTextRender != null && richTextRender.Control != null)
                richTextRender.Control.EvaluateJavascript("javascript: getScrollHeight()", null);
            
        }
        internal void Clear()
        {
            richTextRender = null;
        }
    }

    /// <summary>
    /// Sends a minimum height to the page. Height is converted by a truncating cast after 2 is
    /// subtracted: 350.7 becomes 348.7 and is sent as "348px".
    /// </summary>
    [global::Android.Runtime.Preserve(AllMembers = true)]
    class FitRunnable : Java.Lang.Object, Java.Lang.IRunnable
    {
        private SfRichTextEditorRendererExt richTextRender;

        internal FitRunnable(SfRichTextEditorRendererExt richTextRender)
        {
            this.richTextRender = richTextRender;
        }
        internal double Height { get; set; }

        public void Run()
        {
            if (richTextRender != null && richTextRender.Control != null)
            {
                richTextRender.Control.EvaluateJavascript("javascript: minHeight('" + (int)(Height - 2) + "px')", null);
            }
        }
        internal void Clear()
        {
            richTextRender = null;
        }
    }

    /// <summary>
    /// Evaluates one script when the posted runnable runs on the UI thread.
    /// </summary>
    [global::Android.Runtime.Preserve(AllMembers = true)]
    class ScriptRunnable : global::Java.Lang.Object, global::Java.Lang.IRunnable
    {
        global::Android.Webkit.WebView webView;
        string script;

        public ScriptRunnable(global::Android.Webkit.WebView webView, string script)
        {

            this.webView = webView;
            this.script = script;
        }

        public void Run()
        {
            webView.EvaluateJavascript(script, null);
        }
    }


    /// <summary>       
    /// Represents an Android Formatter that implements the <see cref="Syncfusion.XForms.RichTextEditor.IFormatter" />interface.       
    /// </summary>       
    [global::Android.Runtime.Preserve(AllMembers = true)]
    class SfRTEFormatter : IFormatter
    {
        /// <summary>
        /// Escapes a value for use inside single-quoted, double-quoted or backtick JavaScript
        /// literals; null becomes an empty string. Escaping '$' keeps "${" from being read as
        /// interpolation in template literals, and U+2028 and U+2029 are escaped because they end a
        /// line in JavaScript source. For example, a'b becomes a\'b.
        /// </summary>
        private static string EscapeScriptString(string value)
        {
            if (value == null)
                return string.Empty;
            var builder = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '\'': builder.Append("\\'"); break;
                    case '"': builder.Append("\\\""); break;
                    case '`': builder.Append("\\`"); break;
                    case '$': builder.Append("\\$"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\u2028': builder.Append("\\u2028"); break;
                    case '\u2029': builder.Append("\\u2029"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Load data into RichTextEditor.
        /// </summary>
        /// <param name="nativeObject">The Native object</param>
        /// <param name="data">The Data</param>
        public void LoadData(object nativeObject, string data)
        {
            if(nativeObject != null)
            {
                WebView view = nativeObject as WebView;

                // The HTML goes into a backtick literal so that multi-line content fits in one
                // call; it is posted, so it runs on the UI thread even when called from another
                // thread.
                view.Post(new ScriptRunnable(view,string.Format("javascript: load(`{0}`)",EscapeScriptString(data))));
            }
        }
        /// <summary>
        /// This method is used to bolden the selected Text
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ToggleBold(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: toggleBold()", null);
        }
        /// <summary>
        /// This method is used to italicize the selected Text
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ToggleItalic(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: toggleItalic()", null);
        }
        /// <summary>
        /// This method is used to underscore the selected Text
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ToggleUnderline(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: toggleUnderline()", null);
        }
        /// <summary>
        /// This method is used to list selected Text with numbers.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ToggleNumberedList(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: toggleNumberedList()", null);
        }
        /// <summary>
        /// This method is used to list selected Text with a list item.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ToggleBulletList(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: toggleBulletList()", null);
        }
        /// <summary>
        /// This method is used to apply heading Format to the selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="heading"></param>
        public void SetParagraphFormat(object nativeObject, string heading)
        {
            // Unlike most methods here, a value that is not a WebView is ignored rather than
            // dereferenced.
            WebView view = nativeObject as WebView;

            if(view !=null)
            view.EvaluateJavascript("javascript: setParagraphFormat('" + EscapeScriptString(heading) + "')", null);
        }
        /// <summary>
        /// This method is used to clear all the formats applied to the selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ClearFormat(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: clearFormat()", null);
        }
        /// <summary>
        /// This method is used to apply a font size to the selected Text
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="value"></param>
        public void SetFontSize(object nativeObject,string value)
        {
            WebView view = nativeObject as WebView;
            if (view != null)
                view.EvaluateJavascript("javascript: setFontSize('" + EscapeScriptString(value) + "')",null);
        }
        /// <summary>
        /// This  method is used to apply a font color to the selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="color"></param>
        public void SetFontColor(object nativeObject, string color)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setFontColor('" + EscapeScriptString(color) + "')", null);

        }
        /// <summary>
        /// This method is used to insert an image into RichTextEditor.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="base64String"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        public void InsertImageSource(object nativeObject, string base64String, string height, string width,bool isBase64)
        {

            (nativeObject as WebView).EvaluateJavascript("javascript: insertImage('" + EscapeScriptString(base64String) + "','" + EscapeScriptString(height) + "','" + EscapeScriptString(width) + "','"+ isBase64.ToString().ToLower() +"')",null);

        }
        /// <summary>
        /// This method is used to highlight the selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="color"></param>
        public void HighlightColor(object nativeObject,string color)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: highlightColor('" + EscapeScriptString(color) + "')", null);
        }
        /// <summary>
        /// This method is used to left align the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void AlignLeft(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: alignLeft()",null);
        }
        /// <summary>
        /// This method is used to center align the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void AlignCenter(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: alignCenter()",null);
        }
        /// <summary>
        /// This method is used to right align the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void AlignRight(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: alignRight()",null);
        }
        /// <summary>
        /// This method is used to full align the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void AlignFull(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: alignFull()",null);
        }
        /// <summary>
        /// This method is used to apply indent to the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void IncreaseIndent(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: increaseIndent()",null);
        }
        /// <summary>
        /// This method is used to remove indent from the Selected Text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void DecreaseIndent(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: decreaseIndent()",null);
        }
        /// <summary>
        /// This method is used to focus the Editor.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void Focus(object nativeObject)
        {
            WebView webview = nativeObject as WebView;
            // Focus is requested before the keyboard is forced open, and only then is the page
            // told about the focus.
            webview.RequestFocus();
            ((webview.Context.GetSystemService(Context.InputMethodService)) as InputMethodManager).ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            webview.EvaluateJavascript("javascript: onFocus()", null);
        }
        /// <summary>
        /// This method is used to unfocus the Editor.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void Unfocus(object nativeObject)
        {
            // The keyboard is hidden using this view's window token, then the page is told that
            // focus is gone.
            WebView webview = nativeObject as WebView;
            ((webview.Context.GetSystemService(Context.InputMethodService)) as InputMethodManager).HideSoftInputFromWindow(webview.WindowToken, HideSoftInputFlags.None);
            webview.EvaluateJavascript("javascript: unFocus()",null);
        }
        /// <summary>
        /// This method is used to set placeholder.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="data"></param>
        public void PlaceHolder(object nativeObject, string data)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: placeHolder('" + EscapeScriptString(data) + "')",null);
        }
        /// <summary>
        /// This method is used to apply a font color to the placeholder.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="color"></param>
        public void SetPlaceHolderFontColor(object nativeObject, string color)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setPlaceHolderfontColor('" + EscapeScriptString(color) + "')",null);

        }
        /// <summary>
        /// This method is used to apply a font style to the placeholder.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="fontfamily"></param>
        public void SetPlaceHolderFontFamily(object nativeObject, string fontfamily, string fontStream)
        {
            WebView view = nativeObject as WebView;

            // The font face is sent before the family name that refers to it; keep this order.
            view.EvaluateJavascript("javascript: setFontFace('" + EscapeScriptString(fontfamily) + "','" + EscapeScriptString(fontStream) + "')", null);
            
            view.EvaluateJavascript("javascript: setPlaceHolderfontFamily('" + EscapeScriptString(fontfamily) + "')", null);
        }
        /// <summary>
        /// This method is used to apply a font size to the placeholder.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="size"></param>
        public void SetPlaceHolderFontSize(object nativeObject, double size)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setPlaceHolderfontSize('" + size.ToString(CultureInfo.InvariantCulture) + "')",null);
        }
        /// <summary>
        /// This method is used to undo the Formats that are applied to the text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void Undo(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: undo()",null);
        }
        /// <summary>
        /// This method is used to redo the Formats that are removed from the text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void Redo(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: redo()",null);
        }
        /// <summary>
        /// This method is used to change the text directionality.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="data"></param>
        public void EnableRTL(object nativeObject, bool data)
        {

            (nativeObject as WebView).EvaluateJavascript("javascript: enableRTL("+data.ToString().ToLower()+")",null);
        }
        /// <summary>
        /// This method is used to insert an Hyperlink.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="url"></param>
        /// <param name="text"></param>
        public void InsertHyperlink(object nativeObject, string url, string text)
        {

            (nativeObject as WebView).EvaluateJavascript("javascript: insertHyperlink('" + EscapeScriptString(url) + "','" + EscapeScriptString(text) + "')", null);

        }
        /// <summary>
        /// This method is used to edit Hyperlink
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="url"></param>
        /// <param name="text"></param>
        public void EditHyperlink (object nativeObject, string url, string text)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: editHyperlink('" + EscapeScriptString(url) + "','" + EscapeScriptString(text) + "')", null);
        }
        /// <summary>
        /// This method is used to set the read-only state of the editor.
        /// </summary>
        public void ReadOnly(object nativeObject, bool data)
        {

            (nativeObject as WebView).EvaluateJavascript("javascript: readonly("+ data.ToString().ToLower()+")", null);
        }
        /// <summary>
        /// This method is used to set a background color to the RichTextEditor.
        /// </summary>
        /// <param name="nativeObject"></param>
        /// <param name="color"></param>
        public void BackgroundColor(object nativeObject, string color)
        {
            (nativeObject as WebView).SetBackgroundColor(global::Android.Graphics.Color.ParseColor(color));
            (nativeObject as WebView).EvaluateJavascript("javascript: setBackgroundColor('" + EscapeScriptString(color) + "')", null);
        }
        /// <summary>
        /// This method is used to preserve cursor position for the Selected text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void PreserveRange(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: preserveRange()",null);
        }
        /// <summary>
        /// This method is used to remove Hyperlink from the text.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void RemoveHyperlink(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: removeHyperlink()",null);
        }
        /// <summary>
        /// This method is used to get scroll Height for autosize.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void GetScrollHeight(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: getScrollHeight()", null);

        }
        /// <summary>
        /// This method is used to show toolbar.
        /// </summary>
        /// <param name="nativeObject"></param>
        public void ShowToolbar(object nativeObject)
        {

        }
        /// <summary>
        /// This method is used to hide toolbar.
        /// </summary>
        /// <param name="nativeObject"></param> 
        public void HideToolbar(object nativeObject)
        {

        }

        /// <summary>
        /// Unlike FitRunnable, no 2 is subtracted here: 350.9 is sent as "350px". This needs a
        /// WebViewExt, not just any WebView.
        /// </summary>
        public void SetMinimumHeight(object nativeObject, double webViewHeight)
        { 
            (nativeObject as WebViewExt).EvaluateJavascript("javascript: minHeight('" + (int)webViewHeight + "px')", null);
        }
        public void ApplyFont(object nativeObject, string fontName)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setFontName('"+EscapeScriptString(fontName)+"')", null);
        }

        public void SetFont(object nativeObject, string fontName, string fontStream)
        {
            WebView view = nativeObject as WebView;
            // Both values are escaped once and reused in the two script calls.
            fontName = EscapeScriptString(fontName);
            fontStream = EscapeScriptString(fontStream);

            // The face is defined before the font name is applied; keep this order.
            view.EvaluateJavascript("javascript: setFontFace('" + fontName + "','" + fontStream + "')", null);
            
            view.EvaluateJavascript("javascript: setFontName('" + fontName + "')", null);
        }

        public void SetDefaultFont(object nativeObject, string fontName, string fontStream)
        {
            WebView view = nativeObject as WebView;
            fontName = EscapeScriptString(fontName);
            fontStream = EscapeScriptString(fontStream);

            // Same order as SetFont, but this sets the default font name instead of the current
            // one.
            view.EvaluateJavascript("javascript: setFontFace('" + fontName + "','" + fontStream + "')", null);

            view.EvaluateJavascript("javascript: setDefaultFontName('" + fontName + "')", null);
        }

        /// <summary>
        /// Invariant formatting keeps '.' as the decimal separator, so Left 8.5 is sent as "8.5px"
        /// on any locale.
        /// </summary>
        public void SetContentPadding(object nativeObject, Thickness thickness)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setPadding( '" + thickness.Left.ToString(CultureInfo.InvariantCulture) + "px' ,'" + thickness.Top.ToString(CultureInfo.InvariantCulture) + "px' ,'" + thickness.Right.ToString(CultureInfo.InvariantCulture) + "px' ,'" + thickness.Bottom.ToString(CultureInfo.InvariantCulture) + "px' )", null);
        }

        public void SetDefaultFontColor(object nativeObject, string fontColor)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: setDefaultFontColor('" + EscapeScriptString(fontColor) + "')", null);
        }

        /// <summary>
        /// Formatted with the invariant culture, so 12.5 is sent as '12.5', never '12,5'.
        /// </summary>
        public void SetDefaultFontSize(object nativeObject, double fontSize)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript:setDefaultFontSize('" + fontSize.ToString(CultureInfo.InvariantCulture) + "')", null);
        }

        public void SetToolbarSettings(object nativeObject)
        {

        }

        public void SelectRange(object nativeObject)
        {
            (nativeObject as WebView).EvaluateJavascript("javascript: selectRange()", null);
        }
    }
    /// <summary>
    /// Represents an Android view renderer class that implements the <see cref="Xamarin.Forms.Platform.Android.ViewRenderer" />class.
    /// </summary>

    internal class SfRichTextEditorRendererExt : ViewRenderer<SfRichTextEditorView, WebViewExt>
    {
        /// <summary>
        /// Global page functions that forward to the bridge registered as "jsBridge". Each target
        /// name must match an Export name on JSBridge, and the prefix must match the name used in
        /// AddJavascriptInterface.
        /// </summary>
        const string JavascriptFunction = "function invokeCSharpAction(data)" +
                                          "{jsBridge.invokeAction(data);}" +
                                          "function invokeCSharpText(data)" +
                                          "{jsBridge.invokeText(data);}" +
                                          "function invokeCSharpHtmlText(data)" +
                                          "{jsBridge.invokeHtmlText(data);}" +
                                          "function invokeCSharpSelectedValue(data)" +
                                          "{jsBridge.invokeSelectedText(data);}" +
                                          "function invokeFormatChange(data)" +
                                          "{jsBridge.invokeFormatChange(data);}" +
                                          "function invokeHyperLink(data)" +
                                          "{jsBridge.invokeHyperLink(data);}"+
                                          "function invokeTitleText(data)"+
                                          "{jsBridge.invokeTitleText(data);}"+
                                          "function invokeHyperlinkEvent()" +
                                          "{jsBridge.invokeHyperlinkEvent();}" +
                                          "function invokeScrollHeightChange(data)"+
                                          "{jsBridge.invokeScrollHeightChange(data);}";
            
        private Context context;

        private WebViewExt webView;
        private CustomLayoutListener layoutListener;

        public SfRichTextEditorRendererExt(Context context) : base(context)
        {
            this.context = context;
            SfPopupLayoutRenderer.Init();
        }

        internal SfRichTextEditorView FormWebView { get; set; }

        /// <summary>
        /// Initializes the rendering properties of the RichTextEditor.
        /// </summary>
        /// <param name="context"></param>
        public static void Init(Context context)
        {
            // The WebView built here is not kept, and its bridge has no renderer, so calls from
            // this page are ignored.
            WebViewExt webView = new WebViewExt(context,new SfRichTextEditorRendererExt(context));

            webView.SetWebViewClient(new JavascriptWebViewClient("javascript: " + JavascriptFunction));

            webView.Settings.JavaScriptEnabled=true;

            webView.AddJavascriptInterface(new JSBridge(), "jsBridge");

            string data;
            // OpenResource returns null when the name is not in the manifest; StreamReader then
            // throws ArgumentNullException.
            using (StreamReader reader = new StreamReader(OpenResource("Syncfusion.XForms.Android.RichTextEditor.Resources.richtexteditor.html")))
                data = reader.ReadToEnd();

            // The asset base URL makes relative references in the page resolve against the app's
            // assets.
            webView.LoadDataWithBaseURL("file:///android_asset/", data, "text/html", null, null);

            webView.SetWebChromeClient(new WebClientExtenstion());
        }

        [System.Security.SecuritySafeCriticalAttribute]
        internal static Stream OpenResource(string path)
        {
            // A null or empty path is rejected here; a name that is not found yields null, not an
            // exception.
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException(nameof(path));
            }

            return typeof(SfRichTextEditorRendererExt).GetTypeInfo().Assembly.GetManifestResourceStream(path);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SfRichTextEditorView> e)
        {
            // The old element's handlers are removed before the early return, so detaching leaves
            // no subscriptions behind.
            if (e.OldElement != null)
            {
                e.OldElement.SizeChanged -= FormWebView_SizeChanged;
                if (Control != null)
                    Control.Touch -= ControlTouch;
            }
            if (e.NewElement == null)
                return;
            base.OnElementChanged(e);

            FormWebView = e.NewElement;

            SfRichTextEditor editor = FormWebView.SfRichTextEditor;

            // An editor with no toolbar options and no items still gets its parent toolbar
            // initialized with None.
            if (editor.ToolbarOptions == ToolbarOptions.None && editor.Toolbar.ToolbarItems.Count==0)
                editor.ToolbarHelper.InitializeParentToolbar(ToolbarOptions.None,editor.Toolbar);
            
            // The WebView is created only once; later element changes reuse it. The display
            // density is captured at that point.
            if (Control == null)
            {
                webView = new WebViewExt(context, this);
                webView.SetWebViewClient(new JavascriptWebViewClient("javascript: " + JavascriptFunction));
                SetNativeControl (webView);
                FormWebView.displayDensity = webView.Resources.DisplayMetrics.Density;
               
            }
            // NewElement is non-null past the early return, so this runs on every element change:
            // the page is reloaded and a new bridge is registered under the same name.
            if (e.NewElement != null || e.OldElement != null)
            {
                FormWebView.NativeObject = Control;

                string data;
                using (StreamReader reader = new StreamReader(OpenResource(FormWebView.Uri)))
                    data = reader.ReadToEnd();

                Control.Settings.JavaScriptEnabled = true;

                // The bridge gets this renderer, which it holds only weakly.
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
                    
                Control.LoadDataWithBaseURL("file:///android_asset/", data, "text/html", null, null);

                Control.SetWebChromeClient(new WebClientExtenstion(FormWebView));

                Control.Touch += ControlTouch;
            }
            // The keyboard listener is added once, only for AutoSize Height, and only when an
            // Activity can be found behind the context.
            if(FormWebView.SfRichTextEditor.AutoSize == AutoSizeOption.Height && layoutListener == null)
            {
                global::Android.App.Activity activity = GetActivity(context);
                if (activity != null)
                {
                    global::Android.Views.View rootview =activity.FindViewById(global::Android.Resource.Id.Content);
                    if (rootview != null)
                    {
                        layoutListener = new CustomLayoutListener(rootview, FormWebView.SfRichTextEditor);
                        rootview.ViewTreeObserver.AddOnGlobalLayoutListener(layoutListener);
                    }
                }

            }
            
            // Paired with the removal at the top of this method and in Dispose.
            FormWebView.SizeChanged += FormWebView_SizeChanged;
          
        }

        protected override void OnCreateContextMenu(global::Android.Views.IContextMenu menu)
        {
            base.OnCreateContextMenu(menu);
        }

        /// <summary>
        /// Dispose the unmanaged resource
        /// </summary>
        [System.Security.SecuritySafeCriticalAttribute]
        protected override void Dispose(bool disposing)
        {
            // The listener is removed from the same content view it was added to, then disposed.
            global::Android.App.Activity activity = GetActivity(context);
            if (activity != null)
            {
                global::Android.Views.View rootview = activity.FindViewById(global::Android.Resource.Id.Content);
                if (rootview != null && layoutListener != null)
                {
                    rootview.ViewTreeObserver.RemoveOnGlobalLayoutListener(layoutListener);
                    layoutListener.Dispose();
                    layoutListener = null;
                }
            }
            if (FormWebView != null)
                FormWebView.SizeChanged -= FormWebView_SizeChanged;
            // The base is disposed before the WebView; the Touch handler is removed first so no
            // event reaches a disposed renderer.
            base.Dispose(disposing);
            if (webView != null)
            {
                webView.Touch -= ControlTouch;
                webView.Dispose();
                // NativeObject is cleared so the formatter no longer targets the disposed view.
                if (FormWebView != null && FormWebView.NativeObject != null)
                    FormWebView.NativeObject = null;
            }
        }
        private static global::Android.App.Activity GetActivity(Context context)
        {
            // Unwraps the context through BaseContext until an Activity is found; returns null
            // when the chain ends without one.
            for (ContextWrapper ctxWrapper = context as ContextWrapper; ctxWrapper != null; ctxWrapper = ctxWrapper.BaseContext as ContextWrapper)
            {
                global::Android.App.Activity activity = ctxWrapper as global::Android.App.Activity;
                if (activity != null)
                {
                    return activity;
                }
            }

            return null;
        }

        private void ControlTouch(object sender, global::Android.Views.View.TouchEventArgs e)
        {
            switch (e.Event.Action)
            {
                
                case MotionEventActions.Down:
                    // On Down the parent is told not to intercept, so the WebView receives the
                    // whole gesture; Up gives control back.
                    Control.Parent.RequestDisallowInterceptTouchEvent(true);
                    break;
                case MotionEventActions.Up:
                    Control.Parent.RequestDisallowInterceptTouchEvent(false);
                    break;
            }

            // A Touch subscription marks the event handled by default, so the WebView's own
            // handling is called explicitly here.
            Control.OnTouchEvent(e.Event);

        }

        void FormWebView_SizeChanged(object sender, System.EventArgs e)
        {

            // Beyond fixes the page height at the view height minus 2, so 300 is sent as "298px".
            // Otherwise the page height is reset to auto and re-measured 100 ms later.
            if (FormWebView.SfRichTextEditor.AutoSize == AutoSizeOption.Beyond)
            {
                webView.EvaluateJavascript("javascript: fitHeight('" + (int)(FormWebView.Height-2) + "px')", null);
            }
           else
            {
                webView.EvaluateJavascript("javascript: fitHeight('auto')", null);
                webView.PostDelayed(webView.Runnable, 100);
            }
                
        }
    }


    /// <summary>
    /// While the visible frame is smaller than the root view, which happens when the keyboard is
    /// shown, it lowers MaximumHeightRequest to the visible height and restores it afterwards.
    /// </summary>
    [global::Android.Runtime.Preserve(AllMembers = true)]
    class CustomLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private SfRichTextEditor richTextEditor;
        [System.Security.SecuritySafeCriticalAttribute]
        internal CustomLayoutListener(global::Android.Views.View rootView, SfRichTextEditor richTextEditor)
        {
            RootView = rootView;
            this.richTextEditor = richTextEditor;
        }

        /// <summary>
        /// Holds the MaximumHeightRequest value from before it was lowered; 0 means nothing is
        /// cached.
        /// </summary>
        internal double CacheValue { get; set; }
        internal global::Android.Views.View RootView { get; set; }

        /// <summary>
        /// Update the layout when keyboard shown
        /// </summary>
        [System.Security.SecuritySafeCriticalAttribute]
        public void OnGlobalLayout()
        {
            using (Rect rect = new Rect())
            {

                if (RootView != null && richTextEditor.AutoSize == AutoSizeOption.Height)
                {
                    RootView.GetWindowVisibleDisplayFrame(rect);
                    var navBarId = RootView.Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
                    var statusBarId = RootView.Resources.GetIdentifier("status_bar_height", "dimen", "android");
                    int navBarHeight = 0;
                    int statusBarHeight = 0;
                    // The status bar height is read only when the navigation bar resource exists;
                    // otherwise both stay 0.
                    if (navBarId > 0)
                    {
                        navBarHeight = RootView.Resources.GetDimensionPixelSize(navBarId);
                        statusBarHeight = RootView.Resources.GetDimensionPixelSize(statusBarId);
                    }
                    var rootviewHeight = RootView.RootView.Height;
                    double toolbarHeight=0;
                    if (richTextEditor.ShowToolbar)
                        toolbarHeight = richTextEditor.toolbarHeight;
                    // A bottom equal to the root height, with or without the navigation bar, means
                    // nothing is covering the view, and the result is 0. Otherwise the visible
                    // height less the status bar is converted to DIPs and the toolbar height is
                    // added. For example, bottom 1200, status bar 60, density 2 and toolbar 50
                    // give 1140 / 2 + 50 = 620.
                    var heightDifference = (rootviewHeight != rect.Bottom && rootviewHeight != rect.Bottom + navBarHeight) ? ((rect.Bottom - statusBarHeight) / RootView.Resources.DisplayMetrics.Density) + toolbarHeight : 0;
                    if (heightDifference > 0)
                    {
                        // The maximum is lowered only when it exceeds the available height, and
                        // the old value is kept so it can be restored.
                        if (richTextEditor.MaximumHeightRequest > heightDifference)
                        {
                            CacheValue = richTextEditor.MaximumHeightRequest;
                            richTextEditor.MaximumHeightRequest = heightDifference;
                        }
                    }
                    else if(CacheValue != 0)
                    {
                        // Once the frame is full height again, the cached maximum is restored and
                        // the cache is reset.
                        richTextEditor.MaximumHeightRequest = CacheValue;
                       CacheValue = 0;
                    }
                }
            }
        }
    }
}
