using System;
using System.IO;

namespace AlleLio.Invoice.Tests
{
	/// <summary>
	/// Files for the tests: written to a new temporary folder, or read from Data/.
	/// </summary>
	internal static class TestFiles
	{
		#region public static string Write(string name, byte[] content)
		public static string Write(string name, byte[] content)
		{
			string l_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(l_Folder);

			string retValue = Path.Combine(l_Folder, name);
			File.WriteAllBytes(retValue, content);
			return retValue;
		}
		#endregion

		#region public static byte[] Data(string name)
		public static byte[] Data(string name)
		{
			return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Data", name));
		}
		#endregion
	}
}
