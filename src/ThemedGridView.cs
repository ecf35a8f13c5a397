/*
 * A dark-themed DataGridView that paints its own column dividers and border. It adds keyboard row
 * copying and reordering, each behind its own flag. Ctrl+C fills a static clipboard shared by
 * every instance with cell values and JSON deep copies of row tags; PasteCopiedRows appends those
 * rows, optionally filtered by tag type. Up and Down swap rows and then raise the selection
 * handlers, which are added and removed without locks. Scrolling, resizing and enable changes all
 * force a repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CoC_Bot;
using CoC_Bot.Internals;
using Newtonsoft.Json;
using Shared;

internal sealed class ThemedGridView : DataGridView
{
    /// <summary>
    /// Static, so rows copied in one grid can be pasted into another; each entry pairs the cell
    /// values with a deep-copied tag.
    /// </summary>
    internal static List<Tuple<List<object>, object>> copiedRows = new List<Tuple<List<object>, object>>();
    internal static Color rowBackColor = Color.FromArgb(44, 44, 50);
    private readonly Pen _mBorderPen;
    /// <summary>
    /// _HandlePaint calls OnPaint, which raises Paint again; this flag makes that nested call
    /// return at once.
    /// </summary>
    private bool _mIsPainting;
    private Action _mSelectionChanged;
    private bool rowEditMode;
    private bool rowMoveMode;

    public ThemedGridView()
    {
        _mBorderPen = new Pen(Color.FromArgb(70, 70, 70));

        DoubleBuffered = true;

        AllowUserToAddRows = false;
        AllowUserToResizeColumns = false;
        AllowUserToResizeRows = false;

        BackgroundColor = Color.FromArgb(35, 35, 38);

        BorderStyle = BorderStyle.FixedSingle;

        ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;

        var dataGridViewCellStyle2 = new DataGridViewCellStyle
                                       {
                                           Alignment = DataGridViewContentAlignment.MiddleLeft,
                                           BackColor = Color.FromArgb(60, 60, 64),
                                           Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                                           ForeColor = Color.Silver,
                                           SelectionBackColor = SystemColors.Highlight,
                                           SelectionForeColor = SystemColors.HighlightText,
                                           WrapMode = DataGridViewTriState.True
                                       };
        EnabledChanged += _HandleEnabledChanged;
        ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
        ColumnHeadersHeight = 20;
        RowTemplate.Height = 18;
        EnableHeadersVisualStyles = false;
        GridColor = Color.FromArgb(60, 60, 64);
        RowHeadersVisible = false;
        RowTemplate.DefaultCellStyle.BackColor = rowBackColor;
        RowTemplate.DefaultCellStyle.ForeColor = Color.Silver;
        SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        // Selection color is the background blended 20% of the way toward white.
        RowTemplate.DefaultCellStyle.SelectionBackColor = ColorExtension.Lerp(BackgroundColor, Color.White, 0.2);

        Paint += _HandlePaint;

        Scroll += _HandleScrolled;
        Resize += _HandleResized;
        VisibleChanged += _HandleVisibleChanged;
        KeyDown += _HandleKeyDown;
    }

    public bool IsCopyEnabled()
    {
        return rowEditMode;
    }

    public void SetCopyEnabled(bool value)
    {
        rowEditMode = value;
    }

    public bool IsReorderEnabled()
    {
        return rowMoveMode;
    }

    public void SetReorderEnabled(bool value)
    {
        rowMoveMode = value;
    }

    /// <summary>
    /// Combines against a snapshot and retries if another thread swapped the delegate in between,
    /// so no concurrent add or remove is lost.
    /// </summary>
    internal void AddInvokeHandler(Action action)
    {
        Action previous;
        Action latest = _mSelectionChanged;
        do
        {
            previous = latest;
            Action next = (Action)Delegate.Combine(previous, action);
            latest = Interlocked.CompareExchange(ref _mSelectionChanged, next, previous);
        }
        while (latest != previous);
    }

    internal void RemoveInvokeHandler(Action action)
    {
        Action previous;
        Action latest = _mSelectionChanged;
        do
        {
            previous = latest;
            var next = (Action)Delegate.Remove(previous, action);
            latest = Interlocked.CompareExchange(ref _mSelectionChanged, next, previous);
        }
        while (latest != previous);
    }

    /// <summary>
    /// Reads the field into a local first, so a concurrent removal cannot null it between the check
    /// and the call.
    /// </summary>
    private void SelectionChanged()
    {
        Action eh = _mSelectionChanged;
        if (eh != null)
            eh();
    }

    /// <summary>
    /// Ctrl+C is handled whatever the move mode is; arrow keys only act when reordering is enabled.
    /// </summary>
    private void _HandleKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.C)
            CopyPresetData();

        // move mode
        if (IsReorderEnabled())
        {
            if (e.KeyCode == Keys.Up)
                MoveSelectedRowsUp();
            else if (e.KeyCode == Keys.Down)
                MoveSelectedRowsDown();
        }
    }

    /// <summary>
    /// Only the first selected row counts. The row above is removed and reinserted at the selected
    /// row's old index. For example, with row 3 selected, row 2 is removed, the selected row drops
    /// to 2 and the old row 2 goes back in at 3.
    /// </summary>
    private void MoveSelectedRowsUp()
    {
        if (!IsReorderEnabled() || SelectedRows.Count <= 0) return;
        int rowIndex = SelectedRows[0].Index;
        if (rowIndex == 0) return;
        DataGridViewRow row = Rows[rowIndex - 1];
        Rows.Remove(row);
        row.Frozen = false;
        Rows.Insert(rowIndex, row);
        row.Selected = true;
        // Makes the first visible cell current, because a hidden cell cannot be made current.
        foreach (DataGridViewCell cell in row.Cells)
        {
            if (!cell.Visible) continue;
            CurrentCell = cell;
            break;
        }
        SelectionChanged();
    }

    /// <summary>
    /// Mirror of the upward move. With row 3 selected, row 4 is removed and reinserted at 3,
    /// pushing the selected row down to 4; the last row stays put.
    /// </summary>
    private void MoveSelectedRowsDown()
    {
        if (!IsReorderEnabled() || SelectedRows.Count <= 0) return;
        int rowIndex = SelectedRows[0].Index;
        if (rowIndex == Rows.Count - 1) return;
        DataGridViewRow row = Rows[rowIndex + 1];
        Rows.Remove(row);
        row.Frozen = false;
        Rows.Insert(rowIndex, row);
        row.Selected = true;
        foreach (DataGridViewCell cell in row.Cells)
        {
            if (!cell.Visible) continue;
            CurrentCell = cell;
            break;
        }
        SelectionChanged();
    }

    /// <summary>
    /// Changes only the row template, so it affects rows created from the template after this call.
    /// </summary>
    internal void ResetSelectionColor()
    {
        // force back-color
        RowTemplate.DefaultCellStyle.SelectionBackColor = BackgroundColor;
    }

    private void _HandlePaint(object sender, PaintEventArgs e)
    {
        if (_mIsPainting)
            return;

        _mIsPainting = true;
        OnPaint(e);

        _mIsPainting = false;

        if (ColumnHeadersVisible)
        {
            // Dividers are drawn after the default paint, at the running sum of visible column
            // widths less the horizontal scroll; widths 50 and 80 give lines at x = 50 and x = 130.
            int height = ColumnHeadersHeight - 1;
            int x = -HorizontalScrollingOffset;
            for (int i = 0; i < Columns.Count; i++)
            {
                if (!Columns[i].Visible) continue;
                // Divider
                x += Columns[i].Width;
                e.Graphics.DrawLine(_mBorderPen, x, 1, x, height);
            }
        }

        // Drawn last so the border sits over the cells and dividers.
        BorderPainter.DrawBorderedBox(e.Graphics, ClientRectangle, Color.FromArgb(70, 70, 75), 0.8, Color.Transparent);
    }

    /// <summary>
    /// Appends a copy of each selected row at the end of the grid. Rows with a null tag are kept
    /// but left out of the returned index list. A row whose tag fails the JSON round trip is
    /// removed again.
    /// </summary>
    internal List<int> DuplicateSelectedRows()
    {
        List<int> copiedRows = new List<int>();
        foreach (DataGridViewRow row in SelectedRows)
        {
            // copy each rows
            int newIndex = Rows.Add(1);
            for (int i = 0; i < row.Cells.Count; i++)
                Rows[newIndex].Cells[i].Value = row.Cells[i].Value;
            // deep copies of this row's tag as well
            object rowTag = row.Tag;
            if (rowTag == null)
                continue;
            try
            {
                // TypeNameHandling.All writes type names into the JSON, so nested objects come
                // back as their concrete types.
                var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
                string serialized = JsonConvert.SerializeObject(rowTag, settings);
                Rows[newIndex].Tag = JsonConvert.DeserializeObject(serialized, rowTag.GetType(), settings);
                copiedRows.Add(newIndex);
            }
            catch
            {
                // row tag copy failed remove matching copied row
                Rows.RemoveAt(newIndex);
            }
        }
        return copiedRows;
    }

    /// <summary>
    /// Clears the shared clipboard first, so copying with nothing selected empties it. A row whose
    /// tag fails the round trip is skipped; a null tag is stored as null.
    /// </summary>
    private void CopyPresetData()
    {
        if (!IsCopyEnabled()) return;
        copiedRows.Clear();
        // copy
        foreach (DataGridViewRow row in SelectedRows)
        {
            // copy each rows
            var values = new List<object>();
            for (int i = 0; i < row.Cells.Count; i++)
                values.Add(row.Cells[i].Value);
            // deep copies of this row's tag as well
            object rowTag = row.Tag;
            if (rowTag != null)
            {
                try
                {
                    var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
                    string serialized = JsonConvert.SerializeObject(rowTag, settings);
                    rowTag = JsonConvert.DeserializeObject(serialized, rowTag.GetType(), settings);
                }
                catch
                {
                    continue;
                }
            }
            copiedRows.Add(new Tuple<List<object>, object>(values, rowTag));
        }
    }

    /// <summary>
    /// Returns an empty list when copying is disabled or the clipboard is empty. With a filter
    /// list, a row is skipped when its tag matches none of the types; this also skips rows with a
    /// null tag, since IsInstanceOfType is false for null.
    /// </summary>
    internal List<int> PasteCopiedRows(List<Type> extraFilterTypes)
    {
        var pastedRows = new List<int>();
        if (!IsCopyEnabled()) return pastedRows;
        if (copiedRows.Count == 0) return pastedRows;
        // paste in same order
        foreach (var rowData in copiedRows)
        {
            // check filtering
            if (extraFilterTypes != null && !extraFilterTypes.Any(t => t.IsInstanceOfType(rowData.Item2))) continue;
            int newIndex = Rows.Add(1);
            for (int i = 0; i < rowData.Item1.Count; i++)
                Rows[newIndex].Cells[i].Value = rowData.Item1[i];
            // Each paste gets its own deep copy, so pasted rows never share one tag object.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All };
            Rows[newIndex].Tag = rowData.Item2 == null ? null : JsonConvert.DeserializeObject(JsonConvert.SerializeObject(rowData.Item2, settings), rowData.Item2.GetType(), settings);
            pastedRows.Add(newIndex);
        }
        return pastedRows;
    }

    /// <summary>
    /// Header text turns dim gray while the grid is disabled and silver when it is enabled.
    /// </summary>
    private void _HandleEnabledChanged(object sender, EventArgs e)
    {
        Color badColor = Enabled ? Color.Silver : Color.DimGray;
        foreach (DataGridViewColumn c in Columns)
            c.HeaderCell.Style.ForeColor = badColor;
        Invalidate();
    }

    private void _HandleScrolled(object sender, ScrollEventArgs e)
    {
        Invalidate();
    }

    private void _HandleResized(object sender, EventArgs e)
    {
        Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            _mBorderPen.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Reapplies the single border whenever visibility changes and ignores any exception from doing
    /// so.
    /// </summary>
    private void _HandleVisibleChanged(object sender, EventArgs e)
    {
        try
        {
            BorderStyle = BorderStyle.FixedSingle;
        }
        catch
        {
        }
    }
}
