/*
 * Checks that SendInvoice, SendInvoiceResponse and Email survive being written by GetOuterXml and
 * read back by Create, whether from a string, an XmlElement or a saved file. Each test fills the
 * fields, writes and reads them back, then compares the single values and the XML written again.
 */
using System.Xml;
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class XmlRoundTripTests
	{
		#region Every document is written and read back
		[Fact]
		public void SendInvoiceKeepsEveryField()
		{
			SendInvoice l_Send = new SendInvoice();
			l_Send.AddAttachment(new AlleLio.IO.File(TestFiles.Write("report.pdf", new byte[] { 7, 8 })));
			l_Send.Email.Header.Subject = "Rechnung";
			l_Send.Email.Header.Attachments.PdfName = "report.pdf";
			l_Send.SetConfigValue("Printer", "A4");
			l_Send["Info"] = "Text";
			// Only the text is compared and Invoice is never read, so this INVOICE without a
			// namespace does not throw here.
			l_Send.InvoiceXml = "<INVOICE />";
			l_Send.Pdf = new byte[] { 1 };
			l_Send.EncryptionCertificate = new byte[] { 2 };
			l_Send.SignatureCertificate = new byte[] { 3 };
			l_Send.ResponseContent = "PDF";
			l_Send.TiffPages = new TiffPage[] { new TiffPage() };
			l_Send.TiffPages[0].PageNumber = "1";
			l_Send.TiffPages[0].Page = new byte[] { 4 };

			string l_Xml = l_Send.GetOuterXml();
			XmlDocument l_Document = new XmlDocument();
			l_Document.LoadXml(l_Xml);
			SendInvoice l_Read = SendInvoice.Create(l_Xml);

			// The output is expected to begin with the root element, with no XML declaration
			// before it.
			Assert.StartsWith("<SendInvoice", l_Xml);
			// Reading back from the parsed element must write exactly the same text, so no field
			// is lost or changed.
			Assert.Equal(l_Xml, SendInvoice.Create(l_Document.DocumentElement).GetOuterXml());
			Assert.Equal("Rechnung", l_Read.Email.Header.Subject);
			Assert.Equal("report.pdf", l_Read.Email.Header.Attachments.PdfName);
			Assert.Equal(new byte[] { 7, 8 }, l_Read.Email.Header.Attachments.Attachment[0].Content);
			Assert.Equal("A4", l_Read.GetConfigValue("Printer"));
			Assert.Equal("Text", l_Read["Info"]);
			Assert.Equal("<INVOICE />", l_Read.InvoiceXml);
			Assert.Equal(new byte[] { 1 }, l_Read.Pdf);
			Assert.Equal(new byte[] { 2 }, l_Read.EncryptionCertificate);
			Assert.Equal(new byte[] { 3 }, l_Read.SignatureCertificate);
			Assert.Equal("PDF", l_Read.ResponseContent);
			Assert.Equal(new byte[] { 4 }, l_Read.TiffPagesBytes[0]);
		}

		[Fact]
		public void SendInvoiceResponseKeepsItsLogLines()
		{
			SendInvoiceResponse l_Response = new SendInvoiceResponse();
			l_Response.Success = "ok";
			l_Response.Fault = "none";
			l_Response.Log = new string[] { "eins", "zwei" };

			string l_Xml = l_Response.GetOuterXml();
			XmlDocument l_Document = new XmlDocument();
			l_Document.LoadXml(l_Xml);
			SendInvoiceResponse l_Read = SendInvoiceResponse.Create(l_Document.DocumentElement);

			Assert.Equal(new string[] { "eins", "zwei" }, l_Read.Log);
			Assert.Equal("ok", l_Read.Success);
			Assert.Equal("none", l_Read.Fault);
			Assert.Equal(l_Xml, SendInvoiceResponse.Create(l_Xml).GetOuterXml());
		}

		[Fact]
		public void SavedEmailIsReadBackByCreate()
		{
			Email l_Email = new Email();
			l_Email.Header = new EmailHeader();
			// Non-ASCII text checks that the saved file is read back with the right encoding.
			l_Email.Header.Subject = "Grüße";
			l_Email.Body = "Text";
			l_Email.SetConfigBoolValue("Sign", true);
			string l_FileName = TestFiles.Write("email.xml", new byte[0]);

			l_Email.Save(l_FileName);
			// Only the email file is passed; the other five arguments are null.
			SendInvoice l_Send = SendInvoice.Create(l_FileName, null, null, null, null, null);

			Assert.Equal("Grüße", l_Send.Email.Header.Subject);
			Assert.Equal("Text", l_Send.Email.Body);
			Assert.True(l_Send.GetConfigBoolValue("Sign"));
			XmlDocument l_Document = new XmlDocument();
			l_Document.LoadXml(l_Send.Email.GetOuterXml());
			// The Email, written, parsed and read back, must serialize to the same text as the
			// original.
			Assert.Equal(l_Email.GetOuterXml(), Email.Create(l_Document.DocumentElement).GetOuterXml());
		}
		#endregion
	}
}
