/*
 * An empty designer class with only a parameterless constructor and no base designer.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public class TabControlDesigner 
	{
		public TabControlDesigner()
		{
		}
	}
}
