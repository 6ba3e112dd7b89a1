using System;
using System.IO;
using System.Text;
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class SendInvoiceCreateTests
	{
		private const string EmailXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Email xmlns=\"http://schemas.allelio.com/Invoice\"><Header><To>kunde@example.com</To></Header><Body>Grüße</Body></Email>";

		#region Create loads every file given
		[Fact]
		public void CreateLoadsEveryFileGiven()
		{
			string l_Invoice = "<INVOICE xmlns=\"http://www.opentrans.org/XMLSchema/1.0\" />";
			byte[] l_Pdf = TestFiles.Data("invoice.pdf");

			// The order is email, invoice XML, PDF, encryption certificate and signature
			// certificate file names, then the response content as a plain value.
			SendInvoice l_Send = SendInvoice.Create(
				TestFiles.Write("email.xml", Encoding.UTF8.GetBytes(EmailXml)),
				TestFiles.Write("invoice.xml", Encoding.UTF8.GetBytes(l_Invoice)),
				TestFiles.Write("invoice.pdf", l_Pdf),
				TestFiles.Write("enc.cer", new byte[] { 1, 2 }),
				TestFiles.Write("sig.cer", new byte[] { 3 }),
				"PDF");

			Assert.Equal("kunde@example.com", l_Send.Email.Header.To);
			Assert.Equal("Grüße", l_Send.Email.Body);
			Assert.Equal(l_Invoice, l_Send.InvoiceXml);
			Assert.Equal(l_Pdf, l_Send.Pdf);
			Assert.Equal(new byte[] { 1, 2 }, l_Send.EncryptionCertificate);
			Assert.Equal(new byte[] { 3 }, l_Send.SignatureCertificate);
			Assert.Equal("PDF", l_Send.ResponseContent);
		}

		[Theory]
		[InlineData(null)]
		[InlineData("")]
		public void EmailFileIsOptional(string emailFileName)
		{
			// A null or empty email file name leaves Email null instead of failing.
			SendInvoice l_Send = SendInvoice.Create(emailFileName, null, null, null, null, "PDF");

			Assert.Null(l_Send.Email);
			Assert.Equal("PDF", l_Send.ResponseContent);
		}
		#endregion

		#region Errors
		[Fact]
		public void MissingFileSaysWhichFileFailed()
		{
			string l_Email = TestFiles.Write("email.xml", Encoding.UTF8.GetBytes(EmailXml));
			// A fresh GUID name in the temp folder makes sure the file does not exist.
			string l_Missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");

			ApplicationException l_Error = Assert.Throws<ApplicationException>(() => SendInvoice.Create(l_Email, null, l_Missing, null, null, null));

			// The message names the PDF file and ends with a space; the inner exception keeps the
			// original cause.
			Assert.Equal("Fehler beim Laden der PDF - Datei. ", l_Error.Message);
			Assert.IsType<FileNotFoundException>(l_Error.InnerException);
		}

		[Theory]
		[InlineData("")]
		[InlineData("<Email xmlns=\"http://schemas.allelio.com/Invoice\"><Body>")]
		public void EmptyOrMalformedEmailFileIsFaulty(string content)
		{
			// An empty file and an unclosed element both give the same message.
			string l_Email = TestFiles.Write("email.xml", Encoding.UTF8.GetBytes(content));

			ApplicationException l_Error = Assert.Throws<ApplicationException>(() => SendInvoice.Create(l_Email, null, null, null, null, null));

			Assert.Equal("Die Email - XML - Datei ist fehlerhaft.", l_Error.Message);
		}
		#endregion

		#region Encoding of the XML files
		[Fact]
		public void XmlFileIsReadWithTheEncodingItsDeclarationNames()
		{
			string l_Invoice = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><INVOICE>Müller</INVOICE>";
			string l_Email = TestFiles.Write("email.xml", Encoding.UTF8.GetBytes(EmailXml));

			// The bytes are Latin-1, so reading them as UTF-8 would corrupt the ü; the declaration
			// itself is kept in InvoiceXml.
			SendInvoice l_Send = SendInvoice.Create(l_Email, TestFiles.Write("invoice.xml", Encoding.Latin1.GetBytes(l_Invoice)), null, null, null, null);

			Assert.Equal(l_Invoice, l_Send.InvoiceXml);
		}
		#endregion
	}
}
