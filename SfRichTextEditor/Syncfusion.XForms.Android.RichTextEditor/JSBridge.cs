/*
 * Exposes methods to the editor page's JavaScript and copies the values it sends into the
 * SfRichTextEditor reached through the renderer. The renderer is held only weakly. Each call does
 * nothing once the renderer has been collected, or if the bridge was built with the parameterless
 * constructor. Toolbar state arrives as JSON and is deserialized into SfToolbarStatus. The format,
 * hyperlink and height callbacks move their work to the main thread with
 * Device.BeginInvokeOnMainThread. The other callbacks set editor properties directly on the thread
 * that calls the bridge.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Android.Webkit;
using Java.Interop;
using Java.Lang;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;

namespace Syncfusion.XForms.Android.RichTextEditor
{
    [System.Security.SecuritySafeCritical]
    internal class JSBridge : Java.Lang.Object
    {
        /// <summary>
        /// A weak reference lets the renderer be collected even while the WebView still holds this
        /// bridge object.
        /// </summary>
        private readonly System.WeakReference<SfRichTextEditorRendererExt> hybridWebViewRenderer;

        public JSBridge(SfRichTextEditorRendererExt hybridRenderer)
        {
            hybridWebViewRenderer = new System.WeakReference<SfRichTextEditorRendererExt>(hybridRenderer);
        }

        /// <summary>
        /// Leaves hybridWebViewRenderer null, so every exported method returns without doing
        /// anything.
        /// </summary>
        internal JSBridge()
        {
        }

        /// <summary>
        /// Export gives the Java-visible name that page script calls, and JavascriptInterface is
        /// what lets the WebView expose the method to script.
        /// </summary>
        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                // Encoding.Unicode produces UTF-16LE bytes, which DataContractJsonSerializer can
                // read because it detects the stream's encoding.
                using (var jsonResponse = new MemoryStream(Encoding.Unicode.GetBytes(data)))
                {
                    var ser = new DataContractJsonSerializer(typeof(SfToolbarStatus));
                    var toolbarStatus = (SfToolbarStatus)ser.ReadObject(jsonResponse);
                    // The parsed state goes straight to the toolbar on the calling thread, without
                    // moving to the main thread.
                    hybridRenderer.FormWebView.SfRichTextEditor.ToolbarHelper.UpdateToolbar(toolbarStatus);
                }
            }
        }

        [JavascriptInterface]
        [Export("invokeText")]
        public void InvokeText(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                var richTextEditor = hybridRenderer.FormWebView.SfRichTextEditor;
                // Text and RawString both receive the same plain text before TextChanged is
                // raised, so handlers see the new value.
                richTextEditor.Text = richTextEditor.RawString = data;
                var textEventArgs = new Syncfusion.XForms.RichTextEditor.TextChangedEventArgs(data);
                richTextEditor.OnTextChanged(textEventArgs);
            }
        }

        [JavascriptInterface]
        [Export("invokeHtmlText")]
        public void InvokeHtmlText(string data)
        {
            // The extra checks make sure Post is called only on a control whose native handle
            // still exists and whose Runnable is set.
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer) && hybridRenderer.Control != null && hybridRenderer.Control.Runnable != null && hybridRenderer.Control.Handle != System.IntPtr.Zero)
            {
                // The runnable is queued on the control's UI thread and runs after the three
                // properties below have been assigned.
                hybridRenderer.Control.Post(hybridRenderer.Control.Runnable);
                var richTextEditor = hybridRenderer.FormWebView.SfRichTextEditor;
                // HtmlText, RawString and HtmlString all end up holding the same markup.
                richTextEditor.HtmlText = richTextEditor.RawString = data;
                richTextEditor.HtmlString = data;
            }
        }

        [JavascriptInterface]
        [Export("invokeSelectedText")]
        public void InvokeSelectedText(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                hybridRenderer.FormWebView.SfRichTextEditor.SelectedText = data;
            }
        }

        [JavascriptInterface]
        [Export("invokeHyperLink")]
        public void InvokeHyperLink(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                // InvokeHyperlinkEvent later reads this value, together with TitleText.
                hybridRenderer.FormWebView.SfRichTextEditor.URLString = data;
            }
        }

        [JavascriptInterface]
        [Export("invokeTitleText")]
        public void InvokeTitleText(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                hybridRenderer.FormWebView.SfRichTextEditor.TitleText = data;
            }
        }

        [JavascriptInterface]
        [Export("invokeFormatChange")]
        public void InvokeFormatChange(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                using (var jsonResponse = new MemoryStream(Encoding.Unicode.GetBytes(data)))
                {
                    var ser = new DataContractJsonSerializer(typeof(SfToolbarStatus));
                    var toolbarStatus = (SfToolbarStatus)ser.ReadObject(jsonResponse);
                    // Deserialization happens on the calling thread; only raising FormatChanged is
                    // moved to the main thread, where handlers can touch the UI.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        var richTextEditor = hybridRenderer.FormWebView.SfRichTextEditor;
                        var formatChangedEventArgs = new FormatChangedEventArgs(toolbarStatus);
                        richTextEditor.OnFormatChanged(formatChangedEventArgs);
                    });
                }
            }
        }

        [JavascriptInterface]
        [Export("invokeHyperlinkEvent")]
        public void InvokeHyperlinkEvent()
        {
            if (this.hybridWebViewRenderer != null && this.hybridWebViewRenderer.TryGetTarget(out var hybridRenderer) && hybridRenderer != null && hybridRenderer.FormWebView != null)
            {
                // The editor is captured now, but URLString and TitleText are read only when the
                // main-thread callback runs.
                var rte = hybridRenderer.FormWebView.SfRichTextEditor;
                Device.BeginInvokeOnMainThread(() =>
                {
                // An empty or missing URL means no HyperlinkSelected event is raised.
                if (rte != null && !string.IsNullOrEmpty(rte.URLString))
                {
                    var hyperLinkEventArgs = new HyperlinkSelectedEventArgs(rte.URLString, rte.TitleText);
                    rte.OnHyperlinkSelected(hyperLinkEventArgs);
                }

                });
            }
        }

        [JavascriptInterface]
        [Export("invokeScrollHeightChange")]
        public void InvokeScrollHeightChange(string data)
        {
            if (hybridWebViewRenderer != null && hybridWebViewRenderer.TryGetTarget(out var hybridRenderer))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var richTextEditor = hybridRenderer.FormWebView.SfRichTextEditor;
                    // InvariantCulture makes "350.5" parse the same way on any device locale; a
                    // non-numeric value throws inside the main-thread callback.
                    var contentHeight = System.Convert.ToDouble(data, System.Globalization.CultureInfo.InvariantCulture);
                    richTextEditor.ContentHeight = contentHeight;
                    if (richTextEditor.HaveMinimumHeight && richTextEditor.AutoSize == AutoSizeOption.Enabled)
                    {
                        var webView = richTextEditor.SFRTEView.NativeObject as Syncfusion.XForms.Android.RichTextEditor.WebViewExt;
                        if (webView != null && webView.FitRunnable != null)
                        {
                            // For example, a Height of 400 with a toolbarHeight of 50 gives 350,
                            // which is assigned to both FitRunnable.Height and
                            // MinimumHeightRequest before the runnable is posted.
                            webView.FitRunnable.Height = richTextEditor.MinimumHeightRequest = richTextEditor.Height - richTextEditor.toolbarHeight;
                            webView.Post(webView.FitRunnable);
                        }
                    }
                    // The editor is invalidated after ContentHeight changes, whether or not the
                    // minimum-height branch ran.
                    richTextEditor.Invalidate();
                });
            }
        }
    }
}
