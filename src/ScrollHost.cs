/*
 * Draws a custom vertical scroll bar and drives one hosted Panel or RichTextBox from it. Each
 * setter stores or clamps its value, then UpdateScrollLayout recomputes the thumb rectangle and
 * raises the position-changed event. The handler added in the constructor answers that event by
 * reading the hosted control's sizes into maximum and viewport size and scrolling the control to
 * match. Clicks, drags and wheel turns on the bar or the hosted control, and the text box's own
 * scrolling, all end in SetPosition, so that one path keeps bar and content in step.
 */
using Shared;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

[Designer(typeof(ControlVisibilityDesigner))]
public sealed class ScrollHost : UserControl {
	/// <summary>
	/// Rich edit messages that read and write the text box's scroll offset in pixels through a
	/// POINT passed by reference.
	/// </summary>
	private const int EM_GETSCROLLPOS = 0x4DD;
	private const int EM_SETSCROLLPOS = 0x4DE;

	protected bool isDisabled = false;
	/// <summary>
	/// Cursor Y and position captured when a drag on the thumb starts; MoveVFNow measures the drag
	/// from them.
	/// </summary>
	private int MouseGrabY, ScrollStartVF;
	/// <summary>
	/// grabbed is set on a press inside the thumb, mousedown on the first move while grabbed;
	/// MouseUp clears both.
	/// </summary>
	private bool grabbed = false;
	private bool mousedown = false;
	protected int viewportSize = 10;
	protected int maximum = 100;
	protected int minimum = 0;
	protected int scrollStep = 1;
	protected int position;
	private Control hostedControl;
	/// <summary>
	/// Size of the text box content, updated from its ContentsResized event and read by the sync
	/// handler.
	/// </summary>
	private Size contentSize;
	/// <summary>
	/// Pixel height of the track between the arrow strips, and how far the thumb's top can travel
	/// within it; both are set by UpdateScrollLayout.
	/// </summary>
	private int arrowspace;
	private int grabrange;

	private EventHandler positionChanged;

	[DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
	private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref Point lParam);

	public ScrollHost() {
		InitializeComponent();
		SetStyle(ControlStyles.ResizeRedraw, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.DoubleBuffer, true);
		rectVF = new Rectangle(0, 0, 16, 20);
		SetPosition(0);

		// The lambda captures this flag to stop re-entry: SetMinimum, SetMaximum and
		// SetViewportSize each call UpdateScrollLayout, which raises this same event again.
		bool isSyncing = false;
		AddPositionChanged((sender, e) => {
			if(isSyncing) {
				return;
			}
			isSyncing = true;
			// Minimum is forced to 0 first so the SetMaximum calls below, which throw for values
			// not above the minimum, accept any result of at least 1.
			SetMinimum(0);

			var panel = hostedControl as Panel;
			if(panel != null) {
				panel.AutoScroll = false;
				panel.VerticalScroll.Enabled = true;
				panel.VerticalScroll.Visible = false;
				int contentHeight = panel.PreferredSize.Height;
				SetMaximum(Math.Max(contentHeight, 1));
				SetViewportSize(panel.ClientSize.Height);
				// Position maps linearly onto the panel's scroll range: content 1000 high in a 200
				// high client gives maximum 1000, viewport 200 and range 800, so position 500
				// scrolls the panel to 400.
				int range = contentHeight - viewportSize;
				double offset = (double)GetPosition() / (double)GetMaximum() * range;
				panel.AutoScrollPosition = new Point(0, (int)Math.Round(offset));
			}

			var textBox = hostedControl as RichTextBox;
			if(textBox != null) {
				textBox.ScrollBars = RichTextBoxScrollBars.None;
				int contentHeight = contentSize.Height;
				// Here the position is the text box's pixel offset itself: content 1000 high in a
				// 200 high client gives maximum 801 and viewport 200/1000*801, truncated to 160.
				int scrollable = contentHeight - textBox.ClientSize.Height + 1;
				SetMaximum(Math.Max(1, scrollable));
				SetViewportSize((int)((double)textBox.ClientSize.Height / (double)contentHeight * scrollable));
				SetScrollPosition(textBox, new Point(0, GetPosition()));
			}
			isSyncing = false;
		});

		MouseLeave += (sender, e) => Invalidate();
	}

	/// <summary>
	/// A press above or below the thumb pages by the effective viewport size, a press on an arrow
	/// strip steps by the scroll step, and a press on the thumb starts a drag that panelMouseMove
	/// continues and MouseUp ends. The arrow tests run first, so the one-pixel strips at the very
	/// top and bottom step rather than page.
	/// </summary>
	private void InitializeComponent() {
		SuspendLayout();
			
		Name = "MinimalMinimalNoArrowVScrollBar";
		MouseDown += new MouseEventHandler((object sender, MouseEventArgs e) => {
			Point p = PointToClient(Cursor.Position);
			if(rectArrowUp.Contains(p)) {
				SetPosition(GetPosition() - GetScrollStep());
			}
			else if(rectArrowDown.Contains(p)) {
				SetPosition(GetPosition() + GetScrollStep());
			}
			else if(p.Y < rectVF.Top) {
				SetPosition(GetPosition() - GetEffectiveViewportSize());
			}
			else if(p.Y > rectVF.Bottom) {
				SetPosition(GetPosition() + GetEffectiveViewportSize());
			}
			else {
				if(rectVF.Contains(p)) {
					MouseGrabY = p.Y;
					ScrollStartVF = position;
					grabbed = true;
				}
				Invalidate();
			}
		});

		MouseMove += panelMouseMove;
		MouseUp += new MouseEventHandler((object sender, MouseEventArgs e) => {
			grabbed = false;
			mousedown = false;
			Invalidate();
		});

		MouseWheel += panelMouseWheel;
			
		ResumeLayout(false);
	}
	protected override void OnResize(EventArgs e) {
		base.OnResize(e);
		UpdateScrollLayout();
		Invalidate();
	}

	public Control GetHostedControl() {
		return hostedControl;
	}
	public void SetHostedControl(Control control) {
		if(hostedControl == control) {
			return;
		}
		if(hostedControl != null) {
			DetachControl(hostedControl);
		}
		hostedControl = control;
		AttachControl(hostedControl);
		// SetPosition ignores unchanged values, so nudging up and back forces a relayout and a
		// sync with the new control. Going back to the saved position keeps it at maximum, where
		// the first call is clamped away.
		int current = GetPosition();
		SetPosition(current + 1);
		SetPosition(current);
		UpdateScrollLayout();
		Invalidate();
	}
	/// <summary>
	/// Checks the minimum first and the maximum last, so when max is below min the result is max: a
	/// track 10 px high gives a 10 px thumb.
	/// </summary>
	private static float Clamp(float val, float min, float max) {
		if(val < min) {
			val = min;
		}
		if(val > max) {
			val = max;
		}
		return val;
	}
	private void MoveVFNow() {
		Point p = PointToClient(Cursor.Position);
		int delta = p.Y - MouseGrabY;
		// Pixel drag maps to value units: 20 px over a grab range of 200 with maximum 1000 moves
		// 100. With no grab range the thumb fills the track and nothing moves.
		int deltaVal = grabrange > 0 ? (int)((delta / (float)grabrange) * GetMaximum()) : 0;

		SetPosition(ScrollStartVF + deltaVal);
		Invalidate();
	}
	private void panelMouseMove(object sender, MouseEventArgs e) {
		if(grabbed) {
			mousedown = true;
		}
		if(mousedown) {
			MoveVFNow();
		}
		Invalidate();
	}
	private void panelMouseWheel(object sender, MouseEventArgs e) {
		// Wheel up (positive delta) lowers the position; each notch moves twice the scroll step,
		// 80 for a panel and 20 for a text box, whatever the delta's size.
		SetPosition(GetPosition() - (System.Math.Sign(e.Delta) * GetScrollStep() * 2));
	}
	private static Point GetScrollPosition(RichTextBox textBox) {
		Point p = Point.Empty;
		SendMessage(textBox.Handle, EM_GETSCROLLPOS, 0, ref p);
		return p;
	}
	private static void SetScrollPosition(RichTextBox textBox, Point p) {
		SendMessage(textBox.Handle, EM_SETSCROLLPOS, 0, ref p);
	}
	private void AttachControl(Control control) {
		var panel = control as Panel;
		if(panel != null) {
			panel.MouseEnter += hostedPanelMouseEnter;
			panel.MouseWheel += hostedPanelMouseWheel;
			panel.VisibleChanged += hostedVisibleChanged;
			SetScrollStep(40);
		}
		else {
			var textBox = control as RichTextBox;
			if(textBox != null) {
				textBox.VScroll += hostedTextVScroll;
				textBox.ContentsResized += hostedTextContentsResized;
				textBox.MouseWheel += hostedTextMouseWheel;
				textBox.VisibleChanged += hostedVisibleChanged;
				SetScrollStep(10);
				textBox.ZoomFactor = 1.05f;
				textBox.ZoomFactor = 1f;
			}
		}
		int current = GetPosition();
		SetPosition(current + 1);
		SetPosition(current);
	}
	private void DetachControl(Control control) {
		var panel = control as Panel;
		if(panel != null) {
			panel.MouseEnter -= hostedPanelMouseEnter;
			panel.MouseWheel -= hostedPanelMouseWheel;
			panel.VisibleChanged -= hostedVisibleChanged;
		}
		else {
			var textBox = control as RichTextBox;
			if(textBox != null) {
				textBox.VScroll -= hostedTextVScroll;
				textBox.ContentsResized -= hostedTextContentsResized;
				textBox.MouseWheel -= hostedTextMouseWheel;
				textBox.VisibleChanged -= hostedVisibleChanged;
			}
		}
	}
	/// <summary>
	/// Showing or hiding the control changes its client size, so the nudge reruns the sync handler.
	/// </summary>
	private void hostedVisibleChanged(object sender, EventArgs e) {
		int current = GetPosition();
		SetPosition(current + 1);
		SetPosition(current);
	}
	private void hostedPanelMouseEnter(object sender, EventArgs e) {
		var panel = (Panel)sender;
		// Focus is taken only while the panel's form is the active one, so hovering over an
		// inactive window does not pull focus into it.
		if(panel.FindForm() == Form.ActiveForm) {
			panel.Focus();
		}
	}
	private void hostedPanelMouseWheel(object sender, MouseEventArgs e) {
		panelMouseWheel(sender, e);
	}
	private void hostedTextVScroll(object sender, EventArgs e) {
		// Mirrors scrolling the box does on its own into the bar; the sync handler then writes the
		// same offset back.
		Point p = GetScrollPosition((RichTextBox)sender);
		SetPosition(p.Y);
	}
	private void hostedTextContentsResized(object sender, ContentsResizedEventArgs e) {
		contentSize = new Size(e.NewRectangle.Width, e.NewRectangle.Height);
		// Measured before the layout update changes the maximum: with maximum 801 and position 790
		// the gap is 11, so unless text is selected the bar follows the growing content to its new
		// end.
		int remaining = maximum - position;
		UpdateScrollLayout();
		if(remaining < 25 && ((RichTextBox)GetHostedControl()).SelectionLength == 0) {
			SetPosition(GetMaximum());
		}
		Invalidate();
	}
	private void hostedTextMouseWheel(object sender, MouseEventArgs e) {
		panelMouseWheel(sender, e);
	}

	public int GetEffectiveViewportSize() {
		// Caps the viewport at the maximum, so paging and the thumb's size ratio never exceed the
		// full range.
		return (viewportSize <= maximum) ? viewportSize : maximum;
	}
	public void SetViewportSize(int value) {
		if(viewportSize == value) {
			return;
		}
		// A value of 0 or less is stored as 1; the early return above compares the raw value.
		viewportSize = Math.Max(value, 1);
		UpdateScrollLayout();
		Invalidate();
	}
	public int GetScrollStep() {
		return scrollStep;
	}
	public void SetScrollStep(int value) {
		if(scrollStep == value) {
			return;
		}
		scrollStep = value;
		UpdateScrollLayout();
		Invalidate();
	}
	public int GetMinimum() {
		return minimum;
	}
	public void SetMinimum(int value) {
		if(minimum == value) {
			return;
		}
		minimum = value;
		UpdateScrollLayout();
		Invalidate();
	}
	public int GetMaximum() {
		return maximum;
	}
	public void SetMaximum(int value) {
		if(maximum == value) {
			return;
		}
		if(value <= minimum) {
			throw new Exception("SelectableMinimalScrollBar: Minimum must be less than or equal to the maximum. E.g. Minimum = Minimum, Maximum = Minimum + 1.");
		}
		maximum = value;
		UpdateScrollLayout();
		Invalidate();
	}
	public int GetPosition() {
		return position;
	}
	public void SetPosition(int value) {
		if(position == value) {
			return;
		}
		// Values past either end are clamped, and the maximum itself is a reachable position: at
		// maximum the panel handler scrolls through its full range.
		if(value > GetMaximum()) {
			position = GetMaximum();
		}
		else if(value < GetMinimum()) {
			position = GetMinimum();
		}
		else {
			position = value;
		}
		UpdateScrollLayout();
		Invalidate();
	}

	private Rectangle rectArrowDown, rectArrowUp, rectVF;
	public override bool AutoSize {
		get {
			return true;
		}
		set {
			base.AutoSize = value;
		}
	}
	public void AddPositionChanged(EventHandler handler) {
		// Lock-free add: the delegate is combined from a snapshot and swapped in only if no other
		// thread replaced it meanwhile; otherwise the loop retries with the newer list.
		EventHandler eh = positionChanged;
		EventHandler func;
		do {
			func = eh;
			EventHandler func2 = (EventHandler)Delegate.Combine(func, handler);
			eh = Interlocked.CompareExchange(ref positionChanged, func2, func);
		} while(eh != func);
	}
	public void RemovePositionChanged(EventHandler handler) {
		var eh = positionChanged;
		EventHandler func;
		do {
			func = eh;
			EventHandler func2 = (EventHandler)Delegate.Remove(func, handler);
			eh = Interlocked.CompareExchange(ref positionChanged, func2, func);
		} while(eh != func);
	}
	private void UpdateScrollLayout() {
		// The arrow areas are 16 by 1 strips at the top and bottom edges.
		rectArrowUp = rectArrowDown = new Rectangle(0, 0, 16, 1);
		rectArrowDown.Y += Height - rectArrowDown.Height;

		// Track height is Height minus 5, so Height 205 gives 200.
		arrowspace = Height - (1 + rectArrowUp.Height + rectArrowDown.Height + 1 + 1);

		// Thumb height is the viewport's share of the range: viewport 200 of maximum 1000 on a 200
		// px track gives 40 px, leaving a grab range of 160.
		var percent = ((float)GetEffectiveViewportSize() / (float)GetMaximum());
		var val = percent * arrowspace;
		var grabheight = (int)Clamp(val, 16, arrowspace);
		grabrange = arrowspace - grabheight;

		// Position 500 of 1000 then puts the thumb top at 80 + 1 + 1 = 82; the guard turns the
		// result for a zero maximum into 0.
		var scrollpercent = ((float)position / (float)GetMaximum());
		if(float.IsNaN(scrollpercent) || float.IsInfinity(scrollpercent)) {
			scrollpercent = 0;
		}

		var finalval = (int)(scrollpercent * grabrange) + rectArrowUp.Height + 1;
		rectVF = new Rectangle(0, finalval, Width, grabheight);

		// Raised on every layout pass, not only when the position changes, so resizing and every
		// setter also run the sync handler.
		var handler = positionChanged;
		if(handler != null) {
			handler(this, new EventArgs());
		}
	}
	protected override void OnPaint(PaintEventArgs e) {
		if(Width <= 1 || Height <= 1) {
			return;
		}
		var g = e.Graphics;

		var mp = PointToClient(Cursor.Position);

		var s = ScrollTheme.Light;

		// The drawn thumb is inset 2 px on each side and one pixel taller than the hit rectangle
		// rectVF.
		var thumb = rectVF;
		thumb.X += 1;
		thumb.Width -= 2;
		thumb.Height += 1;
		thumb.X += 1;
		thumb.Width -= 2;

		using(var brush = new SolidBrush(s.GetBackground())) {
			BorderPainter.DrawBorderedBox(g, ClientRectangle, s.GetBorder(), 1, s.GetBackground());

			if(rectArrowUp.Height > 1 && rectArrowUp.Width > 1) {
				brush.Color = !DesignMode && !grabbed && rectArrowUp.Contains(mp) ? s.GetArrowHoverColor() : s.GetArrowColor();
				g.FillRectangle(brush, rectArrowUp);
				g.DrawRectangle(new Pen(Color.Red), new Rectangle(rectArrowUp.X - 1, rectArrowUp.Y - 1, rectArrowUp.Width + 1, rectArrowUp.Height + 1));
			}
			if(rectArrowDown.Height > 1 && rectArrowDown.Width > 1) {
				brush.Color = !DesignMode && !grabbed && rectArrowDown.Contains(mp) ? s.GetArrowHoverColor() : s.GetArrowColor();
				g.FillRectangle(brush, rectArrowDown);
				g.DrawRectangle(new Pen(Color.Red), new Rectangle(rectArrowDown.X - 1, rectArrowDown.Y - 1, rectArrowDown.Width + 1, rectArrowDown.Height + 1));
			}

			// The thumb shows the track colour unless it is hovered or dragged and can move; when
			// grabrange is 0 the thumb fills the track and never highlights.
			if(!DesignMode && grabrange > 0 && (rectVF.Contains(mp) || grabbed)) {
				brush.Color = grabbed ? s.GetThumbActiveColor() : s.GetThumbColor();
			}
			else {
				brush.Color = s.GetTrack();
			}
			var gb = ColorExtension.Darken(brush.Color, 0.1);
			BorderPainter.DrawBorderedBox(g, thumb, gb, 1, brush.Color);
		}
	}
	/// <summary>
	/// Colour sets for the bar, built once in the static constructor as a dark and a light preset;
	/// OnPaint reads only Light.
	/// </summary>
	internal sealed class ScrollTheme {
		internal static readonly ScrollTheme Dark;
		internal static readonly ScrollTheme Light;
		private Color background;
		private Color border;
		private Color track;
		private Color thumbColor;
		private Color thumbActiveColor;
		private float shadeAmount;
		private Color arrowColor;
		private Color arrowHoverColor;
		private Color arrowActiveColor;
		private float arrowShade;
		private Color buttonColor;
		private Color buttonHoverColor;
		private Color buttonActiveColor;
		private float buttonShade;
		static ScrollTheme() {
			var dark = new ScrollTheme();
			dark.SetBackground(Color.FromArgb(40, 40, 43));
			dark.SetBorder(Color.FromArgb(60, 60, 60));
			dark.SetTrack(Color.FromArgb(65, 65, 65));
			dark.SetThumbColor(Color.FromArgb(85, 85, 85));
			dark.SetThumbActiveColor(Color.FromArgb(110, 110, 110));
			dark.SetShadeAmount(-0.2f);

			dark.SetArrowColor(Color.Red);
			dark.SetArrowHoverColor(Color.Red);
			dark.SetArrowActiveColor(Color.Red);
			dark.SetArrowShade(0.2f);

			dark.SetButtonColor(Color.Red);
			dark.SetButtonHoverColor(Color.Red);
			dark.SetButtonActiveColor(Color.Red);
			dark.SetButtonShade(0.2f);

			ScrollTheme.Dark = dark;

			var light = new ScrollTheme();
			light.SetBackground(Color.FromArgb(215, 215, 215));
			light.SetBorder(Color.FromArgb(195, 195, 195));
			light.SetTrack(Color.FromArgb(190, 190, 190));
			light.SetThumbColor(Color.FromArgb(170, 170, 170));
			light.SetThumbActiveColor(Color.FromArgb(145, 145, 145));
			light.SetShadeAmount(1.8f);

			light.SetArrowColor(Color.Red);
			light.SetArrowHoverColor(Color.Red);
			light.SetArrowActiveColor(Color.Red);
			light.SetArrowShade(0.2f);

			light.SetButtonColor(Color.Red);
			light.SetButtonHoverColor(Color.Red);
			light.SetButtonActiveColor(Color.Red);
			light.SetButtonShade(0.2f);

			ScrollTheme.Light = light;
		}
		internal Color GetBackground() {
			return background;
		}
		internal void SetBackground(Color value) {
			background = value;
		}
		internal Color GetBorder() {
			return border;
		}
		internal void SetBorder(Color value) {
			border = value;
		}
		internal Color GetTrack() {
			return track;
		}
		internal void SetTrack(Color value) {
			track = value;
		}
		internal Color GetThumbColor() {
			return thumbColor;
		}
		internal void SetThumbColor(Color value) {
			thumbColor = value;
		}
		internal Color GetThumbActiveColor() {
			return thumbActiveColor;
		}
		internal void SetThumbActiveColor(Color value) {
			thumbActiveColor = value;
		}
		internal float GetShadeAmount() {
			return shadeAmount;
		}
		internal void SetShadeAmount(float value) {
			shadeAmount = value;
		}
		internal Color GetArrowColor() {
			return arrowColor;
		}
		internal void SetArrowColor(Color value) {
			arrowColor = value;
		}
		internal Color GetArrowHoverColor() {
			return arrowHoverColor;
		}
		internal void SetArrowHoverColor(Color value) {
			arrowHoverColor = value;
		}
		internal Color GetArrowActiveColor() {
			return arrowActiveColor;
		}
		internal void SetArrowActiveColor(Color value) {
			arrowActiveColor = value;
		}
		internal float GetArrowShade() {
			return arrowShade;
		}
		internal void SetArrowShade(float value) {
			arrowShade = value;
		}
		internal Color GetButtonColor() {
			return buttonColor;
		}
		internal void SetButtonColor(Color value) {
			buttonColor = value;
		}
		internal Color GetButtonHoverColor() {
			return buttonHoverColor;
		}
		internal void SetButtonHoverColor(Color value) {
			buttonHoverColor = value;
		}
		internal Color GetButtonActiveColor() {
			return buttonActiveColor;
		}
		internal void SetButtonActiveColor(Color value) {
			buttonActiveColor = value;
		}
		internal float GetButtonShade() {
			return buttonShade;
		}
		internal void SetButtonShade(float value) {
			buttonShade = value;
		}
	}
}
