using System;
using System.IO;
using Sylenix.Dental;

namespace qualaRen
{
    /// <summary>
    /// Connects the program to an order given as a .hforder file: the order is read like an order
    /// of the program's own (ModelLoader), and the state of its project is reported back in a
    /// status file beside the order (&lt;order&gt;.hfstatus: started, ended or error, with the time).
    /// While a connector is active the form refuses to load another blank.
    /// </summary>
    public class HFConnector : IDisposable
    {
        public const string StatusExtension = ".hfstatus";

        private string mOrderFile;
        private bool mHasBeenDisposed;

        public string OrderFile
        {
            get { return mOrderFile; }
        }

        public string StatusFile
        {
            get { return (mOrderFile != null) ? Path.ChangeExtension(mOrderFile, StatusExtension) : null; }
        }

        /// <summary>
        /// Reads the order into a new model; null when the file holds no order.
        /// </summary>
        public DomainModel Load(string orderFile)
        {
            mOrderFile = orderFile;
            ModelLoader loader = new ModelLoader();
            return loader.Load(orderFile);
        }

        public void StartModel(DomainModel model)
        {
            WriteStatus("started");
        }

        public void EndModel(DomainModel model)
        {
            WriteStatus("ended");
        }

        public void ErrorCalculatingModel(DomainModel model)
        {
            WriteStatus("error");
        }

        private void WriteStatus(string state)
        {
            if (mHasBeenDisposed || StatusFile == null)
                return;
            File.WriteAllText(StatusFile, state + Environment.NewLine + DateTime.Now.ToString("s") + Environment.NewLine);
        }

        public void Dispose()
        {
            mHasBeenDisposed = true;
        }
    }
}
