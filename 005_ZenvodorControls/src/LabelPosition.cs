/*
 * Names two label-and-slider orderings and a Disabled value.
 */
namespace Zenvodor.Controls
{
	public enum LabelPosition
	{
		LabelBeforeSlider,
		SliderBeforeLabel,
		Disabled
	}
}
