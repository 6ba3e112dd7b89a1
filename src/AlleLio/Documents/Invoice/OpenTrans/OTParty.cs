/*
 * Reads an openTRANS ADDRESS node once, at construction, into three name fields and a contact
 * list, then exposes them read-only. Each XPath uses the "ot" prefix, so the caller's namespace
 * manager must map it. A missing element yields null instead of an exception.
 */
using System.Collections.Generic;
using System.Xml;

namespace AlleLio.Documents.Invoice.OpenTrans
{
	/// <summary>
	/// Name und Kontakte aus der ADDRESS einer openTRANS - PARTY
	/// </summary>
	public class OTParty
	{
		private string i_Name;
		private string i_Name2;
		private string i_Name3;
		private List<OTContact> i_Contacts = new List<OTContact>();

		#region internal OTParty(XmlNode address, XmlNamespaceManager namespaces)
		/// <summary>
		/// Liest NAME, NAME2, NAME3 und die CONTACT - Elemente der ADDRESS
		/// </summary>
		internal OTParty(XmlNode address, XmlNamespaceManager namespaces)
		{
			this.i_Name = prvtGetText(address, "ot:NAME", namespaces);
			this.i_Name2 = prvtGetText(address, "ot:NAME2", namespaces);
			this.i_Name3 = prvtGetText(address, "ot:NAME3", namespaces);

			// Each CONTACT child becomes one OTContact, kept in document order; without a
			// CONTACT_NAME its name is null.
			foreach (XmlNode l_Contact in address.SelectNodes("ot:CONTACT", namespaces))
				this.i_Contacts.Add(new OTContact(prvtGetText(l_Contact, "ot:CONTACT_NAME", namespaces)));
		}
		#endregion

		#region public string Name
		public string Name
		{
			get
			{
				return this.i_Name;
			}
		}
		#endregion

		#region public string Name2
		public string Name2
		{
			get
			{
				return this.i_Name2;
			}
		}
		#endregion

		#region public string Name3
		public string Name3
		{
			get
			{
				return this.i_Name3;
			}
		}
		#endregion

		#region public int GetContactCount()
		/// <summary>
		/// Anzahl der Kontakte
		/// </summary>
		public int GetContactCount()
		{
			return this.i_Contacts.Count;
		}
		#endregion

		#region public OTContact GetContact(int index)
		/// <summary>
		/// Der Kontakt an der Stelle index, in Dokumentreihenfolge
		/// </summary>
		public OTContact GetContact(int index)
		{
			// An index outside 0 to GetContactCount() - 1 throws ArgumentOutOfRangeException from
			// the list.
			return this.i_Contacts[index];
		}
		#endregion

		#region private static string prvtGetText(XmlNode node, string xpath, XmlNamespaceManager namespaces)
		private static string prvtGetText(XmlNode node, string xpath, XmlNamespaceManager namespaces)
		{
			// Only the first match counts; InnerText joins all descendant text, so
			// <NAME>A<b>B</b></NAME> gives "AB".
			XmlNode l_Node = node.SelectSingleNode(xpath, namespaces);
			if (l_Node == null)
				return null;

			return l_Node.InnerText;
		}
		#endregion
	}
}
