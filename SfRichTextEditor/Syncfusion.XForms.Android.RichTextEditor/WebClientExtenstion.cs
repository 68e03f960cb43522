/*
 * Once the page reports 100% progress, sends the editor's settings into the page through a fixed
 * sequence of script calls. These set the default font, the height, the content, the colours, the
 * placeholder text and styling, the padding, the text direction, read-only mode and the final
 * sizing. For both the default and placeholder fonts, a Base64 font wins over a font-file name,
 * which wins over a plain family name. Text placed inside single-quoted script literals goes
 * through EscapeJavaScriptString.
 */
using System.Globalization;
using System.Security;
using System.Text;
using Android.OS;
using Android.Webkit;
using Syncfusion.XForms.RichTextEditor;
using Xamarin.Forms;

namespace Syncfusion.XForms.Android.RichTextEditor
{
	/// <summary>
	/// Define the webview client extension
	/// </summary>
	[SecuritySafeCritical]
	internal class WebClientExtenstion : WebChromeClient
	{
		/// <summary>
		/// The form WebView
		/// </summary>
		private Syncfusion.XForms.RichTextEditor.SfRichTextEditorView formWebView;

		public WebClientExtenstion(Syncfusion.XForms.RichTextEditor.SfRichTextEditorView formWebView)
		{
			this.formWebView = formWebView;
		}

		internal WebClientExtenstion()
		{
		}

		[SecuritySafeCritical]
		public override void OnProgressChanged(global::Android.Webkit.WebView view, int newProgress)
		{			
			base.OnProgressChanged(view, newProgress);
			// Earlier progress values do nothing, and a client built with the parameterless
			// constructor never pushes settings.
			if (newProgress == 100 && this.formWebView != null)
			{
				var backGroundColor = this.formWebView.SfRichTextEditor.BackgroundColor;
				var resultBackGround =  this.formWebView.SfRichTextEditor.GetHexString(backGroundColor);
				var defaultFontColor = this.formWebView.SfRichTextEditor.DefaultFontColor;
				var fontColor = this.formWebView.SfRichTextEditor.GetHexString(defaultFontColor);
				var defaultFontFamily = this.formWebView.SfRichTextEditor.DefaultFont;
				// A Base64 default font takes precedence over DefaultFont.
				if(formWebView.SfRichTextEditor.DefaultBase64string != null)
				{
					var fontName = formWebView.SfRichTextEditor.DefaultBase64FontName;
					view.EvaluateJavascript("javascript: setFontFace('"+ EscapeJavaScriptString(fontName) +"','" + EscapeJavaScriptString(formWebView.SfRichTextEditor.DefaultBase64string) + "')", null);
                    view.EvaluateJavascript("javascript: setDefaultFontName('"+ EscapeJavaScriptString(fontName) +"')", null);
				}
				else if(defaultFontFamily != null)
				{
					// Only the exact suffixes ".ttf" and ".TTF" count as a font file; a name such
					// as "a.Ttf" is sent as a plain family name.
					if(defaultFontFamily.Contains(".ttf") || defaultFontFamily.Contains(".TTF")) 
                    {
                        var fontName = formWebView.SfRichTextEditor.DefaultFontName;
                        view.EvaluateJavascript("javascript: setFontFace('" + EscapeJavaScriptString(fontName) + "','" + EscapeJavaScriptString(formWebView.SfRichTextEditor.DefaultFontString) + "')", null);
                        view.EvaluateJavascript("javascript: setDefaultFontName('" + EscapeJavaScriptString(fontName) + "')", null);
                    }
                    else
                    {
                        view.EvaluateJavascript("javascript: setDefaultFontName('" + EscapeJavaScriptString(defaultFontFamily) + "')", null);
                    }
				}
                // The height is converted from physical pixels to CSS pixels, less 2; for example,
                // a height of 900 at density 3 gives 300 - 2, sent as '298px'.
                view.EvaluateJavascript("javascript: fitHeight('" + (int)(view.Height / view.Resources.DisplayMetrics.Density - 2) + "px')", null);
				// The current string goes through the editor's FormatInputValue and is placed
				// inside backquotes.
				view.EvaluateJavascript("javascript: load(`" + formWebView.SfRichTextEditor.FormatInputValue(formWebView.SfRichTextEditor.CurrentString) + "`)", null); 
				view.EvaluateJavascript("javascript: setBackgroundColor('" + resultBackGround + "')", null);
				view.EvaluateJavascript("javascript: placeHolder('" + EscapeJavaScriptString(this.formWebView.SfRichTextEditor.PlaceHolder) + "')", null);
				view.EvaluateJavascript("javascript: setDefaultFontColor('" + fontColor + "')", null);
				// InvariantCulture keeps the decimal point, so a size of 14.5 is sent as '14.5'
				// rather than '14,5' on any locale.
				view.EvaluateJavascript("javascript: setDefaultFontSize('" + this.formWebView.SfRichTextEditor.DefaultFontSize.ToString(CultureInfo.InvariantCulture) + "')", null);
				view.EvaluateJavascript("javascript: setPlaceHolderfontColor('" + this.formWebView.SfRichTextEditor.GetHexString(this.formWebView.SfRichTextEditor.PlaceHolderFontColor) + "')", null);
				view.EvaluateJavascript("javascript: setPlaceHolderfontSize('" + this.formWebView.SfRichTextEditor.PlaceHolderFontSize.ToString(CultureInfo.InvariantCulture) + "')", null);

				var placeHolderBase64String = formWebView.SfRichTextEditor.PlaceHolderBase64String;
				var placeHolderFontFamily = formWebView.SfRichTextEditor.PlaceHolderFontFamily;

				if(placeHolderBase64String != null)
				{
					// The placeholder's Base64 font is registered under DefaultBase64FontName.
					var fontName = formWebView.SfRichTextEditor.DefaultBase64FontName;
					view.EvaluateJavascript("javascript: setFontFace('"+ EscapeJavaScriptString(fontName) +"','" + EscapeJavaScriptString(placeHolderBase64String) + "')", null);
                    view.EvaluateJavascript("javascript: setPlaceHolderfontFamily('"+ EscapeJavaScriptString(fontName) +"')", null);
				}
				else if(placeHolderFontFamily != null)
				{
					if(placeHolderFontFamily.Contains(".ttf") || placeHolderFontFamily.Contains(".TTF")) 
                    {
						// For a font file, the face name comes from the editor's
						// RemoveSpecialChars applied to the family string.
						var fontName = formWebView.SfRichTextEditor.RemoveSpecialChars(placeHolderFontFamily);
                        view.EvaluateJavascript("javascript: setFontFace('" + EscapeJavaScriptString(fontName) + "','" + EscapeJavaScriptString(formWebView.SfRichTextEditor.PlaceHolderFontString) + "')", null);
                        view.EvaluateJavascript("javascript: setPlaceHolderfontFamily('" + EscapeJavaScriptString(fontName) + "')", null);
                    }
                    else
                    {
                        view.EvaluateJavascript("javascript: setPlaceHolderfontFamily('" + EscapeJavaScriptString(placeHolderFontFamily) + "')", null);
                    }

				}
				// Uniform padding of 16 sends nothing; Thickness(10,16,10,16), for example, sends
				// '10px', '16px', '10px', '16px'.
				if (this.formWebView.SfRichTextEditor.Padding != new Thickness(16))
				{
					var padding = this.formWebView.SfRichTextEditor.Padding;
					view.EvaluateJavascript("javascript: setPadding( '" + padding.Left.ToString(CultureInfo.InvariantCulture) + "px' ,'" + padding.Top.ToString(CultureInfo.InvariantCulture) + "px' ,'" + padding.Right.ToString(CultureInfo.InvariantCulture) + "px' ,'" + padding.Bottom.ToString(CultureInfo.InvariantCulture) + "px' )", null);
				}
				// Only right-to-left is sent; nothing is sent for left-to-right.
				if(this.formWebView.SfRichTextEditor.EffectiveFlowDirection == EffectiveFlowDirection.RightToLeft)
				{
					view.EvaluateJavascript("javascript: enableRTL(true)", null);
				}
				
                // bool.ToString gives "True" or "False", and ToLower turns this into the script
                // literals true or false.
                view.EvaluateJavascript("javascript: readonly(" + this.formWebView.SfRichTextEditor.ReadOnly.ToString().ToLower() + ")", null);
                // With AutoSize, the page height becomes 'auto' and the WebViewExt Runnable runs
                // 100 ms later; otherwise the native background colour is set and the fixed pixel
                // height is sent again.
                if (this.formWebView.SfRichTextEditor.AutoSize == AutoSizeOption.Enabled)
				{
                    view.EvaluateJavascript("javascript: fitHeight('auto')", null);
                    view.PostDelayed((view as WebViewExt).Runnable, 100);
				}
				else 
				{
                    view.SetBackgroundColor(global::Android.Graphics.Color.ParseColor(resultBackGround));
                    view.EvaluateJavascript("javascript: fitHeight('" + (int)(view.Height / view.Resources.DisplayMetrics.Density - 2) + "px')", null);
				}
			}
		}

		private static string EscapeJavaScriptString(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}

			var builder = new StringBuilder(value.Length);
			foreach (var c in value)
			{
				switch (c)
				{
					case '\\': builder.Append("\\\\"); break;
					case '\'': builder.Append("\\'"); break;
					case '"': builder.Append("\\\""); break;
					case '`': builder.Append("\\`"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					// U+2028 and U+2029 end a line inside older script string literals, so they
					// are written as escapes.
					case '\u2028': builder.Append("\\u2028"); break;
					case '\u2029': builder.Append("\\u2029"); break;
					default:
						if (c < 0x20)
						{
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}

			return builder.ToString();
		}
	}
}
