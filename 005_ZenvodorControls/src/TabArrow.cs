/*
 * Names four arrow directions: up, down, left and right.
 */
namespace Zenvodor.Controls
{
	public enum TabArrow
	{
		Up,
		Down,
		Left,
		Right
	}
}
