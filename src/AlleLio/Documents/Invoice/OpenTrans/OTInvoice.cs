using System.Xml;

namespace AlleLio.Documents.Invoice.OpenTrans
{
	/// <summary>
	/// Eine openTRANS 1.0 - Rechnung (INVOICE)
	/// </summary>
	public class OTInvoice
	{
		/// <summary>
		/// Namespace der openTRANS 1.0 - Dokumente
		/// </summary>
		private const string OpenTransNamespace = "http://www.opentrans.org/XMLSchema/1.0";

		private OTParty i_SupplierParty;

		#region public OTInvoice(string xml)
		/// <summary>
		/// Liest die Rechnung aus dem XML - Text; wirft, wenn der Text kein XML oder keine INVOICE ist
		/// </summary>
		public OTInvoice(string xml)
		{
			XmlDocument l_Document = new XmlDocument();
			l_Document.LoadXml(xml);

			XmlNamespaceManager l_Namespaces = new XmlNamespaceManager(l_Document.NameTable);
			l_Namespaces.AddNamespace("ot", OpenTransNamespace);

			if (l_Document.SelectSingleNode("/ot:INVOICE", l_Namespaces) == null)
				throw new XmlException("Das Dokument ist keine openTRANS - Rechnung (INVOICE).");

			XmlNode l_Address = l_Document.SelectSingleNode("/ot:INVOICE/ot:INVOICE_HEADER/ot:INVOICE_INFO/ot:SUPPLIER_PARTY/ot:PARTY/ot:ADDRESS", l_Namespaces);
			if (l_Address != null)
				this.i_SupplierParty = new OTParty(l_Address, l_Namespaces);
		}
		#endregion

		#region public OTParty SupplierParty
		/// <summary>
		/// Der Lieferant; null, wenn die Rechnung keinen angibt
		/// </summary>
		public OTParty SupplierParty
		{
			get
			{
				return this.i_SupplierParty;
			}
		}
		#endregion
	}
}
