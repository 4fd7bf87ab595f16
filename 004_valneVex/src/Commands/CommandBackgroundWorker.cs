/*
 * Wraps a BackgroundWorker so command code can run a job off the UI thread and receive three plain
 * events that carry only the event args. StartWorker can switch on the main form's information
 * progress bar and hook its cancel button to CancelWorker before it starts the job. ReportProgress
 * feeds worker_ProgressChanged, which writes the text and percentage to that form and then
 * forwards the args. On completion the bar is switched off and the result is forwarded. Subscribe
 * DoWorkHandler before calling StartWorker, because worker_DoWork runs only what is attached at
 * that moment.
 */
using System.ComponentModel;

namespace valneVex.Commands
{
    public class CommandBackgroundWorker
    {
        public delegate void DoWorkEvent(DoWorkEventArgs e);
        public delegate void RunWorkerCompletedEvent(RunWorkerCompletedEventArgs e);
        public delegate void ProgressChangedEvent(ProgressChangedEventArgs e);
        public event RunWorkerCompletedEvent RunWorkerCompletedHandler;
        public event ProgressChangedEvent ProgressChangedHandler;
        public event DoWorkEvent DoWorkHandler;

        private BackgroundWorker worker;

        public bool UseProgressBar { get; set; }
        /// <summary>
        /// Both flags return false when there is no worker. Cancelled becomes true only after
        /// CancelAsync has been requested, so work attached to DoWorkHandler has to poll it if it
        /// should stop early.
        /// </summary>
        public bool IsBusy { get { return (worker == null) ? false : (worker.IsBusy); } }
        public bool Cancelled { get { return (worker == null) ? false : (worker.WorkerSupportsCancellation && worker.CancellationPending); } }

        public CommandBackgroundWorker()
        {
            UseProgressBar = true;
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        public void StartWorker()
        {
            // Progress bar and cancel hook are set up only when a main form of type
            // valneVexForm exists; otherwise the work still runs, with no status display.
            if (UseProgressBar && BaseForm != null) {
                BaseForm.SetUseInformationProgressBar(true);
                Toolbars.InterfaceBaseStatusStrip.InformationCancelButtonHandler += CancelWorker;
            }
            // The argument 0 reaches DoWorkHandler as e.Argument. Calling StartWorker again while
            // IsBusy makes RunWorkerAsync throw InvalidOperationException.
            worker.RunWorkerAsync(0);
        }
        public void CancelWorker()
        {
            if (worker != null && worker.IsBusy)
                worker.CancelAsync();
        }
        public void ReportProgress(int progress, string text)
        {
            if (worker != null)
                worker.ReportProgress(progress, text);
        }

        #region worker methods
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (DoWorkHandler != null)
                DoWorkHandler(e);
        }
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (!worker.WorkerReportsProgress)
                return;
            if (BaseForm != null) {
                // UserState is the text passed to ReportProgress, so that text must not be null
                // while a main form exists, because it is converted with ToString here.
                BaseForm.InsertInformationText(e.UserState.ToString(), true);
                BaseForm.InformationProgressBarValue = e.ProgressPercentage;
            }

            if (ProgressChangedHandler != null)
                ProgressChangedHandler(e);

        }
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Uses the same UseProgressBar and form check as StartWorker, so the bar is switched
            // off only in the case where it was switched on.
            if (UseProgressBar && BaseForm != null)
                BaseForm.SetUseInformationProgressBar(false);

            if (RunWorkerCompletedHandler != null)
                RunWorkerCompletedHandler(e);
        }
		/// <summary>
		/// The form is looked up again on each access, so a form that appears after construction is
		/// still found. An application form of any other type gives null.
		/// </summary>
		private valneVexForm BaseForm
		{
			get
			{
				if (Globals.GetApplicationForm() != null)
					return Globals.GetApplicationForm() as valneVexForm;
				return null;
			}
		}
		#endregion
	}
}
