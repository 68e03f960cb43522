/*
 * Runs the script given to the constructor in the WebView each time a page finishes loading.
 */
using System.Security;
using Android.Graphics;
using Android.OS;
using Android.Webkit;

namespace Syncfusion.XForms.Android.RichTextEditor
{
    [SecuritySafeCritical]
    internal class JavascriptWebViewClient : WebViewClient
    {
        private string javascript;

        public JavascriptWebViewClient(string javascript)
        {
            this.javascript = javascript;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // The callback is null, so the script's result is discarded.
            view.EvaluateJavascript(this.javascript, null);            
        }
    }
}
