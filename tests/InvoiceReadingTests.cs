/*
 * Checks which source SendInvoice reads its openTRANS invoice from, and how SupplierPartyName
 * falls back from NAME through NAME2 and NAME3 to the first CONTACT_NAME. It also covers the
 * errors: a PDF without an invoice gives null, and XML that is no INVOICE throws.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class InvoiceReadingTests
	{
		#region The invoice from each source
		[Fact]
		public void InvoiceXmlComesFirst()
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.InvoiceXml = NewInvoice("<NAME>XML Lieferant</NAME>");
			// Both sources hold an invoice and the name from the XML is expected, so InvoiceXml is
			// read before Pdf.
			l_Send.Pdf = TestFiles.Data("invoice.pdf");

			Assert.Equal("XML Lieferant", l_Send.SupplierPartyName);
		}

		[Fact]
		public void PdfComesNext()
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.Pdf = TestFiles.Data("invoice.pdf");

			Assert.Equal("PDF Lieferant", l_Send.SupplierPartyName);
		}

		[Fact]
		public void LastAttachmentThatReadsWins()
		{
			SendInvoice l_Send = new SendInvoice();
			// A broken .xml, the PDF and then a valid .xml are attached in that order, and the
			// supplier is expected to come from the PDF.
			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("kaputt.xml", Encoding.UTF8.GetBytes("<INVOICE"))));
			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("rechnung.pdf", TestFiles.Data("invoice.pdf"))));
			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("rechnung.xml", Encoding.UTF8.GetBytes(NewInvoice("<NAME>XML Lieferant</NAME>")))));

			Assert.Equal("PDF Lieferant", l_Send.SupplierPartyName);
			Assert.Null(new SendInvoice().Invoice);
		}
		#endregion

		#region Supplier name fallback
		/// <summary>
		/// Each case leaves the preferred element empty, so the next one in the chain is expected;
		/// an empty ADDRESS gives null.
		/// </summary>
		[Theory]
		[InlineData("<NAME></NAME><NAME2>Zwei</NAME2><NAME3>Drei</NAME3>", "Zwei")]
		[InlineData("<NAME2></NAME2><NAME3>Drei</NAME3><CONTACT><CONTACT_NAME>Kontakt</CONTACT_NAME></CONTACT>", "Drei")]
		[InlineData("<NAME3></NAME3><CONTACT><CONTACT_NAME>Erster</CONTACT_NAME></CONTACT><CONTACT><CONTACT_NAME>Zweiter</CONTACT_NAME></CONTACT>", "Erster")]
		[InlineData("", null)]
		public void SupplierPartyNameFallsBack(string address, string expected)
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.InvoiceXml = NewInvoice(address);

			Assert.Equal(expected, l_Send.SupplierPartyName);
		}

		[Fact]
		public void InvoiceWithoutSupplierPartyHasNoSupplierName()
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.InvoiceXml = "<INVOICE xmlns=\"http://www.opentrans.org/XMLSchema/1.0\"><INVOICE_HEADER /></INVOICE>";

			Assert.NotNull(l_Send.Invoice);
			Assert.Null(l_Send.Invoice.SupplierParty);
			Assert.Null(l_Send.SupplierPartyName);
		}
		#endregion

		#region Errors
		[Theory]
		[InlineData("note.pdf", false)]
		[InlineData("order.pdf", true)]
		[InlineData("", true)]
		public void PdfWithoutInvoiceGivesNull(string fileName, bool warns)
		{
			SendInvoice l_Send = new SendInvoice();
			// note.pdf is expected to give null without the warning, while order.pdf and the bytes
			// that are no PDF give null with it.
			l_Send.Pdf = fileName == string.Empty ? Encoding.UTF8.GetBytes("kein PDF") : TestFiles.Data(fileName);
			StringWriter l_Log = new StringWriter();
			TextWriterTraceListener l_Listener = new TextWriterTraceListener(l_Log);
			// Trace.Listeners is static and shared, so the listener is removed in finally even
			// when the assertion fails.
			Trace.Listeners.Add(l_Listener);

			try
			{
				Assert.Null(l_Send.Invoice);
			}
			finally
			{
				Trace.Listeners.Remove(l_Listener);
			}

			l_Listener.Flush();
			Assert.Equal(warns, l_Log.ToString().Contains("Im Pdf ist wohl keine OpenTrans"));
		}

		[Theory]
		[InlineData("<INVOICE")]
		[InlineData("<ORDER xmlns=\"http://www.opentrans.org/XMLSchema/1.0\" />")]
		[InlineData("<INVOICE />")]
		public void InvoiceXmlThatIsNoInvoiceThrows(string xml)
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.InvoiceXml = xml;

			Assert.Throws<XmlException>(() => l_Send.Invoice);
		}
		#endregion

		/// <summary>
		/// Puts the given content inside the ADDRESS that OTInvoice reads the supplier from.
		/// </summary>
		private static string NewInvoice(string address)
		{
			return "<INVOICE xmlns=\"http://www.opentrans.org/XMLSchema/1.0\"><INVOICE_HEADER><INVOICE_INFO><SUPPLIER_PARTY><PARTY><ADDRESS>"
				+ address + "</ADDRESS></PARTY></SUPPLIER_PARTY></INVOICE_INFO></INVOICE_HEADER></INVOICE>";
		}
	}
}
