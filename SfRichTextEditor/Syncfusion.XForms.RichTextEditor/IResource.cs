namespace Syncfusion.XForms.RichTextEditor
{
    using System.Globalization;
    using Xamarin.Forms;

    /// <summary>
    /// Represents the IResource interface.
    /// </summary>
    internal interface IResource
    {
        /// <summary>
        /// Gets the culture.
        /// </summary>
        /// <returns>Returns an instance of <see cref="CultureInfo"/> class.</returns>
        CultureInfo GetCulture();
    }
}
