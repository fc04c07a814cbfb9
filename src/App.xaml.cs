/*
 * Defines the WPF application class, whose exit handler takes no action when the application shuts
 * down.
 */
using System.Windows;

namespace WPF_remote_customize_V0
{
    /// <summary>
    /// App.xaml 的互動邏輯
    /// </summary>
    public partial class App : Application
    {
        private void Application_Exit(object sender, System.Windows.ExitEventArgs e)
        {

        }
    }

}
