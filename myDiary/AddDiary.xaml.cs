/*
 * Serves both creating and editing a diary entry. When the page loads with a "type" query key, it
 * switches to edit mode and fills the fields from the stored entry with the given ID. Save then
 * either updates that entry or adds a new one with a fresh Guid, and returns to the previous page.
 * Cancel goes back only after the user confirms.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace myDiary
{
    public partial class AddDiary : PhoneApplicationPage
    {

        myDiaryDataAccess newbieDiary = new myDiaryDataAccess();
        /// <summary>
        /// The Loaded handler sets this to "edit". Any other value, including the initial empty
        /// string, makes Save add a new entry.
        /// </summary>
        string type = string.Empty;
        string strID = string.Empty;

        public AddDiary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取消按钮响应，放弃当前日记内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("您确定不保存当前日记吗？", "保存日记", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
        }

        /// <summary>
        /// 日记编辑页面加载完成之后执行的工作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtContent.Focus();
            if (base.NavigationContext.QueryString.ContainsKey("type"))
            {
                type = "edit";
                // Only the presence of "type" is checked, so any navigation that carries it must
                // also carry a parseable "ID", or Guid.Parse throws.
                strID = base.NavigationContext.QueryString["ID"];
                Diary editDiary = newbieDiary.GetByID(System.Guid.Parse(strID));
                tbWeather.Text = editDiary.Weather;
                txtContent.Text = editDiary.Content;
            }
        }

        /// <summary>
        /// 保存日记按钮响应，将目前日记内容提交保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, System.EventArgs e)
        {
            if (type == "edit")
            {
                // The edited entry keeps its ID, but its timestamp is reset to now and its city to
                // the fixed value, so editing moves it to the top of the newest-first list.
                Diary diary = new Diary()
                {
                    ID = System.Guid.Parse(strID),
                    City = "合肥",
                    Content = txtContent.Text,
                    DateTime = DateTime.Now,
                    Weather = this.tbWeather.Text
                };
                newbieDiary.UpdateDiary(diary);
                NavigationService.GoBack();
            }
            else
            {
                Diary diary = new Diary()
                {
                    ID = System.Guid.NewGuid(),
                    City = "合肥",
                    Content = txtContent.Text,
                    DateTime = DateTime.Now,
                    Weather = tbWeather.Text
                };
                newbieDiary.AddDiary(diary);
                NavigationService.GoBack();
            }
        }

        private void txtContent_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
        }

    }
}
