namespace Zenvodor.Controls
{
	/// <summary>
	/// Windows message numbers the controls compare against.
	/// </summary>
	internal static class NativeMethods
	{
		public const int WM_KEYDOWN = 0x0100;
		public const int WM_SYSKEYDOWN = 0x0104;
	}
}
