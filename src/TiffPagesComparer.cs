/*
 * Orders page-number strings by integer value for TiffPagesBytes. Non-string arguments throw, and
 * text Convert.ToInt32 cannot parse throws FormatException.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace AlleLio.Invoice
{
	[ClassInterface(ClassInterfaceType.None)]
	public class TiffPagesComparer : IComparer
	{
		#region public int Compare(object x, object y)
		public int Compare(object x, object y)
		{
			string xStr = x as string;
			string yStr = y as string;

			if (xStr == null || yStr == null)
				throw new Exception("Die zu vergleichenden Objekte müssen vom Typ string sein.");

			int intX = Convert.ToInt32(xStr);
			int intY = Convert.ToInt32(yStr);
			return intX.CompareTo(intY);
		}
		#endregion
	}
}
