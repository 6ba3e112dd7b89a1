using System.Collections.Generic;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace AlleLio.Invoice
{
	public partial class SendInvoice
	{
		#region private static byte[] GetInvoiceData(byte[] pdf, out string attachmentName)
		/// <summary>
		/// Gibt die im PDF eingebettete openTRANS - Rechnung (die erste eingebettete .xml - Datei) mit
		/// ihrem Namen zurück; null, wenn keine eingebettet ist. Wirft, wenn die Daten kein PDF sind.
		/// </summary>
		private static byte[] GetInvoiceData(byte[] pdf, out string attachmentName)
		{
			attachmentName = null;

			using (PdfDocument l_Document = PdfDocument.Open(pdf))
			{
				IReadOnlyList<EmbeddedFile> l_Files;
				if (!l_Document.Advanced.TryGetEmbeddedFiles(out l_Files))
					return null;

				foreach (EmbeddedFile l_File in l_Files)
				{
					if (l_File.Name != null && l_File.Name.ToLower().EndsWith(".xml"))
					{
						attachmentName = l_File.Name;
						return l_File.Memory.ToArray();
					}
				}
			}

			return null;
		}
		#endregion
	}
}
