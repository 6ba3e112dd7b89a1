namespace AlleLio.Documents.Invoice.OpenTrans
{
	/// <summary>
	/// Ein CONTACT einer openTRANS - ADDRESS
	/// </summary>
	public class OTContact
	{
		private string i_ContactName;

		#region internal OTContact(string contactName)
		internal OTContact(string contactName)
		{
			this.i_ContactName = contactName;
		}
		#endregion

		#region public string ContactName
		/// <summary>
		/// Der CONTACT_NAME des Kontakts
		/// </summary>
		public string ContactName
		{
			get
			{
				return this.i_ContactName;
			}
		}
		#endregion
	}
}
