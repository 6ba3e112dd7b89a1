/*
 * Checks that Email.ReplaceInSubjectAndBody puts the invoice id in place of %%INVOICE_ID%% in both
 * the subject and the body. It also checks that a null id leaves both texts as they are, and that
 * the body is still replaced when there is no header.
 */
using Xunit;

namespace AlleLio.Invoice.Tests
{
	public class EmailTests
	{
		#region %%INVOICE_ID%% in subject and body
		[Fact]
		public void ReplaceInSubjectAndBodyReplacesTheInvoiceId()
		{
			Email l_Email = NewEmail();

			Email.ReplaceInSubjectAndBody(l_Email, "4711");

			Assert.Equal("Rechnung 4711", l_Email.Header.Subject);
			Assert.Equal("Anbei 4711.", l_Email.Body);
		}

		[Fact]
		public void NullInvoiceIdLeavesBoth()
		{
			Email l_Email = NewEmail();

			Email.ReplaceInSubjectAndBody(l_Email, null);

			Assert.Equal("Rechnung %%INVOICE_ID%%", l_Email.Header.Subject);
			Assert.Equal("Anbei %%INVOICE_ID%%.", l_Email.Body);
		}

		[Fact]
		public void BodyIsReplacedWithoutHeader()
		{
			Email l_Email = NewEmail();
			// Without a header there is no subject to change, but the body is still expected to be
			// replaced and the call must not throw.
			l_Email.Header = null;

			Email.ReplaceInSubjectAndBody(l_Email, "4711");

			Assert.Equal("Anbei 4711.", l_Email.Body);
		}

		private static Email NewEmail()
		{
			Email retValue = new Email();
			retValue.Header = new EmailHeader();
			retValue.Header.Subject = "Rechnung %%INVOICE_ID%%";
			retValue.Body = "Anbei %%INVOICE_ID%%.";
			return retValue;
		}
		#endregion
	}
}
