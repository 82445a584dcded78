/*
 * Names four tab states; VLabel passes Selected when tab-rendering.
 */
namespace Zenvodor.Controls
{
	public enum TabState
	{
		Normal,
		Hot,
		Selected,
		Disabled
	}
}
