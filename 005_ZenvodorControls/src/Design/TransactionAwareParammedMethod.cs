/*
 * Delegate taking a designer host and one argument, returning an object.
 */
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public delegate object TransactionAwareParammedMethod(IDesignerHost host, object param);
}
