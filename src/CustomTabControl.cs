/*
 * Owner-draws a tab control. The constructor turns on user painting and subscribes to
 * control-added, control-removed, selection and mouse events. OnPaint hands every paint to
 * PaintTabs, which clears the client area, frames the display rectangle and calls PaintTab for
 * each tab inside a clip that stops short of the scroller window. Mouse events feed UpdateHover,
 * which keeps hoverIndex in step with the enabled tab under the cursor. FindScroller locates a
 * child window by class name and subclasses it so ScrollerWndProc can draw custom arrow buttons.
 * Every scroller path checks scrollerHooked before touching scrollerWindow.
 */
using Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

[ToolboxBitmap(typeof(TabControl))]
internal sealed class CustomTabControl : TabControl
{
	/// <summary>
	/// Design-time collection editor whose new items are always created as TabPage, through
	/// CreateCollectionItemType.
	/// </summary>
	internal sealed class TabPageCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public TabPageCollectionEditor(System.Type type) : base(type)
		{
		}
		protected override System.Type CreateCollectionItemType()
		{
			return typeof(TabPage);
		}
	}
	private readonly Color borderColor;
	private readonly System.Windows.Forms.ImageList imageList;
	private Color highlightColor;
	private Color selectedStripColor;
	private bool scrollerHooked;
	private IContainer components;
	/// <summary>
	/// Index of the enabled tab under the cursor, or -1 for none. PaintTab compares against it to
	/// pick the hover fill and text color.
	/// </summary>
	private int hoverIndex;
	private Color stripColor;
	private Color backgroundColor;
	/// <summary>
	/// Subclassed scroller child window. Its handle is read only while scrollerHooked is true.
	/// </summary>
	private SubclassedWindow scrollerWindow;
	private Color tabColor;
	private Color hoverTabColor;
	private Color selectedTabColor;
	public CustomTabControl() : base()
	{
		this.borderColor = Color.FromArgb(200, 200, 200);
		this.selectedStripColor = Color.DodgerBlue;
		this.hoverIndex = -1;
		this.stripColor = ColorExtension.Darken(Color.White, 0.25);
		this.backgroundColor = SystemColors.Control;
		// Tab fills are white darkened by 0.15, 0.1 and 0.05 for normal, hovered and selected, so
		// the selected tab is the palest.
		this.tabColor = ColorExtension.Darken(Color.White, 0.15);
		this.hoverTabColor = ColorExtension.Darken(Color.White, 0.1);
		this.selectedTabColor = ColorExtension.Darken(Color.White, 0.05);
		this.InitializeComponent();
		// UserPaint with AllPaintingInWmPaint makes OnPaint draw everything, and DoubleBuffer
		// keeps single-tab hover repaints from flickering. ResizeRedraw repaints fully on resize,
		// which matters because the tab clip depends on the scroller position.
		base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		this.scrollerHooked = false;
		// Adding a tab can make the scroller window appear, so the handler searches for it again
		// and repaints it.
		base.ControlAdded += new ControlEventHandler(this.OnTabControlAdded);
		// Removing a tab can hide or replace the scroller window, so the hook is looked up again
		// and repainted. The hovered index may no longer exist, so it is cleared.
		base.ControlRemoved += delegate(object sender, ControlEventArgs e)
		{
			this.hoverIndex = -1;
			this.FindScroller();
			this.InvalidateScroller();
		};
		base.SelectedIndexChanged += new EventHandler(this.OnSelectedTabChanged);
		base.BackColor = Color.FromArgb(60, 60, 60);
		base.ForeColor = Color.Silver;
		// The highlight color is used for the selected tab's text.
		this.SetHighlightColor(Color.Orange);
		this.imageList = new System.Windows.Forms.ImageList();
		this.MouseEnter += new EventHandler(this.OnMouseEnterControl);
		this.MouseLeave += new EventHandler(this.OnMouseLeaveControl);
		this.MouseMove += new MouseEventHandler(this.OnMouseMoveControl);
	}
	public Color GetHighlightColor()
	{
		return this.highlightColor;
	}
	public void SetHighlightColor(Color color)
	{
		this.highlightColor = color;
		this.Invalidate();
	}
	/// <summary>
	/// Converts the cursor's screen position to client coordinates and returns the first tab whose
	/// GetTabRect contains it. Disabled pages are skipped so they never show hover, and -1 means no
	/// enabled tab is under the cursor.
	/// </summary>
	private int GetHoveredTabIndex()
	{
		Point point = base.PointToClient(Cursor.Position);
		for (int i = 0; i < this.GetTabPages().Count; i++)
		{
			if (base.GetTabRect(i).Contains(point))
			{
				if (this.GetTabPages()[i].Enabled)
				{
					return i;
				}
			}
		}
		return -1;
	}
	/// <summary>
	/// Repaints only when the hovered index changes: the old tab rectangle is invalidated before
	/// hoverIndex moves and the new one after. Update then paints immediately. Example: moving from
	/// tab 1 to tab 2 invalidates both rectangles, while moving off all tabs clears tab 1 and
	/// leaves -1.
	/// </summary>
	private void UpdateHover()
	{
		int num = this.GetHoveredTabIndex();
		if (num != this.hoverIndex)
		{
			if (this.hoverIndex != -1)
			{
				this.Invalidate(base.GetTabRect(this.hoverIndex));
			}
			this.hoverIndex = num;
			if (this.hoverIndex != -1)
			{
				this.Invalidate(base.GetTabRect(this.hoverIndex));
			}
			this.Update();
		}
	}
	/// <summary>
	/// A disabled page sets Cancel before the base class raises Selecting, so the selection cannot
	/// move onto it.
	/// </summary>
	protected override void OnSelecting(TabControlCancelEventArgs e)
	{
		if (e.TabPage != null)
		{
			if (!e.TabPage.Enabled)
			{
				e.Cancel = true;
			}
			base.OnSelecting(e);
		}
	}
	/// <summary>
	/// The control creates and owns imageList and the components container, so both are disposed on
	/// the disposing path.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
			this.imageList.Dispose();
		}
		base.Dispose(disposing);
	}
	protected override void OnPaint(PaintEventArgs e)
	{
		this.PaintTabs(e.Graphics);
	}
	/// <summary>
	/// Paints in three passes: background fill and frame, then all tabs under a clip, then the
	/// selected page's inner border with the clip restored.
	/// </summary>
	internal void PaintTabs(Graphics graphics)
	{
		if (base.Visible)
		{
			Rectangle clientRectangle = base.ClientRectangle;
			Rectangle displayRectangle = base.DisplayRectangle;
			SolidBrush solidBrush = new SolidBrush(this.backgroundColor);
			graphics.FillRectangle(solidBrush, clientRectangle);
			solidBrush.Dispose();
			int width = SystemInformation.Border3DSize.Width;
			Pen pen = new Pen(this.borderColor);
			// The display rectangle is grown by the 3D border width on every side so the frame
			// sits just outside the page area.
			displayRectangle.Inflate(width, width);
			graphics.DrawRectangle(pen, displayRectangle);
			pen.Dispose();
			Region clip = graphics.Clip;
			// Sets the clip width, measured from the frame's left edge, to num - 5. By default num
			// is the frame width plus 5, so tabs may span the frame. When the scroller is visible,
			// num becomes its left X in client coordinates. Example: a scroller at X=300 gives a
			// clip 295 wide.
			int num = displayRectangle.Width + 5;
			if (this.scrollerHooked)
			{
				if (NativeMethods.IsWindowVisible(this.scrollerWindow.Handle))
				{
					Rectangle rect = default(Rectangle);
					NativeMethods.GetWindowRect(this.scrollerWindow.Handle, ref rect);
					Rectangle rectangle = base.RectangleToClient(rect);
					num = rectangle.X;
				}
			}
			Rectangle rect2 = new Rectangle(displayRectangle.Left, clientRectangle.Top, num - 5, clientRectangle.Height);
			graphics.SetClip(rect2);
			for (int i = 0; i < base.TabCount; i++)
			{
				this.PaintTab(graphics, this.GetTabPages()[i], i);
			}
			// Restores the saved clip so the border pass below is not confined to the tab strip.
			graphics.Clip = clip;
			// Draws two rectangles in the selected page's back color, one and two pixels inside
			// the frame, over the rows between the frame and the page.
			if (base.SelectedTab != null)
			{
				TabPage selectedTab = base.SelectedTab;
				Color backColor = selectedTab.BackColor;
				pen = new Pen(backColor);
				displayRectangle.Offset(1, 1);
				displayRectangle.Width -= 2;
				displayRectangle.Height -= 2;
				graphics.DrawRectangle(pen, displayRectangle);
				displayRectangle.Width -= 1;
				displayRectangle.Height -= 1;
				graphics.DrawRectangle(pen, displayRectangle);
				pen.Dispose();
			}
		}
	}
	/// <summary>
	/// Nothing is drawn when ItemSize has a zero side. tabRect gives the outline, and bounds is a
	/// float copy narrowed for an icon and raised for selected text. The selected tab is lifted 2
	/// px through num. num2 is a corner size of 0, so the points trace a plain rectangle.
	/// </summary>
	internal void PaintTab(Graphics graphics, TabPage page, int index)
	{
		if (base.ItemSize.Width != 0 && base.ItemSize.Height != 0)
		{
			Rectangle tabRect = base.GetTabRect(index);
			RectangleF bounds = base.GetTabRect(index);
			bool selected = base.SelectedIndex == index;
			bool hovered = index == this.hoverIndex;
			int num = selected ? -2 : 0;
			int num2 = 0;
			Point[] points = new Point[7];
			if (base.Alignment == TabAlignment.Top)
			{
				points[0] = new Point(tabRect.Left, tabRect.Bottom);
				points[1] = new Point(tabRect.Left, tabRect.Top + num2 + num);
				points[2] = new Point(tabRect.Left + num2, tabRect.Top + num);
				points[3] = new Point(tabRect.Right - num2, tabRect.Top + num);
				points[4] = new Point(tabRect.Right, tabRect.Top + num2 + num);
				points[5] = new Point(tabRect.Right, tabRect.Bottom);
				points[6] = new Point(tabRect.Left, tabRect.Bottom);
			}
			else
			{
				if (base.Alignment == TabAlignment.Bottom)
				{
					points[0] = new Point(tabRect.Left, tabRect.Top);
					points[1] = new Point(tabRect.Right, tabRect.Top);
					points[2] = new Point(tabRect.Right, tabRect.Bottom - num2);
					points[3] = new Point(tabRect.Right - num2, tabRect.Bottom);
					points[4] = new Point(tabRect.Left + num2, tabRect.Bottom);
					points[5] = new Point(tabRect.Left, tabRect.Bottom - num2);
					points[6] = new Point(tabRect.Left, tabRect.Top);
				}
				else
				{
					// For Left and Right alignment the tab is filled black here, and the outline
					// points keep their default values.
					graphics.FillRectangle(Brushes.Black, tabRect);
				}
			}
			// Selected takes precedence over hovered, which takes precedence over the normal tab
			// color.
			if (selected)
			{
				using (SolidBrush fill = new SolidBrush(this.selectedTabColor)) graphics.FillRectangle(fill, tabRect);
			}
			else
			{
				if (hovered)
				{
					using (SolidBrush fill = new SolidBrush(this.hoverTabColor)) graphics.FillRectangle(fill, tabRect);
				}
				else
				{
					using (SolidBrush fill = new SolidBrush(this.tabColor)) graphics.FillRectangle(fill, tabRect);
				}
			}
			using (Pen outline = new Pen(this.borderColor)) graphics.DrawPolygon(outline, points);
			// Draws a 2 px strip along the top edge. The selected one sits one pixel higher and is
			// inset one pixel at the left, in selectedStripColor. Others use stripColor.
			if (selected)
			{
				Rectangle rect = new Rectangle(tabRect.X + 1, tabRect.Y - 1, tabRect.Width - 1, 2);
				using (SolidBrush strip = new SolidBrush(this.selectedStripColor)) graphics.FillRectangle(strip, rect);
			}
			else
			{
				Rectangle rect2 = new Rectangle(tabRect.X, tabRect.Y, tabRect.Width, 2);
				using (SolidBrush strip = new SolidBrush(this.stripColor)) graphics.FillRectangle(strip, rect2);
			}
			// Lines in the page's back color cover the edge shared with the page so the selected
			// tab looks joined to it: two rows below a top tab, three rows above a bottom tab.
			if (selected)
			{
				Pen pen = new Pen(page.BackColor);
				TabAlignment alignment = base.Alignment;
				if (alignment != TabAlignment.Top)
				{
					if (alignment == TabAlignment.Bottom)
					{
						graphics.DrawLine(pen, tabRect.Left + 1, tabRect.Top, tabRect.Right - 1, tabRect.Top);
						graphics.DrawLine(pen, tabRect.Left + 1, tabRect.Top - 1, tabRect.Right - 1, tabRect.Top - 1);
						graphics.DrawLine(pen, tabRect.Left + 1, tabRect.Top - 2, tabRect.Right - 1, tabRect.Top - 2);
					}
				}
				else
				{
					graphics.DrawLine(pen, tabRect.Left + 1, tabRect.Bottom, tabRect.Right - 1, tabRect.Bottom);
					graphics.DrawLine(pen, tabRect.Left + 1, tabRect.Bottom + 1, tabRect.Right - 1, tabRect.Bottom + 1);
				}
				pen.Dispose();
			}
			// Draws the icon 8 px from the left edge and centered vertically plus one pixel. The
			// text bounds shift right by 8 + icon width + 2. Example: a 16 px icon moves the text
			// 26 px right and narrows it by 26.
			if (page.ImageIndex >= 0 && base.ImageList != null && base.ImageList.Images[page.ImageIndex] != null)
			{
				int num3 = 8;
				Image image = base.ImageList.Images[page.ImageIndex];
				Rectangle rect3 = new Rectangle(tabRect.X + num3, tabRect.Y + 1, image.Width, image.Height);
				float num4 = (float)(num3 + image.Width + 2);
				rect3.Y += (tabRect.Height - image.Height) / 2;
				bounds.X += num4;
				bounds.Width -= num4;
				graphics.DrawImage(image, rect3);
			}
			StringFormat format = new StringFormat
			{
				Alignment = StringAlignment.Center,
				LineAlignment = StringAlignment.Center
			};
			// Selected text uses the highlight color. Hovered
			// text passes through ColorExtension.Darken with 0.4. Disabled text is blended halfway
			// toward dark gray.
			SolidBrush solidBrush = selected ? new SolidBrush(this.GetHighlightColor()) : new SolidBrush(page.ForeColor);
			// Hover darkening only applies to unselected tabs. Any tab not taking that branch gets
			// the disabled blend, a selected disabled tab included.
			if (!selected && hovered)
			{
				solidBrush.Color = ColorExtension.Darken(solidBrush.Color, 0.4);
			}
			else
			{
				if (!page.Enabled)
				{
					solidBrush.Color = ColorExtension.Lerp(solidBrush.Color, Color.FromArgb(30, 30, 30), 0.5);
				}
			}
			if (selected)
			{
				// Selected text moves up 1 px to follow the raised tab.
				bounds.Y += -1f;
			}
			graphics.DrawString(page.Text, this.Font, solidBrush, bounds, format);
			solidBrush.Dispose();
			format.Dispose();
		}
	}
	/// <summary>
	/// Fills the scroller window's whole client area with the background color and draws a frame 2
	/// px lower and 3 px shorter. It then draws two antialiased 2 px Silver chevrons in 16x16
	/// boxes: a left-pointing one at x+4 and a right-pointing one 14 px further on. Each chevron
	/// joins points at 20%, 50% and 80% of its box.
	/// </summary>
	internal void PaintScrollButtons(Graphics graphics)
	{
		Rectangle rect = default(Rectangle);
		NativeMethods.GetClientRect(this.scrollerWindow.Handle, ref rect);
		Brush brush = new SolidBrush(this.GetBackgroundColor());
		graphics.FillRectangle(brush, rect);
		brush.Dispose();
		rect.Y += 2;
		Pen pen = new Pen(SystemColors.ControlDarkDark);
		Rectangle rectangle = rect;
		rectangle.Width--;
		rectangle.Height -= 3;
		graphics.DrawRectangle(pen, rectangle);
		pen.Dispose();
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		RectangleF rectangleF = new RectangleF((float)(rect.Left + 4), (float)rect.Top + 0.5f, 16f, 16f);
		RectangleF rectangleF2 = rectangleF;
		rectangleF2.X += rectangleF.Width - 2f;
		PointF[] array;
		PointF[] array2 = array = new PointF[]
		{
			new PointF(rectangleF.Left + rectangleF.Width * 0.5f, rectangleF.Top + rectangleF.Height * 0.8f),
			new PointF(rectangleF.Left + rectangleF.Width * 0.2f, rectangleF.Top + rectangleF.Height * 0.5f),
			new PointF(rectangleF.Left + rectangleF.Width * 0.5f, rectangleF.Top + rectangleF.Height * 0.2f)
		};
		array = (new PointF[]
		{
			new PointF(rectangleF2.Left + rectangleF2.Width * 0.5f, rectangleF2.Top + rectangleF2.Height * 0.8f),
			new PointF(rectangleF2.Left + rectangleF2.Width * 0.8f, rectangleF2.Top + rectangleF2.Height * 0.5f),
			new PointF(rectangleF2.Left + rectangleF2.Width * 0.5f, rectangleF2.Top + rectangleF2.Height * 0.2f)
		});
		pen = new Pen(Color.Silver, 2f);
		graphics.DrawLines(pen, array2);
		graphics.DrawLines(pen, array);
		pen.Dispose();
	}
	/// <summary>
	/// Searches for the scroller once base creation has run and the control has its handle.
	/// </summary>
	protected override void OnCreateControl()
	{
		base.OnCreateControl();
		this.FindScroller();
	}
	private void OnTabControlAdded(object sender, ControlEventArgs e)
	{
		this.FindScroller();
		this.InvalidateScroller();
	}
	/// <summary>
	/// A selection change alters the raised tab, its colors and its strip, so both the control and
	/// the scroller are repainted.
	/// </summary>
	private void OnSelectedTabChanged(object sender, EventArgs e)
	{
		this.InvalidateScroller();
		this.Invalidate();
	}
	/// <summary>
	/// Starts from GetWindow(Handle, 5) and follows GetWindow(current, 2) until a zero handle. Each
	/// window's class name, read as at most 32 characters into a 33-char buffer, is compared with a
	/// resource string. The first match is subclassed and routed to ScrollerWndProc only if nothing
	/// is hooked yet.
	/// </summary>
	private void FindScroller()
	{
		int firstChild = 5;
		bool found = false;
		IntPtr intPtr = NativeMethods.GetWindow(base.Handle, firstChild);
		while (intPtr != IntPtr.Zero)
		{
			char[] array = new char[33];
			int num = NativeMethods.GetClassName(intPtr, array, 32);
			string className = new string(array, 0, num);
			if (className == ResourceStrings.GetString(400508357))
			{
				found = true;
				if (!this.scrollerHooked)
				{
					this.scrollerWindow = new SubclassedWindow(intPtr, true);
					this.scrollerWindow.SetHandler(new SubclassedWindow.WindowProcHandler(this.ScrollerWndProc));
					this.scrollerHooked = true;
				}
				break;
			}
			intPtr = NativeMethods.GetWindow(intPtr, 2);
		}
		// If the window was hooked but is no longer found, the found is cleared so painting and
		// invalidation stop using the old handle.
		if (!found && this.scrollerHooked)
		{
			this.scrollerHooked = false;
		}
	}
	/// <summary>
	/// Only while the scroller is hooked and visible, invalidates its whole client area with erase,
	/// so it repaints through ScrollerWndProc.
	/// </summary>
	private void InvalidateScroller()
	{
		if (this.scrollerHooked)
		{
			if (NativeMethods.IsWindowVisible(this.scrollerWindow.Handle))
			{
				Rectangle rect = default(Rectangle);
				NativeMethods.GetClientRect(this.scrollerWindow.Handle, ref rect);
				NativeMethods.InvalidateRect(this.scrollerWindow.Handle, ref rect, true);
			}
		}
	}
	/// <summary>
	/// Message 4904 reaches the base control only when ItemSize has no zero side. Otherwise it is
	/// answered with 1 and not passed on. All other messages go to the base.
	/// </summary>
	protected override void WndProc(ref System.Windows.Forms.Message m)
	{
		if (m.Msg == 4904)
		{
			if (base.ItemSize.Height != 0 && base.ItemSize.Width != 0)
			{
				base.WndProc(ref m);
			}
			else
			{
				m.Result = (IntPtr)1;
			}
		}
		else
		{
			base.WndProc(ref m);
		}
	}
	/// <summary>
	/// For message 15 the buttons are painted through the window DC, the client area is validated
	/// so the request is not raised again, and 1 is returned. Any other message returns 0.
	/// </summary>
	private int ScrollerWndProc(ref System.Windows.Forms.Message m)
	{
		int msg = m.Msg;
		int result;
		if (msg == 15)
		{
			// The Graphics is disposed before the DC it was created from is released.
			IntPtr hdc = NativeMethods.GetWindowDC(this.scrollerWindow.Handle);
			Graphics graphics = Graphics.FromHdc(hdc);
			this.PaintScrollButtons(graphics);
			graphics.Dispose();
			NativeMethods.ReleaseDC(this.scrollerWindow.Handle, hdc);
			m.Result = IntPtr.Zero;
			Rectangle rect = default(Rectangle);
			NativeMethods.GetClientRect(this.scrollerWindow.Handle, ref rect);
			NativeMethods.ValidateRect(this.scrollerWindow.Handle, ref rect);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	private void InitializeComponent()
	{
		this.components = new Container();
	}
	public TabControl.TabPageCollection GetTabPages()
	{
		return base.TabPages;
	}
	public Color GetBackgroundColor()
	{
		return this.backgroundColor;
	}
	public void SetBackgroundColor(Color color)
	{
		this.backgroundColor = color;
		this.Invalidate();
	}
	/// <summary>
	/// Enter, leave and move all recompute hover from the cursor position rather than the event
	/// arguments. After leaving, the cursor is normally outside every tab rectangle, which clears
	/// hover.
	/// </summary>
	private void OnMouseEnterControl(object sender, EventArgs e)
	{
		this.UpdateHover();
	}
	private void OnMouseLeaveControl(object sender, EventArgs e)
	{
		this.UpdateHover();
	}
	private void OnMouseMoveControl(object sender, MouseEventArgs e)
	{
		this.UpdateHover();
	}
}
