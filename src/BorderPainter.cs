using System.Drawing;
using System.Drawing.Drawing2D;

// ReSharper disable once CheckNamespace
internal static class BorderPainter
{
    /// <summary>
    ///     Fills the box, then draws its border inside it
    /// </summary>
    public static void DrawBorderedBox(Graphics graphics, Rectangle box, Color border, double width, Color fill)
    {
        using (var brush = new SolidBrush(fill))
            graphics.FillRectangle(brush, box);
        DrawBorder(graphics, box, border, width);
    }

    /// <summary>
    ///     Fills the box with a vertical gradient, then draws its border inside it
    /// </summary>
    public static void DrawBorderedBox(Graphics graphics, Rectangle box, Color border, double width, Color fillTop, Color fillBottom)
    {
        using (var brush = new LinearGradientBrush(box, fillTop, fillBottom, LinearGradientMode.Vertical))
            graphics.FillRectangle(brush, box);
        DrawBorder(graphics, box, border, width);
    }

    private static void DrawBorder(Graphics graphics, Rectangle box, Color border, double width)
    {
        using (var pen = new Pen(border, (float)width) { Alignment = PenAlignment.Inset })
            graphics.DrawRectangle(pen, box.X, box.Y, box.Width - 1, box.Height - 1);
    }
}
