/*
 * The email header and its attachment list as serialized inside Email; SendInvoice walks
 * Header.Attachments to find the PDF name and invoice attachments.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Invoice
{
	#region Class: AlleLio.Invoice.EmailHeader
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice")]
	public class EmailHeader
	{	
		#region Public Members

		public string From;
		
		public string To;
		
		public string Subject;

		public EmailHeaderAttachments Attachments;

		public string CC;
		
		public string BCC;
		#endregion Public Members
	}
	#endregion Class: AlleLio.Invoice.EmailHeader

	#region Class: AlleLio.Invoice.EmailHeaderAttachments
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice")]
	public class EmailHeaderAttachments
	{	//--- Public Members ---//
		/// <summary>
		/// Explicit PDF file name, which GetPdfName prefers over the first attachment's Name.
		/// </summary>
		public string PdfName;
		
		public string XmlName;

		/// <summary>
		/// Serialized as repeated Attachment elements with no wrapping element.
		/// </summary>
		[XmlElementAttribute("Attachment")]
		public Attachment[] Attachment;


	}
	#endregion Class: AlleLio.Invoice.EmailHeaderAttachments
}
