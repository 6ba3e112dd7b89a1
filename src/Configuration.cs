/*
 * A key/value pair stored as one element, with Key as an attribute and the value as its text.
 */
using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Invoice
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice"), XmlRootAttribute(Namespace="http://schemas.allelio.com/Invoice", IsNullable=false)]
	public class Configuration
	{
		[XmlAttribute]
		public string Key;

		[XmlText]
		public string Value;
	}
}
