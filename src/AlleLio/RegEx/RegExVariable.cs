namespace AlleLio.RegEx
{
	/// <summary>
	/// Eine benannte Variable eines Pattern - Typs
	/// </summary>
	public class RegExVariable
	{
		private string i_Name;

		#region public RegExVariable(string name)
		public RegExVariable(string name)
		{
			this.i_Name = name;
		}
		#endregion

		#region public string Name
		/// <summary>
		/// Der Name der Variable, zugleich der Gruppenname im Pattern
		/// </summary>
		public string Name
		{
			get
			{
				return this.i_Name;
			}
		}
		#endregion
	}
}
