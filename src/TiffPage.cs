/*
 * A base64 TIFF page image with its page number, kept as a string but written as an XML integer
 * attribute.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Invoice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice")]
	public class TiffPage
	{
		[System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
		public byte[] Page;

		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		public string PageNumber;
	}
}
