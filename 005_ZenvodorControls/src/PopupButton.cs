/*
 * Button that toggles a popup on each click, showing it when Open is false and closing it
 * otherwise. PopupDirection and Content pass straight through to the popup, and the popup's Opened
 * and Closed events keep Open in step.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Zenvodor.Controls
{
    [DefaultProperty("Orientation")]
    public class PopupButton : Button
    {
        Popup popup;
        bool open;

        public PopupButton()
        {
            popup = new Popup();
            popup.AutoClose = false;
            // Open follows these events rather than the clicks, so it reflects what the popup
            // actually did.
            popup.Closed += delegate { Open = false; };
            popup.Opened += delegate { Open = true; };
        }
        
        /// <summary>
        /// Gets or sets the base direction where the popup opens. 
        /// </summary>
        [DefaultValue(PopupDirection.Down)]
        [Description("Defines in which direction the popup opens.")]
        [Category("Appearance")]
        public PopupDirection PopupDirection
        {
            get { return popup.Direction; }
            set { popup.Direction = value; }
        }

        /// <summary>
        /// Hidden from the designer and not serialized, so the content must be assigned in code.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Content
        {
            get { return popup.Content; }
            set { popup.Content = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Open
        {
            get { return open; }
            // Only the flag changes; the popup is neither shown nor closed here.
            set { open = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // Click handlers run before the popup is toggled.
            base.OnClick(e);

            if (!open)
                popup.Show(this);
            else
                popup.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The popup is owned by the button, so it goes with it.
            if (disposing)
                popup.Dispose();
            base.Dispose(disposing);
        }
    }
}
