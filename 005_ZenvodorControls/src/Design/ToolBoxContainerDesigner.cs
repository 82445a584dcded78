/*
 * Design-time support for ToolBoxContainer. It draws a dashed border and only accepts ToolBox
 * children. It offers an "Add ToolBox" verb that creates a ToolBox through the designer host and
 * adds it to the container inside a DesignerTransaction, and a smart-tag action that toggles Dock.
 * The toolbox item at the end creates a container that already holds one ToolBox, also within a
 * single transaction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Zenvodor.Controls.Design
{
	public class ToolBoxContainerDesigner : ParentControlDesigner
	{
		private DesignerVerbCollection verbs;
		private DesignerActionListCollection actionLists;
		
		/// <summary>
		/// The cast throws if the designed control is not a ToolBoxContainer.
		/// </summary>
		private ToolBoxContainer Container
		{
			get { return (ToolBoxContainer)this.Control; }
		}

		public override void Initialize(IComponent component) 
		{
			base.Initialize(component);
		}

		protected override void OnPaintAdornments(PaintEventArgs e)
		{
			base.OnPaintAdornments (e);
			using (Pen pen = new Pen(Color.Gray, 1))
			{
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				// The outline covers the whole control; subtracting 1 keeps the 1-pixel border
				// inside the control's bounds.
				e.Graphics.DrawRectangle(pen, 0, 0, Container.Width - 1, Container.Height - 1);
			}
		}
		/// <summary>
		/// Callback for DoInTransaction. The Changing/Changed notifications around the Controls
		/// change let undo and code serialization record the new child. The host creates the
		/// ToolBox, so it is sited in the design surface.
		/// </summary>
		private object AddToolBoxTransaction(IDesignerHost host, object param)
		{
			ToolBox tbx = (ToolBox)host.CreateComponent(typeof(ToolBox));
			MemberDescriptor member = TypeDescriptor.GetProperties(Container)["Controls"];
			this.RaiseComponentChanging(member);
			Container.Controls.Add(tbx);
			this.RaiseComponentChanged(member, null, null);
			return null;
		}


		private void AddToolBoxHandler (object sender, EventArgs e)
		{
			// Without a designer host the verb silently does nothing.
			IDesignerHost host = (IDesignerHost)(GetService(typeof(IDesignerHost)));
			if (host == null) 
				return;
			DesignerTransactionUtility.DoInTransaction(host, "ToolBoxContainerAddToolBox",  new TransactionAwareParammedMethod(this.AddToolBoxTransaction), null);
		}

		public override bool CanParent(Control control) 
		{
			// Contains also returns true for deeper descendants, so a ToolBox already anywhere
			// inside the container is rejected, as is any control that is not a ToolBox.
			return (control is ToolBox && !Container.Contains(control));	
		}

		public override DesignerVerbCollection  Verbs 
		{
			get 
			{
				if (this.verbs == null) 
				{
					this.verbs = new DesignerVerbCollection ();
					this.verbs.Add(new DesignerVerb("Add ToolBox", new EventHandler(this.AddToolBoxHandler)));
				}
				return this.verbs;
			}
		}

		public override DesignerActionListCollection ActionLists { get 
		{
				if (actionLists == null) 
				{
					actionLists = new DesignerActionListCollection();
					// The action list is bound to the container control, so Dock is read and
					// written on the container.
					actionLists.Add(new ToolBoxContainerActionList(this.Container));
				}
				return actionLists; 
		} }




		internal class ToolBoxContainerActionList : DesignerActionList 
		{ 
			public ToolBoxContainerActionList(IComponent component)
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
					return "Undock from parent container";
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

	/// <summary>
	/// Toolbox items are serialized by the design environment; the constructor taking
	/// SerializationInfo restores the item through Deserialize.
	/// </summary>
	[Serializable()]
	public class ToolBoxContainerToolboxItem : System.Drawing.Design.ToolboxItem
	{
		public ToolBoxContainerToolboxItem()
			: base(typeof(ToolBoxContainer))
		{
		}
		public ToolBoxContainerToolboxItem(System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context )
		{
			this.Deserialize(info, context);
		}

		protected override IComponent[] CreateComponentsCore(IDesignerHost host)
		{
			// If the transaction swallows a canceled checkout, it returns null, and the 'as' cast
			// yields null instead of an array.
			return DesignerTransactionUtility.DoInTransaction(host, 
				"ToolBoxContainerToolboxItem_CreateComponentsCore", 
				new TransactionAwareParammedMethod(CreateContainerWithOneToolBox),null) as IComponent[];
		}

		/// <summary>
		/// Only the container goes into the returned array; the ToolBox, also created by the host,
		/// reaches the form as the container's child.
		/// </summary>
		public object CreateContainerWithOneToolBox(IDesignerHost host, object param)
		{
			ToolBoxContainer tbc = (ToolBoxContainer)host.CreateComponent(typeof(ToolBoxContainer));
			ToolBox tbx = (ToolBox)host.CreateComponent(typeof(ToolBox));
			tbc.Controls.Add(tbx);
			IComponent[] toolbox = new IComponent[1];
			toolbox[0] = tbc;
			return toolbox;
		}
	}
}
