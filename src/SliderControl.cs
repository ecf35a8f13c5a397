/*
 * Shows a value as a filled bar across the control's width, with an optional centred text label,
 * and when made interactive lets the user set the value by pressing and dragging. The value is a
 * fraction of the width that OnPaint reads on each repaint; the mouse handlers set it and then
 * notify the value-changed listeners, while SetValue alone only repaints.
 */
using Shared;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

sealed class SliderControl : Control {
	bool dragging;
	bool DragOnClick;
	Action<double> valueChanged;
	bool showLabel;
	Color highlightcolor;
	double progress;
	bool filled;
	Func<double, string> DrawTextFunc;

	public SliderControl() {
		SetValue(0.5);

		Font = new Font("Arial", 6, FontStyle.Regular);

		Resize += delegate {
			Invalidate();
		};

		SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		SetIsFilled(true);
		SetFillColor(Color.DodgerBlue);
	}
	public bool GetInteractive() {
		return DragOnClick;
	}
	public void SetInteractive(bool value) {
		// Attaching or detaching the three mouse handlers is what turns dragging on or off.
		DragOnClick = value;
		if (DragOnClick) {
			MouseDown += onMouseDown;
			MouseUp += onMouseUp;
			MouseMove += onMouseMove;
		}
		else {
			MouseDown -= onMouseDown;
			MouseUp -= onMouseUp;
			MouseMove -= onMouseMove;
		}
	}
	public bool GetShowLabel() {
		return showLabel;
	}
	public void SetShowLabel(bool value) {
		showLabel = value;
	}
	public Color GetFillColor() {
		return highlightcolor;
	}
	public void SetFillColor(Color c) {
		highlightcolor = c;
	}
	public double GetValue() {
		return progress;
	}
	public void SetValue(double v) {
		// Stored as given, without clamping and without notifying the value-changed listeners;
		// only the mouse handlers notify them.
		progress = v;
		Invalidate();
	}
	public bool GetIsFilled() {
		return filled;
	}
	public void SetIsFilled(bool t) {
		filled = t;
	}
	public Func<double, string> GetLabelFormatter() {
		return DrawTextFunc;
	}
	public void SetLabelFormatter(Func<double, string> t) {
		DrawTextFunc = t;
	}
	public void AddValueChanged(Action<double> func) {
		// Lock-free add: retries until the combined delegate is swapped in over an unchanged
		// snapshot.
		Action<double> handler = valueChanged;
		Action<double> func2;
		do {
			func2 = handler;
			Action<double> func3 = (Action<double>)Delegate.Combine(func2, func);
			handler = Interlocked.CompareExchange(ref valueChanged, func3, func2);
		} while (handler != func2);
	}
	public void RemoveValueChanged(Action<double> func) {
		Action<double> handler = valueChanged;
		Action<double> func2;
		do {
			func2 = handler;
			Action<double> func3 = (Action<double>)Delegate.Remove(func2, func);
			handler = Interlocked.CompareExchange(ref valueChanged, func3, func2);
		} while (handler != func2);
	}
	protected override void OnPaint(PaintEventArgs e) {
		try {
			e.Graphics.Clear(BackColor);

			var outerRect = ClientRectangle;
			outerRect.Width -= 1;
			outerRect.Height -= 1;
			var gray = 200;
			var darkerGray = 180;
			var gradientBrush = new LinearGradientBrush(outerRect, Color.FromArgb(gray, gray, gray), Color.FromArgb(darkerGray, darkerGray, darkerGray), 90f) {
				GammaCorrection = false,
				WrapMode = WrapMode.TileFlipXY
			};
			// The border pen uses a vertical grey gradient over a rectangle one pixel smaller, so
			// the outline stays inside the client area.
			using (var pen = new Pen(gradientBrush))
				e.Graphics.DrawRectangle(pen, outerRect);
			gradientBrush.Dispose();

			outerRect.Width += 1;
			outerRect.Height += 1;
			outerRect.Inflate(-2, -2);
			var color1 = GetFillColor().Lerp(Color.LightBlue, 0.3);
			var color2 = GetFillColor();
			outerRect.Height -= 2;
			gradientBrush = new LinearGradientBrush(outerRect, color1, color2, 90f) {
				GammaCorrection = true,
				WrapMode = WrapMode.TileFlipXY
			};
			outerRect.Height += 2;
			// The fill, inset 2 px on each side, is scaled by the value: a 200 px wide control
			// gives 196 px, and a value of 0.25 fills 49.
			outerRect.Width = (int)(outerRect.Width * GetValue());
			e.Graphics.FillRectangle(gradientBrush, outerRect);
			gradientBrush.Dispose();

			var s = GetLabelFormatter() == null ? FormatDefaultLabel(GetValue()) : GetLabelFormatter()(GetValue());
			var rect = ClientRectangle;
			if (GetShowLabel())
				TextRenderer.DrawText(e.Graphics, s, Font, rect, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
		}
		catch (Exception) {}
	}
	private static string FormatDefaultLabel(double p) {
		// Rounds to two places before scaling, so 0.5 shows as "50%".
		var s = string.Format("{0}%", Math.Round(p, 2) * 100);
		return s;
	}

	private void onMouseDown(object sender, MouseEventArgs e) {
		dragging = true;
		// A press at x 50 on a 200 wide control sets 0.25.
		SetValue(e.X / (double)Bounds.Width);
		RaiseValueChanged(GetValue());

		Invalidate();
	}
	private void onMouseMove(object sender, MouseEventArgs e) {
		if(!dragging) {
			return;
		}
		var tmp = e.X / (double)Bounds.Width;
		// Clamped because a drag can carry the cursor past either edge.
		if(tmp < 0) {
			tmp = 0;
		}
		else if(tmp > 1) {
			tmp = 1;
		}
		SetValue(tmp);
		RaiseValueChanged(GetValue());
		Invalidate();
	}
	private void onMouseUp(object sender, MouseEventArgs e) {
		dragging = false;
		// Raised once more on release with the final value.
		RaiseValueChanged(GetValue());
	}
	private void RaiseValueChanged(double val) {
		var handler = valueChanged;
		if(handler != null) {
			handler(val);
		}
	}
}
