/*
 * Bundles an invoice for sending: the email, the invoice XML, a PDF, certificates, TIFF page
 * images and typed remarks, all serialized as one XML document. Create either parses existing XML
 * or loads each part from a file path. The Invoice property finds the invoice data by trying
 * InvoiceXml, then Pdf, then the email's .xml and .pdf attachments. The attachment, remark and
 * configuration helpers create or walk the Email, EmailHeader and attachment arrays as needed, and
 * configuration values are kept in Email.Configuration.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices.ComTypes;
using AlleLio.Xml;
using AlleLio.Documents.Invoice.OpenTrans;

namespace AlleLio.Invoice
{
	[XmlType(Namespace="http://schemas.allelio.com/Invoice"),XmlRoot(Namespace="http://schemas.allelio.com/Invoice", IsNullable=false)]
	public partial class SendInvoice
	{
		#region public byte[][] TiffPagesBytes
		/// <summary>
		/// Derived from TiffPages on every get and not serialized.
		/// </summary>
		[XmlIgnore]
		public byte[][] TiffPagesBytes
		{
			get
			{
				if (this.TiffPages == null)
					return null;

				// The comparer sorts keys as integers, so page "10" comes after "9" rather than
				// after "1". Add throws on a duplicate or null PageNumber, and a non-numeric
				// number makes the comparison fail.
				SortedList l_Sort = new SortedList(new TiffPagesComparer());
				foreach (TiffPage l_Page in this.TiffPages)
				{
					l_Sort.Add(l_Page.PageNumber, l_Page);
				}

				// Every page was added above, so every slot gets filled; pages numbered "2", "10",
				// "1" come out as pages 1, 2, 10.
				byte[][] retValue = new byte[this.TiffPages.Length][];
				int l_Index = 0;
				foreach (TiffPage l_Page in l_Sort.GetValueList())
				{
					retValue[l_Index++] = l_Page.Page;
				}

				return retValue;
			}
		}
		#endregion

		#region public string GetPdfName()
		/// <summary>
		/// Prefers Attachments.PdfName. When it is empty or missing, returns the first attachment's
		/// Name. Any null along the path, or an empty attachment array, ends in null.
		/// </summary>
		public string GetPdfName()
		{	string retValue = null;

			try
			{	retValue = this.Email.Header.Attachments.PdfName;
				if (retValue != null && retValue != string.Empty)
					return retValue;
			}
			catch {}

			try
			{
				return this.Email.Header.Attachments.Attachment[0].Name;
			}
			catch {}
			return null;
		}
		#endregion

		#region public byte[] GetInvoicePdf()
		/// <summary>
		/// The Pdf field wins. Otherwise only attachment 0 is checked, so a PDF at a later index is
		/// not returned.
		/// </summary>
		public byte[] GetInvoicePdf()
		{	
			if (this.Pdf != null)
				return this.Pdf;

			try
			{
				Attachment attachment = this.Email.Header.Attachments.Attachment[0];
				if (attachment != null && attachment.Content != null)
					return attachment.Content;
			}
			catch {}

			return null;
		}
		#endregion

		#region public OTInvoice Invoice
		/// <summary>
		/// Gibt das Rechnungsobjekt zurück
		/// </summary>
		public OTInvoice Invoice
		{
			// Builds a new OTInvoice on every get, so each read, including SupplierPartyName,
			// parses again.
			get
			{
				OTInvoice invoice = null;

				// InvoiceXml takes priority, and errors from parsing it are not caught here.
				if (this.InvoiceXml != null && this.InvoiceXml != string.Empty)
				{
					invoice = new OTInvoice(this.InvoiceXml);
				}
				else if (this.Pdf != null)
				{
					try
					{
						string attachmentName;
						// Bytes from GetInvoiceData are decoded as UTF-8 and parsed. Null leaves
						// invoice null, and exceptions are logged as a warning, giving null.
						byte[] data = GetInvoiceData(this.Pdf, out attachmentName);

						if (data != null)
							invoice = new OTInvoice(UTF8Encoding.UTF8.GetString(data));
					}
					catch (System.Exception ex)
					{
						EventLogger.WriteWarning("Im Pdf ist wohl keine OpenTrans", ex);
					}
				}
				else
				{	if (this.Email == null
						|| this.Email.Header == null
						|| this.Email.Header.Attachments == null
						|| this.Email.Header.Attachments.Attachment == null
						)
					{
						return null;
					}

					// Does not stop at the first hit, so a later .xml or .pdf attachment that
					// parses replaces an earlier result. Failed parses are ignored and keep the
					// previous result; if a.xml and then b.pdf both parse, b's invoice is
					// returned.
					for (int i=0; i<this.Email.Header.Attachments.Attachment.Length; i++)
					{
						if (this.Email.Header.Attachments.Attachment[i].Name == null 
							|| this.Email.Header.Attachments.Attachment[i].Content == null)
						{
							continue;
						}

						// ToLower makes the extension check case-insensitive, so INVOICE.XML
						// matches.
						if (this.Email.Header.Attachments.Attachment[i].Name.ToLower().EndsWith(".xml"))
						{
							try
							{
								invoice = new OTInvoice(UTF8Encoding.UTF8.GetString(this.Email.Header.Attachments.Attachment[i].Content));
							}
							catch {}
						}
						else if (this.Email.Header.Attachments.Attachment[i].Name.ToLower().EndsWith(".pdf"))
						{
							try
							{
								string attachmentName;
								byte[] data = GetInvoiceData(this.Email.Header.Attachments.Attachment[i].Content, out attachmentName);

								if (data != null)
									invoice = new OTInvoice(UTF8Encoding.UTF8.GetString(data));
							}
							catch {}
						}
					}
				}

				return invoice;
			}
		}
		#endregion

		#region public string SupplierPartyName
		public string SupplierPartyName
		{
			get
			{
				OTInvoice inv = this.Invoice;
				if (inv == null || inv.SupplierParty == null)
					return null;

				// Tries Name, Name2 and Name3 in that order and returns the first non-empty one;
				// with none, it falls back to the first contact's ContactName.
				if (inv.SupplierParty.Name != null && inv.SupplierParty.Name != string.Empty)
					return inv.SupplierParty.Name;

				if (inv.SupplierParty.Name2 != null && inv.SupplierParty.Name2 != string.Empty)
					return inv.SupplierParty.Name2;

				if (inv.SupplierParty.Name3 != null && inv.SupplierParty.Name3 != string.Empty)
					return inv.SupplierParty.Name3;

				if (inv.SupplierParty.GetContactCount() > 0)
					return inv.SupplierParty.GetContact(0).ContactName;

				return null;
			}
		}
		#endregion

		#region public string this[string remarkType]
		/// <summary>
		/// Reads or writes a remark by its type: the getter gives null when none matches, and the
		/// setter adds or updates.
		/// </summary>
		public string this[string remarkType]
		{
			get
			{
				return this.GetRemarkValue(remarkType);
			}

			set
			{
				this.SetRemarkValue(remarkType, value);
			}
		}
		#endregion

		#region public string GetRemarkValue(string Type)
		public string GetRemarkValue(string Type)
		{
			if (this.Remark == null)
				return null;

			for (int i=0; i<this.Remark.Length; i++)
			{
				// The first remark with an equal type wins, so later duplicates are never seen; a
				// null Type matches a remark whose type is null.
				if (this.Remark[i].type == Type)
					return this.Remark[i].Value;
			}
			return null;
		}
		#endregion

		#region public void SetRemarkValue(string Type, string Value)
		public void SetRemarkValue(string Type, string Value)
		{
			if (this.Remark == null)
			{
				// A single slot, which the new remark fills at the end of the method.
				this.Remark = new Remark[1];
			}
			else
			{
				for (int i=0; i<this.Remark.Length; i++)
				{
					if (this.Remark[i].type == Type)
					{
						this.Remark[i].Value = Value;
						return;
					}
				}
				// Grows by one and keeps the order of existing remarks: two remarks become three,
				// with the new one at index 2.
				Remark[] temp = this.Remark;
				this.Remark = new Remark[temp.Length + 1];
				temp.CopyTo(this.Remark, 0);
			}

			Remark newRemark = new Remark();
			newRemark.type = Type;
			newRemark.Value = Value;
			this.Remark[this.Remark.Length - 1] = newRemark;
		}
		#endregion
	
		//--- Public Members ---//
		public Email Email;
		
		public string InvoiceXml;

		[XmlElementAttribute(DataType = "base64Binary")]
		public byte[] Pdf;

		[XmlElementAttribute(DataType = "base64Binary")]
		public byte[] EncryptionCertificate;

		[XmlElementAttribute(DataType = "base64Binary")]
		public byte[] SignatureCertificate;

		[XmlArrayItemAttribute(IsNullable=false)]
		public TiffPage[] TiffPages;

		public string ResponseContent;

		[XmlElementAttribute("Remark")]
		public Remark[] Remark;
		
		#region private static XmlSerializer Serializer
		private static XmlSerializer Serializer 
		{ 
			get 
			{ 
				if (s_XmlSerializer == null)
					s_XmlSerializer = new XmlSerializer(typeof(SendInvoice)); 

				return s_XmlSerializer; 
			} 
		}

		private static XmlSerializer s_XmlSerializer;
		#endregion private static XmlSerializer Serializer


		#region public string GetOuterXml()
		/// <summary>
		/// Erzeugt das Outer - XML dieses Objektes
		/// </summary>
		public string GetOuterXml()
		{
			return AlleLio.Xml.Serializer.GetOuterXml(this, Serializer);
		}
		#endregion

		#region public static SendInvoice Create(XmlNode node)
		/// <summary>
		/// Deserialisiert einen Xml - Node in ein Objekt vom Typ 'SendInvoice'
		/// </summary>
		public static SendInvoice Create(XmlNode node)
		{
			return Serializer.Deserialize(new System.Xml.XmlNodeReader(node)) as SendInvoice;
		}
		#endregion public static SendInvoice Create(XmlNode node)

		#region public static SendInvoice Create(string data)
		/// <summary>
		/// Deserialisiert einen XML - String in ein Objekt vom Typ 'SendInvoice'
		/// </summary>
		public static SendInvoice Create(string data)
		{
			return Serializer.Deserialize(new System.IO.StringReader(data)) as SendInvoice;
		}
		#endregion public static SendInvoice Create(string data)

		#region public static SendInvoice Create(string emailFileName, string invoiceFileName, string pdfFileName, string encryptionCert, string signatureCert, string requestedContent)
		/// <summary>
		/// Erzegt ein Objekt vom Typ 'SendInvoice' aus den angegebenen Argumenten
		/// </summary>
		public static SendInvoice Create(string emailFileName, string invoiceFileName, string pdfFileName, string encryptionCert, string signatureCert, string requestedContent)
		{	
			#region BEGIN Initialize
			// BEGIN Initialisierung Argumente

			// Email
			string l_XmlEmail = string.Empty;
			try
			{
				// Each file is read in its own try, so the error message names the input that
				// failed; a null or empty path skips loading.
				if (emailFileName != null && emailFileName != string.Empty)
					l_XmlEmail = AlleLio.IO.File.GetXmlContent(emailFileName);

			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Fehler beim Laden der Email - Datei. ", ex);
			}

			// InvoiceXml
			string l_InvoiceXml = string.Empty;
			try
			{
				if (invoiceFileName != null && invoiceFileName != string.Empty)
					l_InvoiceXml = AlleLio.IO.File.GetXmlContent(invoiceFileName);
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Fehler beim Laden der Rechnungsdaten - Datei. ", ex);
			}
			
			// Pdf
			byte[] l_Pdf = null;
			try
			{
				if (pdfFileName != null && pdfFileName != string.Empty)
					l_Pdf = AlleLio.IO.File.GetContent(pdfFileName);
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Fehler beim Laden der PDF - Datei. ", ex);
			}

			// EncryptionCertificate
			byte[] hlpEncryptionCert = null;
			try
			{
				if (encryptionCert != null && encryptionCert != string.Empty)
					hlpEncryptionCert = AlleLio.IO.File.GetContent(encryptionCert);
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Fehler beim Laden des Verschlüsselungszertifikates. ", ex);
			}

			// SignatureCertificate
			byte[] hlpSignatureCert = null;
			try
			{
				if (signatureCert != null && signatureCert != string.Empty)
					hlpSignatureCert = AlleLio.IO.File.GetContent(signatureCert);
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Fehler beim Laden des Signaturzertifikates. ", ex);
			}
			#endregion BEGIN Initialize


			// SendInvoice
			SendInvoice retValue = new SendInvoice();

			try
			{
				// Email
				if (emailFileName != null && emailFileName != string.Empty)
				{
					// Parse errors from the email XML end up in the ApplicationException below;
					// Email.Create is the only parsing call in this block.
					retValue.Email = AlleLio.Invoice.Email.Create(l_XmlEmail);
				}

				// InvoiceXml
				if (l_InvoiceXml != string.Empty)
					retValue.InvoiceXml = l_InvoiceXml;

				// Pdf
				if (l_Pdf != null)
					retValue.Pdf = l_Pdf;

				// EncryptionCertificate
				if (hlpEncryptionCert != null)
					retValue.EncryptionCertificate = hlpEncryptionCert;

				// SignatureCertificate
				if (hlpSignatureCert != null)
					retValue.SignatureCertificate = hlpSignatureCert;

				// ResponseContent
				if (requestedContent != null && requestedContent != string.Empty)
					retValue.ResponseContent = requestedContent;
			}
			catch (System.Exception ex)
			{
				throw new ApplicationException("Die Email - XML - Datei ist fehlerhaft.", ex);
			}

			return retValue;
		}
		#endregion

		#region public void RemovePdfInvoice()
		/// <summary>
		/// Löscht die Rechnung im PDF - Format
		/// </summary>
		public void RemovePdfInvoice()
		{
			// Clearing PdfName as well makes GetPdfName fall back to the first attachment's name;
			// a missing header chain is ignored.
			this.Pdf = null;
			try
			{
				this.Email.Header.Attachments.PdfName = null;
			}
			catch {}
		}
		#endregion

		/// <summary>
		/// Creates any missing Email, header or attachment container, then inserts the file at
		/// index 0; because GetInvoicePdf and GetPdfName fall back to attachment 0, the new file
		/// becomes their fallback.
		/// </summary>
		public void AddAttachment(AlleLio.IO.File reportFile)
		{	int index = 0;
			if (this.Email == null)
				this.Email = new Email();
			if (this.Email.Header == null)
				this.Email.Header = new EmailHeader();
			if (this.Email.Header.Attachments == null)
				this.Email.Header.Attachments = new EmailHeaderAttachments();

			if (this.Email.Header.Attachments.Attachment != null)
				index = this.Email.Header.Attachments.Attachment.Length;

			// insert at position 0
			AlleLio.Invoice.Attachment[] temp = new AlleLio.Invoice.Attachment[index + 1];
			// Existing attachments move to indexes 1 through index, so [a, b] becomes [new, a, b].
			if (index > 0)
				Array.Copy(this.Email.Header.Attachments.Attachment, 0, temp, 1, index);
			temp[0] = new AlleLio.Invoice.Attachment();
			temp[0].Content = reportFile.Content;
			temp[0].Name = reportFile.Name;
			temp[0].ContentType = "application/octet-stream";
			temp[0].ContentTransferEncoding = "base64";

			// Add To Collection
			this.Email.Header.Attachments.Attachment = temp;
		}

		/// <summary>
		/// bool.Parse accepts "true" or "false" in any case; other text throws FormatException, and
		/// a missing key throws from GetConfigValue.
		/// </summary>
		public bool GetConfigBoolValue(string key)
		{
			return bool.Parse(this.GetConfigValue(key));
		}
		public string GetConfigValue(string key)
		{
			// An empty key is also rejected with ArgumentNullException.
			if (key == null || key == string.Empty)
				throw new ArgumentNullException("key");

			if (this.Email != null && this.Email.Configuration != null)
			{
				foreach (Configuration l_Config in this.Email.Configuration)
				{
					// Culture-aware comparison; the first matching entry wins.
					if (key.CompareTo(l_Config.Key) == 0)
						return l_Config.Value;
				}
			}

			// Reached when the key is absent or there is no Email or configuration at all.
			throw new System.Exception("Das Konfigurationselement " + key + " existiert nicht.");
		}

		public void SetConfigBoolValue(string key, bool value)
		{
			// An empty Email is created so configuration can be stored before any email has been
			// loaded.
			if (this.Email == null)
				this.Email = new Email();

			this.Email.SetConfigBoolValue(key, value);
		}
		public void SetConfigValue(string key, string value)
		{
			if (this.Email == null)
				this.Email = new Email();

			this.Email.SetConfigValue(key, value);
		}
	}
}
