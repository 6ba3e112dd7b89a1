/*
 * An attachment of an invoice email. AddAttachment in SendInvoice fills it, and GetInvoicePdf and
 * the Invoice property read its Name and Content.
 */
using System.Xml;
using System.Xml.Serialization;
using AlleLio;

namespace AlleLio.Invoice
{
	#region Class: AlleLio.Invoice.Attachment
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice")]
	public class Attachment
	{	
		#region Public Members
		public string Name;

		/// <summary>
		/// Written as base64 text, so binary content round-trips through XML.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
		public byte[] Content;

		public string ContentType;

		public string ContentTransferEncoding;
		#endregion Public Members
	}
	#endregion Class: AlleLio.Invoice.Attachment
}
