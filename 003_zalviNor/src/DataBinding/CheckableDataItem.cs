using System.ComponentModel;

namespace zalviNor.DataBinding
{
    /// <summary>
    /// A list entry with a check mark (CheckableListView). Bindings and owners learn of a changed
    /// check mark through PropertyChanged("Checked").
    /// </summary>
    public class CheckableDataItem : INotifyPropertyChanged
    {
        private bool mChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setting the value it already has raises no event.
        /// </summary>
        public bool Checked
        {
            get
            {
                return mChecked;
            }
            set
            {
                if (mChecked == value)
                    return;
                mChecked = value;
                OnPropertyChanged("Checked");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
