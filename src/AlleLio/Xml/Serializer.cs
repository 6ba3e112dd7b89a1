using System.Xml;
using System.Xml.Serialization;

namespace AlleLio.Xml
{
	/// <summary>
	/// Hilfsfunktionen für die XML - Serialisierung
	/// </summary>
	public static class Serializer
	{
		#region public static string GetOuterXml(object obj, XmlSerializer serializer)
		/// <summary>
		/// Serialisiert das Objekt und gibt sein Outer - XML ohne XML - Deklaration zurück
		/// </summary>
		public static string GetOuterXml(object obj, XmlSerializer serializer)
		{
			XmlDocument l_Document = new XmlDocument();
			using (XmlWriter l_Writer = l_Document.CreateNavigator().AppendChild())
			{
				serializer.Serialize(l_Writer, obj);
			}

			string retValue = l_Document.DocumentElement.OuterXml;
			return retValue;
		}
		#endregion
	}
}
