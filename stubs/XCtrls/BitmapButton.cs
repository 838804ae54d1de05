// Stand-in for XCtrls.BitmapButton from an outside control library that no registry serves:
// a button that draws the image for its state, its borders and its text, with only the
// members that LorsaZo's Form1 sets.
using System.Drawing;
using System.Windows.Forms;

namespace XCtrls
{
	public class BitmapButton : Button
	{
		private bool mouseOver;
		private bool pressed;

		public Color BorderColor { get; set; } = Color.Transparent;
		public bool FocusRectangleEnabled { get; set; }
		public Color ImageBorderColor { get; set; } = Color.Transparent;
		public bool ImageBorderEnabled { get; set; }
		public bool ImageDropShadow { get; set; }
		public Image ImageFocused { get; set; }
		public Image ImageInactive { get; set; }
		public Image ImageMouseOver { get; set; }
		public Image ImageNormal { get; set; }
		public Image ImagePressed { get; set; }
		public Color InnerBorderColor { get; set; } = Color.Transparent;
		public Color InnerBorderColorFocus { get; set; } = Color.Transparent;
		public Color InnerBorderColorMouseOver { get; set; } = Color.Transparent;
		public bool OffsetPressedContent { get; set; }
		public bool StretchImage { get; set; }
		public bool TextDropShadow { get; set; }

		protected override void OnMouseEnter(System.EventArgs e) { mouseOver = true; Invalidate(); base.OnMouseEnter(e); }
		protected override void OnMouseLeave(System.EventArgs e) { mouseOver = false; Invalidate(); base.OnMouseLeave(e); }
		protected override void OnMouseDown(MouseEventArgs e) { pressed = true; Invalidate(); base.OnMouseDown(e); }
		protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

		private Image StateImage()
		{
			Image image = !Enabled ? ImageInactive : pressed ? ImagePressed : mouseOver ? ImageMouseOver : Focused ? ImageFocused : null;
			return image ?? ImageNormal ?? Image;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle bounds = ClientRectangle;
			g.Clear(BackColor);
			Point offset = pressed && OffsetPressedContent ? new Point(1, 1) : Point.Empty;
			Rectangle content = Rectangle.Inflate(bounds, -4, -4);
			content.Offset(offset);
			Image image = StateImage();
			if (image != null)
			{
				Rectangle place = StretchImage ? content : Align(new Rectangle(content.Location, image.Size), content, ImageAlign);
				if (ImageDropShadow)
				{
					using (Brush shadow = new SolidBrush(Color.FromArgb(80, Color.Black)))
						g.FillRectangle(shadow, new Rectangle(place.X + 2, place.Y + 2, place.Width, place.Height));
				}
				g.DrawImage(image, place);
				if (ImageBorderEnabled)
				{
					using (Pen pen = new Pen(ImageBorderColor))
						g.DrawRectangle(pen, place);
				}
				content = new Rectangle(place.Right, content.Y, content.Right - place.Right, content.Height);
			}
			if (TextDropShadow)
				TextRenderer.DrawText(g, Text, Font, new Rectangle(content.X + 1, content.Y + 1, content.Width, content.Height), Color.FromArgb(80, Color.Black), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			Color inner = mouseOver ? InnerBorderColorMouseOver : Focused ? InnerBorderColorFocus : InnerBorderColor;
			using (Pen pen = new Pen(inner))
				g.DrawRectangle(pen, Rectangle.Inflate(bounds, -2, -2));
			using (Pen pen = new Pen(BorderColor))
				g.DrawRectangle(pen, 0, 0, bounds.Width - 1, bounds.Height - 1);
			if (FocusRectangleEnabled && Focused)
				ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(bounds, -3, -3));
		}

		private static Rectangle Align(Rectangle item, Rectangle area, ContentAlignment alignment)
		{
			int column = (int)alignment, row = 0;
			while (column > 4) { column >>= 4; row++; }
			item.X = area.X + (area.Width - item.Width) * (column >> 1) / 2;
			item.Y = area.Y + (area.Height - item.Height) * row / 2;
			return item;
		}
	}
}
