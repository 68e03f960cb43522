/*
 * Supplies the text-alignment choices shown to the user, each pairing an icon string with a label.
 * DataSourceViewModel builds the whole collection once in its constructor and exposes it for
 * binding.
 */
using System.Collections.ObjectModel;
using Syncfusion.SfRichTextEditor.XForms;


namespace Syncfusion.XForms.RichTextEditor
{
    internal class AlignmentButtonDataSource
    {
        public string IconText { get; set; }

        public string Text { get; set; }
    }

    internal class DataSourceViewModel
    {
        private const string LeftAlignment = "\xE704";
        private const string RightAlignment = "\xE706";
        private const string CenterAlignment = "\xE70C";
        private const string Justify = "\xE701";

        public ObservableCollection<AlignmentButtonDataSource> DataCollection { get; set; } 

        public DataSourceViewModel()
        {
            // Entries run left, center, right, justify, which differs from the order the constants
            // are declared in; anything that picks an item by index depends on this sequence.
            DataCollection = new ObservableCollection<AlignmentButtonDataSource>()
            {
                new AlignmentButtonDataSource { IconText = LeftAlignment, Text = "Align Left" },
                new AlignmentButtonDataSource { IconText = CenterAlignment, Text = "Align Center" },
                new AlignmentButtonDataSource { IconText = RightAlignment, Text = "Align Right" },
                new AlignmentButtonDataSource { IconText = Justify, Text = "Justify" }
            };
        }
    }
}
