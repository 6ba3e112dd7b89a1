using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AlleLio.RegEx
{
	/// <summary>
	/// Ein Pattern - Typ: füllt Objekte des ReferencedType aus den benannten Gruppen eines Patterns
	/// </summary>
	public abstract class RegExType
	{
		#region protected RegExType()
		/// <summary>
		/// Legt die Variablen des Typs über DoInit an
		/// </summary>
		protected RegExType()
		{
			this.DoInit();
		}
		#endregion

		/// <summary>
		/// Die Klasse, deren Objekte das Pattern füllt
		/// </summary>
		public abstract Type ReferencedType { get; }

		protected abstract void DoSetValue(object reference, RegExVariable variable, string value);

		protected abstract void DoInit();

		protected abstract IDictionary<string, RegExVariable> VariablesDict { get; }

		#region public ICollection<RegExVariable> Variables
		/// <summary>
		/// Die Variablen des Typs
		/// </summary>
		public ICollection<RegExVariable> Variables
		{
			get
			{
				return this.VariablesDict.Values;
			}
		}
		#endregion

		#region public bool SetValues(object reference, string pattern, string input)
		/// <summary>
		/// Vergleicht input mit dem Pattern; bei einem Treffer wird jede beteiligte Gruppe, die wie eine
		/// Variable heißt, über DoSetValue gesetzt
		/// </summary>
		public bool SetValues(object reference, string pattern, string input)
		{
			Match l_Match = Regex.Match(input, pattern);
			if (!l_Match.Success)
				return false;

			foreach (RegExVariable l_Variable in this.Variables)
			{
				Group l_Group = l_Match.Groups[l_Variable.Name];
				if (l_Group.Success)
					this.DoSetValue(reference, l_Variable, l_Group.Value);
			}

			return true;
		}
		#endregion

		#region protected void prvtAddNewVar(IDictionary<string, RegExVariable> variables, string name)
		/// <summary>
		/// Fügt eine neue Variable unter ihrem Namen hinzu
		/// </summary>
		protected void prvtAddNewVar(IDictionary<string, RegExVariable> variables, string name)
		{
			variables.Add(name, new RegExVariable(name));
		}
		#endregion
	}
}
