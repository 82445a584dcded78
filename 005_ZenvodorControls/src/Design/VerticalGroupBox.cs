/*
 * A GroupBox that hands the placement of its child controls to one VerticalLayout object, created
 * in the constructor and returned from the LayoutEngine override. Each designer-visible property
 * has no storage of its own: it reads and writes the matching setting on that engine. When a value
 * actually changes, the setter calls PerformLayout so the engine repositions the children with the
 * new setting, then calls Refresh to repaint.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Zenvodor.Controls.Design
{
    [Description("Provides a Panel with a LayoutEngine that positions the content horizontally.")]
    public class VerticalGroupBox : GroupBox
    {
        /// <summary>
        /// The only store for the layout settings. It is created once and never replaced, so the
        /// LayoutEngine getter always gives WinForms the same instance that the properties
        /// configure.
        /// </summary>
        VerticalLayout layoutEngine;

        public VerticalGroupBox()
        {
            // The Point argument is passed straight to the VerticalLayout constructor; its meaning
            // is set by that class.
            this.layoutEngine = new VerticalLayout(new System.Drawing.Point(0, 10));
        }

        /// <summary>
        /// The designer writes Spacing into generated code only when its value differs from 3, and
        /// it offers "Reset" back to 3.
        /// </summary>
        [DefaultValue(typeof(uint), "3")]
        [Category("Behavior")]
        [Description("Determins the spacing between controls. If AutoSpacing is true, or LayoutStyle is Fill, this value is ignored.")]
        public uint Spacing
        {
            get { return this.layoutEngine.Spacing; }
            set 
            { 
                // The equality guard skips a layout pass and repaint when the same value is
                // assigned again, for example when the designer reapplies an unchanged setting.
                if (this.layoutEngine.Spacing != value) 
                {
                    this.layoutEngine.Spacing = value;
                    // Layout runs before Refresh so that the repaint shows the controls in their
                    // new positions rather than their old ones.
                    this.PerformLayout();
                    this.Refresh();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Determins whether or not spacing is automatically calculated.  If LayoutStyle is Fill, this value is ignored.")]
        public bool AutoSpacing
        {
            get { return this.layoutEngine.AutoSpacing; }
            set 
            { 
                if (this.layoutEngine.AutoSpacing != value) 
                {
                    this.layoutEngine.AutoSpacing = value;
                    this.PerformLayout();
                    this.Refresh();
                }
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Indicates whether or not hidden controls are included when controls are laid out.")]
        public bool IncludeHidden
        {
            get { return this.layoutEngine.IncludeHidden; }
            set { if (this.layoutEngine.IncludeHidden != value) { this.layoutEngine.IncludeHidden = value; this.PerformLayout(); this.Refresh(); } }
        }

        [Category("Behavior")]
        [DefaultValue(VerticalLayoutStyle.TopToBottom)]
        [Description("Determins how the content is laid out.")] 
        public VerticalLayoutStyle LayoutStyle
        {
            get { return this.layoutEngine.LayoutStyle; }
            set { if (this.layoutEngine.LayoutStyle != value) { this.layoutEngine.LayoutStyle = value; this.PerformLayout(); this.Refresh(); } }
        }

        [Category("Behavior")]
        [DefaultValue(HorizontalLayoutAlignment.Left)]
        [Description("Determins how the content is laid out horizontally.")]
        public HorizontalLayoutAlignment HorizontalAlign
        {
            get { return this.layoutEngine.HorizontalAlign; }
            set { if (this.layoutEngine.HorizontalAlign != value) { this.layoutEngine.HorizontalAlign = value; this.PerformLayout(); this.Refresh(); } }
        }

        /// <summary>
        /// WinForms asks this property for the engine during each layout pass, so overriding it
        /// routes PerformLayout to the VerticalLayout instance instead of the default engine.
        /// </summary>
        public override LayoutEngine LayoutEngine
        {
            get { return this.layoutEngine; }
        }
    }
}
