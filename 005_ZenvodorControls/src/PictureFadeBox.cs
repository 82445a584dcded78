/*
 * Shows one image from Images at a time and, every Interval seconds, cross-fades to another one
 * picked at random. SelectImage sets mOpacity to 1 and starts the fade timer, which lowers it by
 * 0.02 every 50 ms (about 2.5 seconds in all). Meanwhile OnPaint blends the old image at mOpacity
 * with the new one at 1 minus mOpacity. Images are scaled to fit the control and centred.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    public class PictureFadeBox : System.Windows.Forms.UserControl
    {
		private System.ComponentModel.IContainer mComponents;
		private System.Windows.Forms.Timer mFadeTimer;
		private System.Windows.Forms.Timer mSelectTimer;
		private List<Image> mImages;

		private int mLast = -1;
		private int mCurrent = -1;
		private float mOpacity = 0.0f;

		public PictureFadeBox()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			mImages = new List<Image>();

			mComponents = new System.ComponentModel.Container();
			mFadeTimer = new System.Windows.Forms.Timer(mComponents);
			mFadeTimer.Interval = 50;
			mFadeTimer.Tick += new EventHandler(OnFadeTimerTick);

			mSelectTimer = new System.Windows.Forms.Timer(mComponents);
			// 5 minutes, which Interval reports as 300 seconds.
			mSelectTimer.Interval = 5 * 60 * 1000;
			mSelectTimer.Tick += new EventHandler(OnSelectTimerTick);
			mSelectTimer.Start();

			Reset();
		}

		[Category("Data")]
		public List<Image> Images
		{
			get { return mImages; }
		}

		[Category("Behavior")]
		[DefaultValue(300)]
		public int Interval
		{
			// Interval is kept in seconds; the getter truncates, so 1500 ms reads back as 1.
			get { return mSelectTimer.Interval / 1000; }
			set { mSelectTimer.Interval = value * 1000; }
		}

		private void OnFadeTimerTick(object sender, EventArgs e)
		{
			// Repeated float steps of 0.02 need not land on 0 exactly, so the last tick clamps
			// before handing back to the select timer.
			if (mOpacity <= 0.0f)
			{
				mOpacity = 0.0f;
				mFadeTimer.Stop();
				mSelectTimer.Start();
				Invalidate();
				return;
			}

			mOpacity -= 0.02f;
			this.Invalidate();
		}

		private void OnSelectTimerTick(object sender, EventArgs e)
		{
			SelectImage();
			// A fade starts the timer again at its end; a pick without a fade keeps it running.
			if (mFadeTimer.Enabled)
				mSelectTimer.Stop();
		}

		public void SelectImage()
		{
			if (mImages == null || mImages.Count <= 0)
				return;

			Random r = new Random();
			mLast = mCurrent;
			// The first pick (mLast -1) runs once; later picks retry until the index changes, so
			// with 3 images and current 2 only 0 or 1 ends the loop. A single image keeps its
			// index.
			while (mCurrent == mLast && (mLast == -1 || mImages.Count > 1))
			{
				mCurrent = r.Next(mImages.Count);
			}

			// The first pick after a Reset shows at once, because mOpacity stays 0.
			if (mLast != -1)
			{
				mOpacity = 1.0f;
				mFadeTimer.Start();
			}

			Invalidate();
		}

		public void Reset()
		{
			mLast = -1;
			mCurrent = -1;
			mOpacity = 0.0f;
			SelectImage();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (this.DesignMode)
			{
				using (Pen darkPen = new Pen(SystemColors.ControlDarkDark))
				{
					darkPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
					Rectangle rectangle = this.DisplayRectangle;
					rectangle.Width -= 1;
					rectangle.Height -= 1;
					e.Graphics.DrawRectangle(darkPen, rectangle);
				}
			}

			DrawFadedImage(e.Graphics, mLast, mOpacity);
			DrawFadedImage(e.Graphics, mCurrent, 1.0f - mOpacity);
			base.OnPaint(e);
		}

		private void DrawFadedImage(Graphics g, int index, float opacity)
		{
			if (index < 0 || index >= mImages.Count)
				return;

			Image image = mImages[index];
			ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
			// Matrix33 scales the alpha channel, so the whole bitmap is drawn at this opacity.
			colorMatrix.Matrix33 = opacity;
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			int x = 0;
			int y = 0;
			int resizeWidth = 0;
			int resizeHeight = 0;
			float ratio = 0.0f;

			float widthRatio = (float)this.Width / (float)image.Width;
			float heightRatio = (float)this.Height / (float)image.Height;
			// Scales by the smaller ratio so the whole image fits, then centres it on the other
			// axis. A 200x200 image in a 400x200 control gets ratio 1, x 100 and size 200x200.
			if (heightRatio < widthRatio)
			{
				ratio = heightRatio;
				x = (int)((this.Width - image.Width * ratio) / 2);
			}
			else
			{
				ratio = widthRatio;
				y = (int)((this.Height - image.Height * ratio) / 2);
			}
			resizeWidth = (int)(image.Width * ratio);
			resizeHeight = (int)(image.Height * ratio);

			g.DrawImage(image,
						new Rectangle(x, y, resizeWidth, resizeHeight),
						0, 0, image.Width, image.Height,
						GraphicsUnit.Pixel,
						imageAttributes);
			imageAttributes.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (mComponents != null))
				mComponents.Dispose();
			base.Dispose(disposing);
		}
    }
}
