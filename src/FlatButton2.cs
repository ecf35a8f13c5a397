/*
 * Draws a flat, dark button whose look is recomputed from the live cursor position and left-button
 * state on every paint, with no stored hover or press flags. The constructor sets colours and
 * default text and hooks focus and mouse-leave events to repaint. OnPaint draws a border only
 * while an enabled button is hovered, centres the image, and places the text with flags derived
 * from TextAlign. The text and image offsets are stored points that are read only at paint time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class FlatButton2 : Button
{
	public readonly Color BorderColor;

	public readonly Color HighlightColor;

	/// <summary>
	/// Pixel shift added to the text rectangle in OnPaint; it starts at (0,0), and setting it does
	/// not trigger a repaint.
	/// </summary>
	private Point textOffset;

	/// <summary>
	/// Pixel shift added to the centred image position in OnPaint; setting it likewise does not
	/// repaint.
	/// </summary>
	private Point imageOffset;

	public FlatButton2()
	{
		this.BorderColor = Color.FromArgb(70, 70, 70);
		this.HighlightColor = Color.FromArgb(70, 70, 70);
		this.Text = ResourceStrings.GetString(400547316);
		this.ForeColor = Color.Silver;
		this.BackColor = Color.FromArgb(40, 40, 43);
		// These handlers only invalidate, because all hover and press state is recomputed from the
		// mouse inside OnPaint.
		base.GotFocus += this.HandleGotFocus;
		base.LostFocus += this.HandleLostFocus;
		base.MouseLeave += this.HandleMouseLeave;
	}

	public Point GetTextOffset()
	{
		return this.textOffset;
	}

	public void SetTextOffset(Point point)
	{
		this.textOffset = point;
	}

	public Point GetImageOffset()
	{
		return this.imageOffset;
	}

	public void SetImageOffset(Point point)
	{
		this.imageOffset = point;
	}

	protected override void OnPaint(PaintEventArgs paintEventArgs)
	{
		try
		{
			paintEventArgs.Graphics.SmoothingMode = global::System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
			bool enabled = base.Enabled;
			// Pressed first needs only the left button to be down anywhere; the next line limits
			// it to presses with the cursor inside the client area, and in the designer both flags
			// are forced false.
			bool pressed = enabled && (global::System.Windows.Forms.Control.MouseButtons & global::System.Windows.Forms.MouseButtons.Left) == global::System.Windows.Forms.MouseButtons.Left;
			bool hovered = enabled && this.ClientRectangle.Contains(this.PointToClient(global::System.Windows.Forms.Control.MousePosition));
			pressed &= hovered;
			if (base.DesignMode)
			{
				pressed = (hovered = false);
			}
			Color color;
			Color color2;
			Color color3;
			// Only the first colour varies: it is ForeColor when pressed or hovered and
			// Transparent otherwise, and the other two colours are Transparent in every branch.
			if (enabled)
			{
				if (pressed)
				{
					color = this.ForeColor;
					color2 = Color.Transparent;
					color3 = Color.Transparent;
				}
				else if (hovered)
				{
					color = this.ForeColor;
					color2 = Color.Transparent;
					color3 = Color.Transparent;
				}
				else
				{
					color = Color.Transparent;
					color2 = Color.Transparent;
					color3 = Color.Transparent;
				}
			}
			else
			{
				color = Color.Transparent;
				color2 = Color.Transparent;
				color3 = Color.Transparent;
			}
			// The border is drawn only for an enabled, hovered button, so an idle button shows
			// only its background.
			if (enabled && hovered)
			{
				BorderPainter.DrawBorderedBox(paintEventArgs.Graphics, base.ClientRectangle, color, 0.0, color2, color3);
			}
			Image image = base.Image;
			if (image != null)
			{
				Region clip = paintEventArgs.Graphics.Clip;
				// Clipping to a 1-pixel inset keeps the image off the outer edge; the previous
				// clip is restored and disposed after drawing.
				paintEventArgs.Graphics.SetClip(new Rectangle(1, 1, base.Width - 2, base.Height - 2));
				// Example: a 40x30 button with a 16x16 image gives X = 20-8-1 = 11 and Y = 15-8-1
				// = 6, Inflate(-1,-1) moves the corner to (12,7), and a press adds one more pixel;
				// only the position is used, because DrawImage receives the image's own size.
				Rectangle rectangle = new Rectangle(base.Width / 2 - image.Width / 2 - 1, base.Height / 2 - image.Height / 2 - 1, image.Width, image.Height);
				rectangle.X += this.GetImageOffset().X;
				rectangle.Y += this.GetImageOffset().Y;
				rectangle.Inflate(-1, -1);
				if (pressed)
				{
					rectangle.X++;
					rectangle.Y++;
				}
				global::System.Drawing.Drawing2D.InterpolationMode interpolationMode = paintEventArgs.Graphics.InterpolationMode;
				paintEventArgs.Graphics.InterpolationMode = global::System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
				paintEventArgs.Graphics.DrawImage(image, rectangle.X, rectangle.Y, image.Width, image.Height);
				paintEventArgs.Graphics.InterpolationMode = interpolationMode;
				paintEventArgs.Graphics.Clip = clip;
				clip.Dispose();
			}
			Rectangle clientRectangle = this.ClientRectangle;
			TextFormatFlags textFormatFlags = this.GetTextFormatFlags(this.TextAlign);
			// Only MiddleCenter produces exactly these two flags, so every other alignment gets a
			// 2-pixel inset from the edges.
			if (textFormatFlags != (TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter))
			{
				clientRectangle.Inflate(-2, -2);
			}
			clientRectangle.X += this.GetTextOffset().X;
			clientRectangle.Y += this.GetTextOffset().Y;
			if (enabled)
			{
				TextRenderer.DrawText(paintEventArgs.Graphics, this.Text, this.Font, clientRectangle, this.ForeColor, textFormatFlags);
			}
			else
			{
				// Disabled text is drawn in a fixed grey instead of ForeColor.
				TextRenderer.DrawText(paintEventArgs.Graphics, this.Text, this.Font, clientRectangle, Color.FromArgb(85, 85, 87), textFormatFlags);
			}
		}
		catch (Exception)
		{
			// Any exception raised while painting is caught here and shown in a message box, so it
			// does not propagate out of OnPaint.
			MessageBox.Show(ResourceStrings.GetString(400508585));
		}
	}

	/// <summary>
	/// Maps ContentAlignment to TextFormatFlags; TopLeft maps to Default, and any value not listed
	/// falls back to Left.
	/// </summary>
	private TextFormatFlags GetTextFormatFlags(ContentAlignment contentAlignment)
	{
		TextFormatFlags textFormatFlags;
		ContentAlignment contentAlignment2 = contentAlignment;
		if (contentAlignment2 != ContentAlignment.TopLeft)
		{
			if (contentAlignment2 != ContentAlignment.TopCenter)
			{
				if (contentAlignment2 == ContentAlignment.TopRight)
				{
					textFormatFlags = TextFormatFlags.Right;
				}
				else if (contentAlignment2 == ContentAlignment.MiddleLeft)
				{
					textFormatFlags = TextFormatFlags.VerticalCenter;
				}
				else if (contentAlignment2 == ContentAlignment.MiddleCenter)
				{
					textFormatFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
				}
				else if (contentAlignment2 == ContentAlignment.MiddleRight)
				{
					textFormatFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
				}
				else if (contentAlignment2 == ContentAlignment.BottomLeft)
				{
					textFormatFlags = TextFormatFlags.Bottom;
				}
				else if (contentAlignment2 == ContentAlignment.BottomCenter)
				{
					textFormatFlags = TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
				}
				else if (contentAlignment2 == ContentAlignment.BottomRight)
				{
					textFormatFlags = TextFormatFlags.Bottom | TextFormatFlags.Right;
				}
				else
				{
					textFormatFlags = TextFormatFlags.Left;
				}
			}
			else
			{
				textFormatFlags = TextFormatFlags.HorizontalCenter;
			}
		}
		else
		{
			textFormatFlags = TextFormatFlags.Default;
		}
		return textFormatFlags;
	}

	private void HandleGotFocus(object obj, EventArgs eventArgs)
	{
		this.Invalidate();
	}

	private void HandleLostFocus(object obj, EventArgs eventArgs)
	{
		this.Invalidate();
	}

	private void HandleMouseLeave(object obj, EventArgs eventArgs)
	{
		this.Invalidate();
	}
}
