/*
 * Names three gradient directions: diagonal, horizontal and vertical.
 */
namespace Zenvodor.Controls
{
	public enum ToolBoxGradientMode
	{
		Diagonal,
		Horizontal,
		Vertical
	}
}
