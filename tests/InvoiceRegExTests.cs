/*
 * Checks InvoiceRegEx, the RegExType for SendInvoice: its four variables and their order, the type
 * it fills, and how SetValues handles a missing match or an optional group that did not match.
 */
using System;
using System.Collections.Generic;
using AlleLio.RegEx;
using AlleLio.RegEx.Types;
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class InvoiceRegExTests
	{
		#region The pattern type of SendInvoice
		[Fact]
		public void InvoiceRegExListsItsVariablesAndReachesDoSetValue()
		{
			InvoiceRegEx l_Type = new InvoiceRegEx();

			Assert.Equal(new string[] { "Invoice_Date", "Invoice_Id", "Order_Date", "Order_Id" }, Names(l_Type));
			Assert.Equal(Names(l_Type), Names(new InvoiceRegEx()));
			Assert.Equal(typeof(SendInvoice), l_Type.ReferencedType);
			// The matched Invoice_Id group reaches DoSetValue, which is expected to throw
			// NotSupportedException.
			Assert.Throws<NotSupportedException>(() => l_Type.SetValues(new SendInvoice(), @"Nr\. (?<Invoice_Id>\d+)", "Rechnung Nr. 4711"));
		}

		[Fact]
		public void SetValuesSetsNothingWithoutMatchOrGroup()
		{
			InvoiceRegEx l_Type = new InvoiceRegEx();

			Assert.False(l_Type.SetValues(new SendInvoice(), @"Nr\. (?<Invoice_Id>\d+)", "Rechnung"));
			// The optional group fails, so DoSetValue is never called, yet SetValues returns true
			// because the whole pattern matched.
			Assert.True(l_Type.SetValues(new SendInvoice(), @"Rechnung( Nr\. (?<Invoice_Id>\d+))?", "Rechnung"));
		}

		private static List<string> Names(RegExType type)
		{
			List<string> retValue = new List<string>();
			foreach (RegExVariable l_Variable in type.Variables)
				retValue.Add(l_Variable.Name);
			return retValue;
		}
		#endregion
	}
}
