/*
 * Holds an invoice email (header, body, MIME data and configuration entries) and moves it to and
 * from XML through one lazily created XmlSerializer. Create parses a string or an XmlNode, and
 * GetOuterXml and Save write the object back. Configuration is an array: SetConfigValue either
 * updates a matching entry in place or replaces the array with a copy one element longer.
 * ReplaceInSubjectAndBody fills the invoice-id placeholder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using AlleLio.Xml;
using AlleLio.IO;

namespace AlleLio.Invoice
{
	#region Class: AlleLio.Invoice.Email
	[XmlTypeAttribute(Namespace="http://schemas.allelio.com/Invoice"), XmlRootAttribute(Namespace="http://schemas.allelio.com/Invoice", IsNullable=false)]
	public class Email
	{	//--- Public Members ---//
		public EmailHeader Header;
		public string Body;
		public string MimePartString;

		public string ContentType;

		[XmlElementAttribute("Configuration")]
		public Configuration[] Configuration;


		#region private static XmlSerializer Serializer
		private static XmlSerializer Serializer 
		{ 
			get 
			{ 
				// Created on first use and then reused, since building an XmlSerializer for a type
				// is expensive.
				if (s_XmlSerializer == null)
				{
					s_XmlSerializer = new XmlSerializer(typeof(Email)); 
				}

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

		#region public static Email Create(XmlNode node)
		/// <summary>
		/// Deserialisiert einen Xml - Node in ein Objekt vom Typ 'Email'
		/// </summary>
		public static Email Create(XmlNode node)
		{
			// Malformed XML or an unexpected root element makes Deserialize throw
			// InvalidOperationException.
			return Serializer.Deserialize(new System.Xml.XmlNodeReader(node)) as Email;
		}
		#endregion public static Email Create(XmlNode node)

		#region public static Email Create(string data)
		/// <summary>
		/// Deserialisiert einen XML - String in ein Objekt vom Typ 'Email'
		/// </summary>
		public static Email Create(string data)
		{
			return Serializer.Deserialize(new System.IO.StringReader(data)) as Email;
		}
		#endregion public static Email Create(string data)

		#region public void Save(string fileName)
		/// <summary>
		/// Speichert die Email - XML - Datei
		/// </summary>
		public void Save(string fileName)
		{
			try
			{
				// Passing false overwrites any existing file instead of appending; the text is
				// written as UTF-8.
				using (StreamWriter writer = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
				{
					writer.Write(this.GetOuterXml());
				}
			}
			catch (System.Exception ex)
			{
				// The new exception carries only the original message text, not the original
				// exception object.
				throw new System.Exception("Fehler beim Speichern der email.xml - Datei. " + ex.Message);
			}
		}
		#endregion

		public void SetConfigBoolValue(string key, bool value)
		{
			// Stored as lowercase text, which bool.Parse in SendInvoice.GetConfigBoolValue reads
			// back.
			this.SetConfigValue(key, (value == true ? "true" : "false"));
		}

		public void SetConfigValue(string key, string value)
		{	List<Configuration> l_Configs;

			if (this.Configuration == null)
			{
				l_Configs = new List<Configuration>();
			}
			else
			{
				foreach (Configuration l_Existing in this.Configuration)
				{
					// Null entries are skipped and a null key never matches, so a null key always
					// appends a new entry; equality uses culture-aware CompareTo.
					if (l_Existing != null && key != null && key.CompareTo(l_Existing.Key) == 0)
					{
						l_Existing.Value = value;
						return;
					}
				}
				// Arrays cannot grow, so existing entries are copied and the new one is appended;
				// for example, two entries become three, with the new key last.
				l_Configs = new List<Configuration>(this.Configuration);
			}

			Configuration l_Config = new Configuration();
			l_Config.Key = key;
			l_Config.Value = value;
			l_Configs.Add(l_Config);

			this.Configuration = l_Configs.ToArray();
		}


		/// <summary>
		/// ersetzt die Zeichenfolge '%%INVOICE_ID%%' erst im Subject, wenn der Parameter invoiceId nicht null ist 
		/// dannach im Body
		/// </summary>
		public static void ReplaceInSubjectAndBody(Email email, string invoiceId)
		{
			// A null id leaves both subject and body unchanged.
			if (invoiceId == null)
				return;

			// Each replacement has its own try, so a null Header or Subject still lets the Body be
			// updated; the empty catch discards such errors.
			try
			{
				email.Header.Subject = email.Header.Subject.Replace("%%INVOICE_ID%%", invoiceId);
			}
			catch{}
			try
			{
				email.Body = email.Body.Replace("%%INVOICE_ID%%", invoiceId);
			}
			catch{}
		}
	}
	#endregion Class: AlleLio.Invoice.Email
}
