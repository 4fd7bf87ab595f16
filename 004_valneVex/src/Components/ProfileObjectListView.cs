using System.Collections.Generic;
using System.Windows.Forms;

namespace valneVex.Components
{
    /// <summary>
    /// Object list of profiles (or categories) that remembers which row was selected last.
    /// </summary>
    public class ProfileObjectListView : CustomObjectListView
    {
        private int mLastSelectedIndex = -1;

        public ProfileObjectListView() : base()
        {
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
                mLastSelectedIndex = e.ItemIndex;
            base.OnItemSelectionChanged(e);
        }

        public List<int> CustomGetSelectedIndices()
        {
            List<int> indices = new List<int>();
            foreach (int index in SelectedIndices)
                indices.Add(index);
            indices.Sort();
            return indices;
        }

        /// <summary>
        /// The selected row selected last; -1 when nothing is selected.
        /// </summary>
        public int CustomGetLastSelectedIndex()
        {
            List<int> indices = CustomGetSelectedIndices();
            if (indices.Count == 0)
                return -1;
            return indices.Contains(mLastSelectedIndex) ? mLastSelectedIndex : indices[indices.Count - 1];
        }

        public List<string> CustomGetSelectedNames()
        {
            List<string> names = new List<string>();
            foreach (int index in CustomGetSelectedIndices())
                names.Add(NameAt(index));
            return names;
        }

        /// <summary>
        /// The name of the row selected last; empty when nothing is selected.
        /// </summary>
        public string CustomGetLastSelectedName()
        {
            int index = CustomGetLastSelectedIndex();
            return index < 0 ? string.Empty : NameAt(index);
        }

        private string NameAt(int index)
        {
            object model = GetModelObject(index);
            return model != null ? model.ToString() : string.Empty;
        }
    }
}
