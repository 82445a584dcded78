/*
 * Names three horizontal layout styles: left-to-right, right-to-left and fill.
 */
namespace Zenvodor.Controls
{
	public enum HorizontalLayoutStyle
	{
		LeftToRight,
		RightToLeft,
		Fill
	}
}
