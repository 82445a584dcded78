/*
 * Design-time support for ToolBox. It draws a dashed outline only when the control has no border.
 * It refuses to parent other ToolBoxes or ToolBoxContainers. Behaviour changes with the parent:
 * inside a ToolBoxContainer, the ToolBox can only be resized vertically and gets only the base
 * action lists. Anywhere else it gets normal selection rules and a smart-tag Dock toggle.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public class ToolBoxDesigner : ParentControlDesigner 
	{
		private DesignerActionListCollection actionLists;
		public override void Initialize(IComponent component) 
		{
			base.Initialize(component);
		}

		protected override void  OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
			BorderStyle border = (BorderStyle)DesignerExtras.GetProperty(this.Component, "BorderStyle");
			// The outline is drawn only when the control has no border of its own.
			if (border == BorderStyle.None)
			{
				Graphics gr = pe.Graphics;
				using (Pen pen = new Pen(Color.Gray, 1))
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					Rectangle rect = (Rectangle)DesignerExtras.GetProperty(this.Component, "DisplayRectangle");
					// Draw a rectangle representing the designer client area.
					rect.Width -= 1;
					// Together with the width decrement, this keeps the outline's right and bottom
					// edges inside the display area, since DrawRectangle covers one extra pixel
					// each way.
					rect.Height -= 1;
					gr.DrawRectangle(pen, rect);				
				}
			}
		}

		/// <summary>
		/// Re-read from the Parent property on every access, so it follows the control when it is
		/// moved between parents.
		/// </summary>
		private bool IsContained 
		{
			get 
			{
				Control parent = (Control)DesignerExtras.GetProperty(this.Component, "Parent");
				return (parent is ToolBoxContainer);
			}
		}
		public override bool CanParent(Control control) 
		{
			// Blocks nesting ToolBoxes, or a container, inside a ToolBox; everything else is left
			// to the base rule.
			if (control is ToolBox) return false;
			if (control is ToolBoxContainer) return false;
			return base.CanParent (control);
		}
		public override SelectionRules SelectionRules 
		{ 
			get 
			{
				// Moveable is left out, so a contained ToolBox can only be resized from the top or
				// bottom edge, not dragged.
				if (IsContained)
					return SelectionRules.Visible | SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
				else 
					return  base.SelectionRules;
			} 
		}

		public override DesignerActionListCollection ActionLists 
		{ 
			get 
			{
				// A contained ToolBox gets no Dock toggle; the cached list is used only when the
				// ToolBox is outside a container.
				if (IsContained)
				{
					return base.ActionLists;
				}
				else
				{
					if (actionLists == null) 
					{
						actionLists = new DesignerActionListCollection();
						actionLists.Add(new ToolBoxActionList(this.Component));
					}
					return actionLists; 
				}
			} 
		}

		internal class ToolBoxActionList : DesignerActionList 
		{ 
			public ToolBoxActionList(IComponent component)
				: base(component)
			{
			}
 
			public void ToggleDockStyle()
			{
				DockStyle dock = (DockStyle)DesignerExtras.GetProperty(Component, "Dock");
				if (dock != DockStyle.Fill)
				{
					DesignerExtras.SetProperty(Component, "Dock", DockStyle.Fill);
				}
				else
				{
					DesignerExtras.SetProperty(Component, "Dock", DockStyle.None);
				}
			}
			private string GetDockStyleText()
			{
				DockStyle dock = (DockStyle)DesignerExtras.GetProperty(Component, "Dock");
				if (dock != DockStyle.Fill)
				{
					return "Dock in parent container";
				}
				else
				{
					return "Undock in parent container";
				}
			}
 
			public override DesignerActionItemCollection GetSortedActionItems()
			{
				DesignerActionItemCollection items = new DesignerActionItemCollection();
				items.Add(new DesignerActionMethodItem(this, "ToggleDockStyle", this.GetDockStyleText()));
				return items;
			}
 

		}
	}
}
