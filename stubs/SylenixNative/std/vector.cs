// Stands in for the native engine core of the kernel (not in the tree): std::vector as the
// kernel reads it.
using System;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Two pointers, the first element and one past the last (16 bytes in a 64-bit process);
    /// the kernel counts elements as (_Mylast - _Myfirst) / element size. The storage is
    /// unmanaged and grows by reallocation; clear() frees it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct vector<T> where T : unmanaged
    {
        public T* _Myfirst;
        public T* _Mylast;

        public uint size()
        {
            return (uint)(_Mylast - _Myfirst);
        }

        public T at(int index)
        {
            if (index < 0 || index >= size())
                throw new IndexOutOfRangeException();
            return _Myfirst[index];
        }

        public void push_back(T value)
        {
            long n = _Mylast - _Myfirst;
            IntPtr bytes = (IntPtr)((n + 1) * sizeof(T));
            _Myfirst = (T*)(_Myfirst == null ? Marshal.AllocHGlobal(bytes) : Marshal.ReAllocHGlobal((IntPtr)_Myfirst, bytes));
            _Myfirst[n] = value;
            _Mylast = _Myfirst + n + 1;
        }

        /// <summary>
        /// Removes the element at index and closes the gap; an index out of range changes nothing.
        /// </summary>
        public void erase(int index)
        {
            long n = _Mylast - _Myfirst;
            if (index < 0 || index >= n)
                return;
            for (long i = index; i < n - 1; i++)
                _Myfirst[i] = _Myfirst[i + 1];
            _Mylast--;
        }

        public void clear()
        {
            if (_Myfirst != null)
                Marshal.FreeHGlobal((IntPtr)_Myfirst);
            _Myfirst = _Mylast = null;
        }
    }
}
