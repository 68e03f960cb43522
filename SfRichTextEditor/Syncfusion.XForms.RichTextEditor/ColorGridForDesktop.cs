/*
 * Builds a grid of clickable color swatches from a two-dimensional color array and tracks which
 * swatch is currently chosen. Every swatch click goes to the shared toolbar helper.
 */
using System;

using Xamarin.Forms;

namespace Syncfusion.XForms.RichTextEditor
{
    internal class ColorGridForDesktop : Grid
    {
        internal ToolbarHelper toolbarHelper;
        internal Syncfusion.XForms.Buttons.SfButton selectedButton = new Syncfusion.XForms.Buttons.SfButton();

        internal ColorGridForDesktop(Xamarin.Forms.Color[,] colorarray, ToolbarHelper helper)
        {
            toolbarHelper = helper;
            int rows = colorarray.GetLength(0);
            int columns = colorarray.GetLength(1);
            for (int i = 0; i < rows; ++i)
                this.RowDefinitions.Add(new RowDefinition { Height = 25 });
            for (int j = 0; j < columns; ++j)
                this.ColumnDefinitions.Add(new ColumnDefinition { Width = 25 });
            this.RowSpacing = 0;
            this.ColumnSpacing = 0;
            // Element [m, n] becomes the button at row m, column n; a 2x3 array yields 2 rows, 3
            // columns and 6 buttons, each 25 by 25 units with no gaps.
            for (int m = 0; m < rows; ++m)
                for (int n = 0; n < columns; ++n)
                {
                    var child = new Syncfusion.XForms.Buttons.SfButton();
                    Grid.SetRow(child, m);
                    Grid.SetColumn(child, n);
                    child.BackgroundColor = colorarray[m, n];
                    child.BorderWidth = 1;
                    child.BorderColor = Xamarin.Forms.Color.FromHex("#E5E5E5");
                    child.Clicked += FontColorButton_Clicked;
                    Children.Add(child);
                }
        }

        /// <summary>
        /// Un-highlights the previous swatch, forwards the click to the toolbar helper, then
        /// outlines the clicked swatch in black and remembers it; before the first click the
        /// remembered button is a detached placeholder not in the grid.
        /// </summary>
        private void FontColorButton_Clicked(object sender, System.EventArgs e)
        {
            selectedButton.BorderColor = Color.White;
            toolbarHelper.Colorbtn_Clicked(sender, e);
            (sender as Syncfusion.XForms.Buttons.SfButton).BorderColor = Color.Black;
            selectedButton = sender as Syncfusion.XForms.Buttons.SfButton;
        }
    }
}
