/*
 * Wires up global error handling and builds the phone root frame. The frame becomes the visible
 * root only after its first navigation completes, so the splash screen stays up until then. When a
 * debugger is attached, unhandled exceptions and failed navigations break into it, the frame-rate
 * counter is shown and user idle detection is disabled. The launch, activation, deactivation and
 * closing handlers do nothing.
 */
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace myDiary
{
    public partial class App : Application
    {
        /// <summary>
        /// 提供对电话应用程序的根框架的轻松访问。
        /// </summary>
        /// <returns>电话应用程序的根框架。</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        #region Fast Application Construction
        /// <summary>
        /// 构造单一应用程序对象。 这是执行的第一行创作代码，
        /// 所以这是 main() 或 WinMain() 的逻辑等效项。
        /// </summary>
        public App()
        {
            // 全局异常处理程序。
            UnhandledException += Application_UnhandledException;

            // 标准的 Silverlight 初始化
            InitializeComponent();

            // Phone-specific 初始化
            InitializePhoneApplication();


            // 在调试时显示图形分析信息。
            if (Debugger.IsAttached)
            {
                // 在调试 Silverlight 应用程序时，
                // 显示当前帧速率计数器。
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // 调试时禁用应用程序的用户空闲检测。
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }
        #endregion

        // 应用程序启动(例如，从“开始”菜单启动)时执行的代码
        // 此代码在重新激活应用程序时不执行
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // 应用程序激活(已被切换到前台)时执行的代码
        // 此代码在首次启动应用程序时不执行
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // 应用程序停用(发送到后台)时执行的代码
        // 此代码在应用程序关闭时不执行
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // 应用程序关闭(例如，用户点击“后退”)时执行的代码
        // 此代码在停用应用程序时不执行
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // 导航失败时执行的代码
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without an attached debugger, a failed navigation is left as it is here.
            if (Debugger.IsAttached)
            {
                // 导航已失败；强行进入调试器
                Debugger.Break();
            }
        }

        // 出现未处理的异常时执行的代码
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // The handler never sets e.Handled, so without a debugger the exception stays
            // unhandled after this returns.
            if (Debugger.IsAttached)
            {
                // 出现未处理的异常；强行进入调试器
                Debugger.Break();
            }
        }

        #region Phone 应用程序初始化

        // 避免双重初始化
        private bool phoneApplicationInitialized = false;

        // 不要向此方法中添加任何其他代码
        private void InitializePhoneApplication()
        {
            // The flag makes any second call return before another frame is created and the
            // handlers are attached twice.
            if (phoneApplicationInitialized)
                return;

            // 创建框架但先不要将它设置为 RootVisual；这使得
            // 启动屏幕保持活动状态，直到应用程序准备好呈现。
            RootFrame = new PhoneApplicationFrame();
            // Subscribed before any navigation, so the first Navigated event is the one that sets
            // RootVisual. CompleteInitializePhoneApplication then unsubscribes itself, so later
            // navigations leave RootVisual alone.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 处理导航故障
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 确保我们不会再次初始化
            phoneApplicationInitialized = true;
        }

        // 不要向此方法中添加任何其他代码
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // 设置根视觉效果以允许应用程序呈现
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 删除此处理程序，因为它不再需要
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
