using System.ComponentModel;

namespace Zenvodor.Controls.Design
{
	/// <summary>
	/// Reads and writes a component's properties through its property descriptors, so the
	/// designer records a change for undo and serialization.
	/// </summary>
	public static class DesignerExtras
	{
		public static object GetProperty(object component, string name)
		{
			return TypeDescriptor.GetProperties(component)[name].GetValue(component);
		}

		public static void SetProperty(object component, string name, object value)
		{
			TypeDescriptor.GetProperties(component)[name].SetValue(component, value);
		}
	}
}
