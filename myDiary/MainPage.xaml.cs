/*
 * Shows all stored entries, newest first, as the list's item source. NewDiary opens the new-entry
 * page, and clicking an entry's title link opens the read-only view for that entry.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;


namespace myDiary
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 执行添加新日记按钮的响应，跳转到新日记页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewDiary_Click(object sender, System.EventArgs e)
        {
            NavigationService.Navigate(new System.Uri("/AddDiary.xaml", System.UriKind.Relative));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            myDiaryDataAccess newbieDiary = new myDiaryDataAccess();

            // Runs on every load, including on return from the other pages, so the list is rebuilt
            // from storage and shows entries saved or edited there.
            this.listTitle.ItemsSource = newbieDiary.GetAllDiary();

        }

        /// <summary>
        /// 点击标题跳转至具体日记
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void link_Click(object sender, RoutedEventArgs e)
        {
            // Relies on each link's Tag holding the entry's ID, which becomes the ID query value
            // that EditDiary parses.
            NavigationService.Navigate(new System.Uri("/EditDiary.xaml" + "?ID=" + (sender as HyperlinkButton).Tag, System.UriKind.Relative));
        }

        /// <summary>
        /// 显示作者信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Email_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("作者:王小明\r\nEmail:author@mail.example");
        }
        
    }
}
