/*
 * Declares the regex variables used for SendInvoice objects, one per name in the Fields enum, kept
 * in a single static sorted dictionary. DoInit builds that dictionary the first time it runs, and
 * VariablesDict hands it out, so DoInit has to run before VariablesDict returns anything but null.
 * DoSetValue maps a variable name back to a Fields value with Enum.Parse, so variable names must
 * match the enum names exactly, including case. The pattern constants use named groups: digit runs
 * for ids, and dot-separated dates.
 */
using System;
using System.Collections.Generic;
using AlleLio.RegEx;
using AlleLio.Invoice;

namespace AlleLio.RegEx.Types
{
    public sealed class InvoiceRegEx : RegExType
    {
        /// <summary>
        /// Shared by all instances and filled only once; it stays null until the first DoInit call.
        /// </summary>
        private static SortedDictionary<string, RegExVariable> s_Variables;

        private enum Fields
        {
            Invoice_Id,
            Invoice_Date,
            Order_Id,
            Order_Date
        };

        #region Patterns

        const string patInvoiceId = @"(?<InvoiceId>\d+)";
        /// <summary>
        /// One or two digits, a dot, one or two digits, a dot, then two to four digits, so a
        /// three-digit year also matches.
        /// </summary>
        const string patInvoiceDate = @"(?<InvoiceDate>\d{1,2}\.\d{1,2}\.\d{2,4})";
        const string patOrderId = @"(?<OrderId>\d+)";
        const string patOrderDate = @"(?<OrderDate>\d{1,2}\.\d{1,2}\.\d{2,4})";

        #endregion Patterns

        //--- Constructors ---//
        #region public InvoiceRegEx() : base()
        /// <summary>
        /// Erstellt eine RegEx für Rechnungen
        /// </summary>
        public InvoiceRegEx() : base()
        {
        }
        #endregion

        public override Type ReferencedType
        {
            get
            {
                return typeof(AlleLio.Invoice.SendInvoice);
            }
        }
        protected override void DoSetValue(object reference, RegExVariable variable, string value)
        {
            AlleLio.Invoice.SendInvoice invoice = (AlleLio.Invoice.SendInvoice)reference;
            Fields element = (Fields)System.Enum.Parse(typeof(Fields), variable.Name);

            throw new System.NotSupportedException("The referenced variable.Name is currently not supported!");
        }

        protected override void DoInit()
        {
            // Every later call returns here, so the variables are created once per process however
            // many instances exist.
            if (s_Variables != null)
                return;

            s_Variables = new SortedDictionary<string, RegExVariable>();
            foreach (string name in System.Enum.GetNames(typeof(Fields)))
                prvtAddNewVar(s_Variables, name);
        }

        protected override IDictionary<string, RegExVariable> VariablesDict
        {
            get
            {
                return s_Variables;
            }
        }
    }
}
