/*
 * A typed remark stored as an element with a type attribute and text value; SendInvoice finds
 * remarks by type.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Invoice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice"), XmlRootAttribute(Namespace="http://schemas.allelio.com/Invoice", IsNullable=false)]
	public class Remark
	{
		[XmlAttribute]
		public string type;

		[XmlText]
		public string Value;
	}
}
