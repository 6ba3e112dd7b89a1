using System;
using AlleLio.Invoice;

namespace AlleLio.Invoice.Example
{
	/// <summary>
	/// Builds a SendInvoice from an email XML file and, optionally, an openTRANS invoice XML file and a PDF file.
	/// </summary>
	public class Program
	{
		#region public static int Main(string[] args)
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("Aufruf: Example email.xml [invoice.xml] [invoice.pdf]");
				return 1;
			}

			SendInvoice l_Send = SendInvoice.Create(args[0], args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null, null, null, null);

			Console.WriteLine("Lieferant: " + l_Send.SupplierPartyName);
			Console.WriteLine("PDF: " + l_Send.GetPdfName());
			Console.WriteLine(l_Send.GetOuterXml());
			return 0;
		}
		#endregion
	}
}
