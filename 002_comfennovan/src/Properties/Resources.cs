/*
 * Each property calls blank, which builds a new square Bitmap on every read, so two reads never
 * share one object. All of them are 24 pixels except green16, at 16.
 */
using System.Drawing;

namespace Calvero.Properties
{
	/// <summary>The images of the windows' buttons: blank placeholders of the original art's size.</summary>
	internal class Resources
	{
		/// <summary>
		/// Width and height both come from size, so blank(24) gives a 24 by 24 image.
		/// </summary>
		private static Bitmap blank(int size)
		{
			return new Bitmap(size, size);
		}

		internal static Bitmap ascii24 { get { return blank(24); } }
		internal static Bitmap autostar24 { get { return blank(24); } }
		internal static Bitmap cut24 { get { return blank(24); } }
		internal static Bitmap dir24 { get { return blank(24); } }
		internal static Bitmap dollar24 { get { return blank(24); } }
		internal static Bitmap forward24 { get { return blank(24); } }
		internal static Bitmap green16 { get { return blank(16); } }
		internal static Bitmap help24 { get { return blank(24); } }
		internal static Bitmap log_out24 { get { return blank(24); } }
		internal static Bitmap newdir24 { get { return blank(24); } }
		internal static Bitmap save24 { get { return blank(24); } }
		internal static Bitmap speaker24 { get { return blank(24); } }
	}
}
