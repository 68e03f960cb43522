/*
 * Read-only view of one entry. On load it fetches the entry whose ID comes from the query string
 * and shows its date, weather and content. Edit reopens AddDiary in edit mode for that ID.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;


namespace myDiary
{
    public partial class EditDiary : PhoneApplicationPage
    {

        private Diary diary;

        public EditDiary()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            string strID = NavigationContext.QueryString["ID"];
            myDiaryDataAccess newbieDiary = new myDiaryDataAccess();
            diary = newbieDiary.GetByID(System.Guid.Parse(strID));
            tbTime.Text = diary.DateTime.ToString("yyyy年MM月dd日");
            tbWeather.Text = diary.Weather;
            txtContent.Text = diary.Content;
        }

        private void Edit_Click(object sender, System.EventArgs e)
        {
            // Passing type=edit is what makes AddDiary load and update this entry instead of
            // creating a new one.
            NavigationService.Navigate(new System.Uri("/AddDiary.xaml" + "?ID=" + diary.ID + "&type=edit", System.UriKind.Relative));

        }

        private void Back_Click(object sender, System.EventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
