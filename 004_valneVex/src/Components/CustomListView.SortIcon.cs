/*
 * Keeps the column and direction of the list's sort arrow and writes them into the native header
 * control. It does this only on Windows NT platforms and once the window handle exists. For each
 * column it reads the header item's format flags, clears both arrow flags and sets one only on the
 * chosen column, then writes the flags back through SendMessage.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace valneVex.Components
{
    public partial class CustomListView
    {
        private const int LVM_GETHEADER = 0x1000 + 31;
        private const int HDM_GETITEM = 0x1200 + 11;
        private const int HDM_SETITEM = 0x1200 + 12;
        private const int HDI_FORMAT = 0x0004;
        private const int HDF_SORTUP = 0x0400;
        private const int HDF_SORTDOWN = 0x0200;

        /// <summary>
        /// Sequential layout lets the struct be passed by reference as the native header item. Its
        /// field order and types must stay exactly as they are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct HDITEM
        {
            public int mask;
            public int cxy;
            public IntPtr pszText;
            public IntPtr hbm;
            public int cchTextMax;
            public int fmt;
            public IntPtr lParam;
            public int iImage;
            public int iOrder;
            public uint type;
            public IntPtr pvFilter;
            public uint state;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessageItem(IntPtr hWnd, int msg, IntPtr wParam, ref HDITEM lParam);

        private int mSortIconColumn = -1;
        private SortOrder mSortIconOrder = SortOrder.None;

        public int SortIconColumn { get { return mSortIconColumn; } }
        public SortOrder SortIconOrder { get { return mSortIconOrder; } }

        /// <summary>
        /// Shows the sort arrow in the header of the column (and none in the others). The arrow is
        /// drawn by the Windows header control; elsewhere only the state is kept.
        /// </summary>
        public void SetSortIcon(int columnIndex, SortOrder order)
        {
            mSortIconColumn = columnIndex;
            mSortIconOrder = order;

            // Before the handle exists, or on other platforms, only the two fields change. Nothing
            // in this code applies the arrow later.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || !IsHandleCreated)
                return;

            // LVM_GETHEADER returns the handle of the list view's header control, which receives
            // the item messages below.
            IntPtr header = SendMessage(Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
            for (int i = 0; i < Columns.Count; i++)
            {
                HDITEM item = new HDITEM();
                // With only HDI_FORMAT in the mask, just fmt is read and written; the item's text,
                // width and image stay as they are.
                item.mask = HDI_FORMAT;
                SendMessageItem(header, HDM_GETITEM, new IntPtr(i), ref item);
                // Clearing both flags on every column leaves at most one arrow. SortOrder.None, or
                // an index with no column such as -1, leaves none.
                item.fmt &= ~(HDF_SORTUP | HDF_SORTDOWN);
                if (i == columnIndex && order == SortOrder.Ascending)
                    item.fmt |= HDF_SORTUP;
                else if (i == columnIndex && order == SortOrder.Descending)
                    item.fmt |= HDF_SORTDOWN;
                SendMessageItem(header, HDM_SETITEM, new IntPtr(i), ref item);
            }
        }
    }
}
