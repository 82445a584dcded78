/*
 * Names eight popup directions: four straight and four diagonal combinations.
 */
namespace Zenvodor.Controls
{
	public enum PopupDirection
	{
		Down,
		Left,
		Right,
		Up,
		DownLeft,
		DownRight,
		UpLeft,
		UpRight
	}
}
