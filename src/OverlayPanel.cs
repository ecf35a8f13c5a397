/*
 * Shows a dimmed snapshot of the panel in place of its live child controls. ShowOverlay takes a
 * snapshot, darkens it with a semi-transparent fill, hides every child and repaints, so OnPaint
 * draws the stored bitmap. HideOverlay shows the children again and clears the flag, and the stale
 * bitmap is kept until the next capture replaces it. Both calls do nothing when the overlay is
 * already in the state they set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

// ReSharper disable once CheckNamespace

internal sealed class OverlayPanel : Panel
{
    #region private fields/properties/events

    private Bitmap overlayImage;
    private bool overlayActive;
    /// <summary>
    /// Alpha 164 out of 255 covers the snapshot with about 64 percent of the dark gray fill.
    /// </summary>
    private byte overlayAlpha = 164;
    private Color overlayColor = Color.FromArgb(30, 30, 30);
    /// <summary>
    /// Read once when the type is initialized, so later resolution changes are not seen.
    /// </summary>
    private static int screenWidth = SystemInformation.PrimaryMonitorSize.Width;

    #endregion

    #region Constructors

    public OverlayPanel() { }

    #endregion

    #region Methods

    internal bool IsOverlayActive()
    {
        var result = this.overlayActive;
        return result;
    }

    private void SetOverlayActive(bool value)
    {
        this.overlayActive = value;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (this.IsOverlayActive() && null != this.overlayImage)
        {
            e.Graphics.DrawImage(this.overlayImage, 0, 0);
        }
    }

    #endregion

    #region public Methods

    public void ShowOverlay()
    {
        if (!this.IsOverlayActive())
        {
            // The snapshot is taken before the children are hidden so that they appear dimmed in
            // the image.
            this.CaptureOverlay();

            this.HideChildControls();

            this.SetOverlayActive(true);
            Invalidate();
        }
    }

    public void HideOverlay()
    {
        if (this.IsOverlayActive())
        {
            this.ShowChildControls();
            this.SetOverlayActive(false);
            Invalidate();
        }
    }

    private void HideChildControls()
    {
        foreach (Control current in Controls)
        {
            current.Visible = false;
        }
    }

    private void ShowChildControls()
    {
        foreach (Control current in Controls)
        {
            current.Visible = true;
        }
    }

    /// <summary>
    /// The bitmap is at least as wide as the primary monitor. Example: an 800-pixel panel on a
    /// 1920-pixel screen gives a 1920-pixel bitmap whose 1120 extra columns are filled with the
    /// color of pixel (1,1) before the dark fill covers everything.
    /// </summary>
    private void CaptureOverlay()
    {
        var rect = ClientRectangle;
        rect.Width = Math.Max(rect.Width, screenWidth);
        var rectangle = RectangleToScreen(rect);
        var bitmap = new Bitmap(rectangle.Width, rectangle.Height);

        var solidBrush = new SolidBrush(Color.FromArgb(this.overlayAlpha, this.overlayColor));
        DrawToBitmap(bitmap, ClientRectangle);
        var graphics = Graphics.FromImage(bitmap);
        var marginWidth = screenWidth - ClientRectangle.Width;
        if (marginWidth > 0)
        {
            using (var marginBrush = new SolidBrush(bitmap.GetPixel(1, 1)))
                graphics.FillRectangle(marginBrush, new Rectangle(ClientRectangle.Width - 1, 1, marginWidth, rect.Height - 2));
        }
        graphics.FillRectangle(solidBrush, 0, 0, rectangle.Width, rectangle.Height);

        solidBrush.Dispose();
        graphics.Dispose();

        // The previous snapshot is disposed before it is replaced.
        this.overlayImage?.Dispose();
        this.overlayImage = bitmap;
    }
    #endregion
}
