using System.Windows.Forms.Design;

namespace Zenvodor.Controls.Design
{
	// Designers of the controls that hold no children; each adds nothing to the standard
	// control designer.

	public class BooleanBoxDesigner : ControlDesigner { }

	public class RadioButtonBoxDesigner : ControlDesigner { }

	public class SliderDesigner : ControlDesigner { }

	public class TabRowDesigner : ControlDesigner { }

	public class VLabelDesigner : ControlDesigner { }
}
