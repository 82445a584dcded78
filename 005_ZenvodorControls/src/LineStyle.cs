/*
 * Names three line styles: sunken, raised and flat.
 */
namespace Zenvodor.Controls
{
	public enum LineStyle
	{
		Sunken,
		Raised,
		Flat
	}
}
