using System.Collections.Generic;

namespace Mivolix.IO.Imaging
{
	/// <summary>
	/// Holds an ordered, growable list of any objects, appended with Add and read by index or by
	/// enumeration; GetItem throws on an out-of-range index.
	/// </summary>
	internal sealed class PDFArray
	{
		public IEnumerable<object> Items { get { return this.list; } }

		public int Count { get { return this.list.Count; } }

		public object GetItem( int index )
		{
			return this.list[index];
		}

		public void Add( object o )
		{
			this.list.Add( o );
		}

		private List<object> list = new List<object>();
	}
}
