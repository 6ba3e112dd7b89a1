/*
 * Checks the SendInvoice helpers for configuration values, remarks, attachments with the invoice
 * PDF, and TIFF pages. Configuration values are expected to be stored on the attached Email,
 * remarks to keep their first position, and TIFF pages to be sorted by page number as numbers.
 */
using System;
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class SendInvoiceTests
	{
		#region Configuration values
		[Fact]
		public void ConfigurationValuesAreSetOverwrittenAndRead()
		{
			Email l_Email = new Email();
			l_Email.SetConfigValue("Printer", "A4");
			SendInvoice l_Send = new SendInvoice();
			l_Send.Email = l_Email;

			l_Send.SetConfigValue("Printer", "A5");
			l_Send.SetConfigBoolValue("Sign", false);

			Assert.Equal("A5", l_Send.GetConfigValue("Printer"));
			Assert.False(l_Send.GetConfigBoolValue("Sign"));
			// Printer, set on the Email and again through SendInvoice, is one entry, so together
			// with Sign the Email holds two.
			Assert.Equal(2, l_Email.Configuration.Length);
			Assert.Throws<Exception>(() => l_Send.GetConfigValue("Missing"));
			Assert.Throws<ArgumentNullException>(() => l_Send.GetConfigValue(""));
		}
		#endregion

		#region Remarks
		[Fact]
		public void RemarksAreSetOverwrittenAndAppended()
		{
			SendInvoice l_Send = new SendInvoice();

			l_Send["Info"] = "eins";
			l_Send.SetRemarkValue("Info", "zwei");
			l_Send["Hinweis"] = "drei";

			Assert.Equal("zwei", l_Send.GetRemarkValue("Info"));
			Assert.Equal("drei", l_Send["Hinweis"]);
			// Overwriting Info keeps its place, so the new Hinweis remark comes second.
			Assert.Equal("Hinweis", l_Send.Remark[1].type);
			Assert.Null(l_Send["Unbekannt"]);
		}
		#endregion

		#region Attachments and the PDF
		[Fact]
		public void AttachmentsAndPdfFollowTheirPriorities()
		{
			SendInvoice l_Send = new SendInvoice();
			Assert.Null(l_Send.GetPdfName());
			Assert.Null(l_Send.GetInvoicePdf());

			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("a.txt", new byte[] { 1 })));
			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("b.pdf", new byte[] { 2 })));

			// The .pdf attachment is expected first although it was added after a.txt, and while
			// Pdf is unset it supplies the PDF name and content.
			Assert.Equal("b.pdf", l_Send.Email.Header.Attachments.Attachment[0].Name);
			Assert.Equal("a.txt", l_Send.Email.Header.Attachments.Attachment[1].Name);
			Assert.Equal("b.pdf", l_Send.GetPdfName());
			Assert.Equal(new byte[] { 2 }, l_Send.GetInvoicePdf());

			l_Send.Pdf = new byte[] { 3 };
			l_Send.Email.Header.Attachments.PdfName = "rechnung.pdf";
			Assert.Equal("rechnung.pdf", l_Send.GetPdfName());
			Assert.Equal(new byte[] { 3 }, l_Send.GetInvoicePdf());

			// After RemovePdfInvoice clears Pdf and PdfName, the name falls back to the .pdf
			// attachment.
			l_Send.RemovePdfInvoice();
			Assert.Null(l_Send.Pdf);
			Assert.Null(l_Send.Email.Header.Attachments.PdfName);
			Assert.Equal("b.pdf", l_Send.GetPdfName());
		}
		#endregion

		#region TIFF pages
		[Fact]
		public void TiffPagesComeOutInNumericOrder()
		{
			SendInvoice l_Send = new SendInvoice();
			// Sorted as text, 10 would come before 2, so the expected order proves a numeric sort,
			// with int.MinValue first.
			l_Send.TiffPages = new TiffPage[] { NewPage("10", 10), NewPage("2", 2), NewPage("1", 1), NewPage("-2147483648", 0) };

			Assert.Equal(new byte[][] { new byte[] { 0 }, new byte[] { 1 }, new byte[] { 2 }, new byte[] { 10 } }, l_Send.TiffPagesBytes);
		}

		private static TiffPage NewPage(string pageNumber, byte content)
		{
			TiffPage retValue = new TiffPage();
			retValue.PageNumber = pageNumber;
			retValue.Page = new byte[] { content };
			return retValue;
		}
		#endregion
	}
}
