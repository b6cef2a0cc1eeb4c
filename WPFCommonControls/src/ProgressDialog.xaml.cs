/*
 * A modal dialog that runs a task on a background worker while showing a progress bar that the
 * task updates through a callback. The constructor gives the caller that callback through its ref
 * parameter. StartTask then shows the window and starts the worker once the window has loaded. It
 * closes the window when the worker completes and rethrows any exception from the task on the
 * calling thread.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using GlobalCommon;

namespace WPFCommonControls
{
    /// <summary>
    /// ProgressDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ProgressDialog : Window
    {
        protected const int MaximumProgressValue = 100;
        private readonly Func<bool> _task;

        /// <summary>
        /// The task reports its progress through reportProgress, which is set to this dialog's
        /// progress bar.
        /// </summary>
        public ProgressDialog(Func<bool> task, ref Action<int> reportProgress, string caption)
        {
            InitializeComponent();
            _task = task;
            // After construction the caller's variable points at ReportAct, so the task can report
            // progress from its worker thread.
            reportProgress = ReportAct;
            Caption.Content = caption;
            Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetWinPos(this);
        }

        public bool TaskSucceed { get; private set; }

        public void StartTask()
        {
            var worker = new BackgroundWorker();
            Exception taskExcept = null;

            // An exception is caught here and does not reach RunWorkerCompleted; in that case
            // TaskSucceed keeps its earlier value.
            worker.DoWork += (sender, args) =>
            {
                try
                {
                    TaskSucceed = _task();
                }
                catch (Exception e)
                {
                    taskExcept = e;
                }
                
            };
            worker.RunWorkerCompleted += (sender, args) =>
            {
                UpdateUI(Close);
            };
            this.Loaded += (sender, args) =>
            {
                worker.RunWorkerAsync();
            };
            // ShowDialog blocks until the completed handler closes the window, so the captured
            // exception is checked only after the task has ended.
            ShowDialog();
            if (taskExcept != null)
            {
                throw taskExcept;
            }
        }

        private void SetWinPos(ProgressDialog progressDialog)
        {
            WinUtil.RECT winRect = WinUtil.GetWindowPosition("C-Bus Toolkit Version");

            // A zero right or bottom edge leaves the default position. Otherwise the dialog is
            // centred on the window found by its title; for example, left 100, right 900 and width
            // 400 give Left 300.
            if (winRect.Bottom != 0 && winRect.Right != 0)
            {
                int _Left = winRect.Left + (int)((winRect.Right - winRect.Left - progressDialog.Width) / 2);

                int _Top = winRect.Top + (int)((winRect.Bottom - winRect.Top - progressDialog.Height) / 2);

                progressDialog.Left = _Left;

                progressDialog.Top = _Top;
            }
        }

        private void ReportAct(int progress)
        {
            UpdateUI(() => UpdateProgressBar(progress));
            // Sleeping for half a second on the reporting thread at 100 delays the task's return,
            // so the full bar stays on screen before the dialog closes.
            if (progress >= MaximumProgressValue)
            {
                Thread.Sleep(500);
            }
        }

        private void UpdateUI(Action updateAct)
        {
            if (Dispatcher == null || Dispatcher.Thread == Thread.CurrentThread)
            {
                updateAct();
            }
            else
            {
                Dispatcher.Invoke(updateAct);
            }
        }

        private void UpdateProgressBar(int progress)
        {
            ProgressBar.SetValue(System.Windows.Controls.Primitives.RangeBase.ValueProperty, (double)progress);
            PercentCompleteLabel.Content = progress + "%";
        }
    }
}
