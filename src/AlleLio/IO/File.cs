using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace AlleLio.IO
{
	/// <summary>
	/// Eine Datei mit Namen und Inhalt
	/// </summary>
	public class File
	{
		private static readonly Regex s_Declaration = new Regex("^<\\?xml[^>]*\\sencoding\\s*=\\s*[\"']([^\"']+)[\"']");

		private string i_Name;
		private byte[] i_Content;

		#region public File(string fileName)
		/// <summary>
		/// Liest die Datei mit dem angegebenen Pfad
		/// </summary>
		public File(string fileName)
		{
			this.i_Name = Path.GetFileName(fileName);
			this.i_Content = GetContent(fileName);
		}
		#endregion

		#region public string Name
		/// <summary>
		/// Der Dateiname ohne Verzeichnis
		/// </summary>
		public string Name
		{
			get
			{
				return this.i_Name;
			}
		}
		#endregion

		#region public byte[] Content
		/// <summary>
		/// Der Inhalt der Datei
		/// </summary>
		public byte[] Content
		{
			get
			{
				return this.i_Content;
			}
		}
		#endregion

		#region public static byte[] GetContent(string fileName)
		/// <summary>
		/// Gibt den Inhalt der Datei zurück
		/// </summary>
		public static byte[] GetContent(string fileName)
		{
			return System.IO.File.ReadAllBytes(fileName);
		}
		#endregion

		#region public static string GetXmlContent(string fileName)
		/// <summary>
		/// Gibt den Text einer XML - Datei zurück, gelesen mit der Kodierung ihrer Deklaration
		/// (ohne Deklaration UTF-8; ein Byte Order Mark geht vor)
		/// </summary>
		public static string GetXmlContent(string fileName)
		{
			byte[] l_Content = GetContent(fileName);
			string retValue = prvtGetText(l_Content, Encoding.UTF8);

			Match l_Match = s_Declaration.Match(retValue);
			if (l_Match.Success)
				retValue = prvtGetText(l_Content, Encoding.GetEncoding(l_Match.Groups[1].Value));

			return retValue;
		}
		#endregion

		#region private static string prvtGetText(byte[] content, Encoding encoding)
		private static string prvtGetText(byte[] content, Encoding encoding)
		{
			using (StreamReader l_Reader = new StreamReader(new MemoryStream(content), encoding, true))
			{
				return l_Reader.ReadToEnd();
			}
		}
		#endregion
	}
}
