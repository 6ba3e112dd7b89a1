using System;
using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Invoice
{
	/// <summary>
	/// Response document; Success and Fault are free text strings.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice"), XmlRootAttribute(Namespace="http://schemas.allelio.com/Invoice", IsNullable=false)]
	public class SendInvoiceResponse
	{
		//--- Public Members ---//
		public string Fault;
		
		/// <summary>
		/// Each log line is written as its own Log element.
		/// </summary>
		[XmlElementAttribute("Log")]
		public string[] Log;
		
		public string Success;


		#region private static XmlSerializer Serializer
		/// <summary>
		/// Built once lazily; not locked, so concurrent first use may build two.
		/// </summary>
		private static XmlSerializer Serializer 
		{ 
			get 
			{ 
				if (s_XmlSerializer == null)
					s_XmlSerializer = new XmlSerializer(typeof(SendInvoiceResponse)); 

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

		#region public static SendInvoiceResponse Create(XmlNode node)
		/// <summary>
		/// Deserialisiert einen Xml - Node in ein Objekt vom Typ 'SendInvoiceResponse'
		/// </summary>
		public static SendInvoiceResponse Create(XmlNode node)
		{
			return Serializer.Deserialize(new System.Xml.XmlNodeReader(node)) as SendInvoiceResponse;
		}
		#endregion public static SendInvoiceResponse Create(XmlNode node)

		#region public static SendInvoiceResponse Create(string data)
		/// <summary>
		/// Deserialisiert einen XML - String in ein Objekt vom Typ 'SendInvoiceResponse'
		/// </summary>
		public static SendInvoiceResponse Create(string data)
		{
			// Throws InvalidOperationException for XML that is not a SendInvoiceResponse.
			return Serializer.Deserialize(new System.IO.StringReader(data)) as SendInvoiceResponse;
		}
		#endregion public static SendInvoiceResponse Create(string data)
	}
}
