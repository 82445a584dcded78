/*
 * Design-time support for a panel control. It draws a dashed outline of the panel's display area
 * and offers one smart-tag action that switches Dock between Fill and None. The panel's properties
 * are read and written by name through DesignerExtras, so the designer never casts to the panel
 * type.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public class TogglePanelDesigner  : ParentControlDesigner 
	{
		/// <summary>
		/// Built on first access to ActionLists and reused afterwards.
		/// </summary>
		private DesignerActionListCollection actionLists;
		public override void Initialize(IComponent component) 
		{
			base.Initialize(component);
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			base.OnPaintAdornments (pe);
			Graphics gr = pe.Graphics;
			using (Pen pen = new Pen(Color.Gray, 1))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				Rectangle rect = (Rectangle)DesignerExtras.GetProperty(this.Component, "DisplayRectangle");
				// Draw a rectangle representing the designer client area.
				rect.Width -= 1;
				// Together with the width decrement, this keeps the right and bottom edges of the
				// 1-pixel outline inside the area, because DrawRectangle covers Width+1 by
				// Height+1 pixels.
				rect.Height -= 1;
				gr.DrawRectangle(pen, rect);				
			}
		}

		public override DesignerActionListCollection ActionLists 
		{ 
			get 
			{
				if (actionLists == null) 
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new TogglePanelActionList(this.Component));
				}
				return actionLists; 
			} 
		}
		internal class TogglePanelActionList : DesignerActionList 
		{ 
			public TogglePanelActionList(IComponent component)
				: base(component)
			{
			}
 
			public void ToggleDockStyle()
			{
				// Any dock other than Fill, such as Top or Left, becomes Fill; Fill always becomes
				// None, so the earlier docking is not restored.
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
				// The label is computed when the items are built, so it reflects the Dock value at
				// the time the smart-tag panel asks for items.
				items.Add(new DesignerActionMethodItem(this, "ToggleDockStyle", this.GetDockStyleText()));
				return items;
			}
 

		}
	}
}
