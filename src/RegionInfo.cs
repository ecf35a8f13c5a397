/*
 * Holds one region as public fields: a point list, two rectangles and a label. Points is null
 * until assigned.
 */
using System.Collections.Generic;
using System.Drawing;

// ReSharper disable once CheckNamespace

internal sealed class RegionInfo
{
    #region Public Fields

    public List<Point> Points;
    public Rectangle Bounds;
    public string Label;
    public Rectangle Area;

    #endregion Public Fields

    #region Public Constructors
    public RegionInfo()
    { }
    #endregion Public Constructors
}
