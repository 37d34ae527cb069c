using System.Collections;
using System.Windows.Forms;

namespace com.fennovan.gui.core
{
	/// <summary>Sorts list view rows by the text of one column, ascending or descending; a missing cell sorts as empty.</summary>
	public class ListViewColumnSorter : IComparer
	{
		private readonly CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();

		public int SortColumn { get; set; }

		public SortOrder Order { get; set; } = SortOrder.None;

		public int Compare(object x, object y)
		{
			int result = comparer.Compare(cell((ListViewItem) x), cell((ListViewItem) y));
			return Order == SortOrder.Ascending ? result : Order == SortOrder.Descending ? -result : 0;
		}

		private string cell(ListViewItem item)
		{
			return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
		}
	}
}
