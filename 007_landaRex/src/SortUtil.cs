/*
 * Wraps any data object with a numeric index and a text so that lists of them can be sorted by
 * index and then by text; the enclosing class only serves as a container for that type.
 */
using System;

using SWF = System.Windows.Forms;
using SD = System.Drawing;

namespace landaRex
{
	public class SortUtil
	{
		public class SortObject : IComparable
		{
			private uint mIndex = 0;
			public uint Index
			{
				get
				{
					return this.mIndex;
				}
			}

			private string mText = "";
			public string Text
			{
				get
				{
					return this.mText;
				}
			}

			private object mDataObject = null;
			public object DataObject
			{
				get
				{
					return this.mDataObject;
				}
			}
			
			public SortObject(uint index, string text, object obj)
			{
				this.mIndex = index;
				this.mText = text;
				this.mDataObject = obj;
			}

			/// <summary>
			/// Index decides first and Text only breaks ties, so (1,"b") sorts before (2,"a"), and
			/// (2,"a") before (2,"b"). A null argument compares as equal.
			/// </summary>
			public int CompareTo(object obj)
			{
				if (obj == null)
				{
					return 0;
				}

				SortObject cu = (SortObject)obj;
				if (cu != null)
				{
					int res = this.Index.CompareTo(cu.Index);

					if (res == 0)
					{
						res = this.Text.CompareTo(cu.Text);
					}

					return res;
				}

				return 0;
			}
		}
		public SortUtil()
		{
		}
	}
}
