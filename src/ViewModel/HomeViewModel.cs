/*
 * Drives the connect screen: it keeps the last IP from the config cache, shows busy state and a
 * self-clearing error text, and opens the switching page on success. Connect runs the connection
 * attempt as a job on App.AtemWorker and awaits its result. Inside that job it sets Connecting and
 * the wait cursor, calls PresentModel.Connect, and reads current values only if connected. Back in
 * the caller, the IP is cached and navigation happens only when a model came back and the error
 * text is empty.
 */
using ATEM_presentation.Model;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Net;
using System;
using System.Dynamic;
using BMDSwitcherAPI;
using System.Threading;
using ATEM_presentation.VIew;

namespace ATEM_presentation.ViewModel
{
    public class HomeViewModel : ObservableObject
    {
        public UserControl m_view;
        /// <summary>
        /// Read once per instance, when the object is built; the value written by Connect is used
        /// by the next HomeViewModel.
        /// </summary>
        public string IPval { get; set; } = ConfigStore.Get().GetCacheValue("/Settings/IP");
        public ConnectButtonCommand m_CBCommand;
        public Cursor CursorM { get; set; }
        private Task m_erroMsgTask;
        private string _mErroMsg;
        public string ErroMsg
        {
            get
            {
                return _mErroMsg;
            }
            // Each set cancels any pending clear. A non-empty value starts a new 5-second timer
            // that empties it: setting "timeout" schedules a clear, and setting "" two seconds
            // later cancels that timer and clears at once.
            set
            {
                if (m_erroMsgTask != null && !m_erroMsgTask.IsCompleted)
                {
                    m_cancellationTokenSource.Cancel();
                }

                if (value != "")
                {
                    m_cancellationTokenSource = new System.Threading.CancellationTokenSource();
                    m_cancellationToken = m_cancellationTokenSource.Token;
                    var token = m_cancellationToken;
                    m_erroMsgTask = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            Task.Delay(5000, token).Wait(token);
                        }catch(OperationCanceledException) { return; }
                        _mErroMsg = "";
                        this.OnPropertyChanged("ErroMsg");
                    });
                }

                _mErroMsg = value;
                this.OnPropertyChanged("ErroMsg");
            }
        }

        public bool ConnectButtonEnabled { get; set; } = true;
        public bool Connecting { get; set; }

        public ICommand ConnectButtonClick
        {
            get
            {
                return m_CBCommand;
            }
        }

        CancellationTokenSource m_cancellationTokenSource;
        CancellationToken m_cancellationToken;

        public HomeViewModel()
        {
            m_view = new HomeView();
            m_view.DataContext = this;

            m_CBCommand = new ConnectButtonCommand(this);
            m_cancellationTokenSource = new System.Threading.CancellationTokenSource();
            m_cancellationToken = m_cancellationTokenSource.Token;
        }

        public void NavigateTo()
        {
            ViewSwitcher.Switch(m_view);
        }
        public async void Connect(string IP)
        {
            dynamic currentValues = null;
            PresentModel pModel = await ((App)Application.Current).AtemWorker.PrepareJob(() =>
            {
                // A second click while a job is running returns null, which makes the caller exit
                // after caching the IP.
                if (Connecting)
                    return null;

                ErroMsg = "";
                Connecting = true;
                OnPropertyChanged("Connecting");
                CursorM = Cursors.Wait;
                OnPropertyChanged("CursorM");
                PresentModel tempModel = new PresentModel();
                // Connect's return value is the error text, and an empty string means success; the
                // caller depends on this check.
                ErroMsg = tempModel.Connect(IPAddress.Parse(IP));
                if (tempModel.IsConnected())
                    currentValues = tempModel.GetCurrentSetVals();

                CursorM = Cursors.Arrow;
                OnPropertyChanged("CursorM");
                Connecting = false;
                OnPropertyChanged("Connecting");
                return tempModel;
            }) as PresentModel;
            // Cached whether or not the connection worked.
            ConfigStore.Get().SetCacheValue("/Settings/IP", IP);
            if (pModel == null || ErroMsg != "")
                return;

            // currentValues stays null unless the model reported a connection.
            new SwitchingViewModel(pModel, currentValues).NavigateTo();
        }
    }
}
