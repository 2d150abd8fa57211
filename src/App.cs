/*
 * Holds the app's startup, shutdown and crash handling, and a static navigation hook that views
 * use to swap pages. OnStartup creates the "Atem worker" pool before the shell window exists, so
 * later jobs can use App.AtemWorker. ViewSwitcher only forwards to whichever ShellViewModel
 * registered itself in m_PageSwitcher. OnExit disposes the worker and then saves the cached config
 * values. Any exception that reaches the dispatcher is written to crash.log and shown to the user,
 * and then the app shuts down.
 */
using ATEM_presentation.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using System.Windows;
using System.IO;
using System.Windows.Threading;
using System.Windows.Controls;

namespace ATEM_presentation
{
    public static class ViewSwitcher
    {
        /// <summary>
        /// Set by the ShellViewModel constructor; both Switch overloads fail until that has
        /// happened.
        /// </summary>
        public static ShellViewModel m_PageSwitcher;
        public static void Switch(UserControl newPage)
        {
            m_PageSwitcher.Navigate(newPage);
        }
        public static void Switch(UserControl newPage, object state)
        {
            m_PageSwitcher.Navigate(newPage, state);
        }

    }

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public ThreadPool<object> AtemWorker;
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            AtemWorker = new ThreadPool<object>("Atem worker");
            ShellViewModel shellViewModel = new ShellViewModel();
            shellViewModel.Show();

        }

        public App():base()
        {
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }
        protected override void OnExit(ExitEventArgs e)
        {
            AtemWorker.Dispose();
            Model.ConfigStore.Get().SaveCacheValues();
            base.OnExit(e);
        }

        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {

            // Marking it handled stops WPF's default crash, so the log and message box below run
            // before the explicit Shutdown.
            e.Handled = true;

            LogException(e.Exception, e.Exception.Message);

            Application.Current.Shutdown();
        }

        public static void LogException(Exception exception, string message)
        {
            StringBuilder sb = new StringBuilder();
            string path = $"{AppDomain.CurrentDomain.BaseDirectory}\\crash.log";
            // Walks the InnerException chain, so a wrapped error logs the message and stack trace
            // of every level, outermost first.
            while (exception != null)
            {
                sb.AppendLine(exception.Message);
                sb.AppendLine(exception.StackTrace);
                exception = exception.InnerException;
            }
            // Appends rather than overwrites, so each crash adds one timestamped block to the log.
            File.AppendAllText(path, DateTime.Now.ToString("yyyy.MM.dd. HH:mm:ss") + Environment.NewLine + sb.ToString() + Environment.NewLine);
            MessageBox.Show("An error occured: " + message, "Error");
        }
    }
}
