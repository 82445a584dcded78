/*
 * Runs a designer change inside one named DesignerTransaction and returns whatever the callback
 * returns. The transaction is committed in the finally block unless a catch has already cancelled
 * it and set it to null. A canceled checkout is swallowed, so that path commits and returns null.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public abstract class DesignerTransactionUtility
	{
		public static object DoInTransaction(IDesignerHost host, string name, TransactionAwareParammedMethod method, object param)
		{
			DesignerTransaction dt = null;
			object result = null;
			try
			{
				dt = host.CreateTransaction(name);
				result = method.Invoke(host,param);
			}
			catch (CheckoutException cex)
			{
				// Only the shared Canceled instance is swallowed; any other checkout exception
				// cancels the transaction and is rethrown.
				if (cex != CheckoutException.Canceled)
				{
					// Any other checkout failure cancels the transaction, as below.
					if (dt != null) dt.Cancel();
					dt = null;
					throw cex;
				}
			}
			catch 
			{
				if (dt != null)
				{
					dt.Cancel();
					dt = null;
				}
				// Clearing dt before rethrowing stops the finally block from committing a
				// cancelled transaction.
				throw;
			}
			finally
			{
				if (dt != null) dt.Commit();
			}
			return result;
		}
	}
}
