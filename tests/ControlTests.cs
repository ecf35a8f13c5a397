/*
 * Shows themed WinForms controls and calls their protected event methods by name through Raise,
 * then checks the result: row copy, paste and duplication in grids, keyboard row reordering,
 * slider mouse input and painting, tree selection, tab selection and hover, the scroll host with
 * and without a hosted panel, the overlay, and a disabled button's text colour. Every grid shares
 * the static copiedRows list, so the copy test clears it before checking. The object Show returns
 * is disposed at the end of each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

/// <summary>
/// The themed controls on a form under Xvfb, driven through their own event handlers.
/// </summary>
public class ControlTests
{
    /// <summary>
    /// Two unrelated tag types, so the paste test can filter copied rows by the type of their tag.
    /// </summary>
    public class Preset
    {
        public string Name { get; set; }
    }

    public class Schedule
    {
        public int Hour { get; set; }
    }

    /// <summary>
    /// Builds a grid with one Name column and one row per given name, in the given order.
    /// </summary>
    private static ThemedGridView Grid(params string[] names)
    {
        var grid = new ThemedGridView { Size = new Size(180, 150) };
        grid.Columns.Add("name", "Name");
        foreach (var name in names)
            grid.Rows.Add(name);
        return grid;
    }

    /// <summary>
    /// Joins the first cell of every row, so a result such as abcd reads as the current row order.
    /// </summary>
    private static string Order(DataGridView grid) =>
        string.Concat(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

    /// <summary>
    /// Clears the selection first so only the given row indexes end up selected.
    /// </summary>
    private static void Select(DataGridView grid, params int[] rows)
    {
        grid.ClearSelection();
        foreach (var row in rows)
            grid.Rows[row].Selected = true;
    }

    [Fact]
    public void GridRowsAreCopiedPastedAndDuplicatedWithTheirTags()
    {
        var source = Grid("a", "b", "c");
        var target = Grid();
        target.Location = new Point(200, 0);
        using (Show(source, target))
        {
            source.Rows[0].Tag = new Preset { Name = "first" };
            source.Rows[1].Tag = new Schedule { Hour = 6 };
            Select(source, 0, 1);
            // Ctrl+C copies nothing until copying is enabled on the source grid; once it is, both
            // selected rows are copied.
            ThemedGridView.copiedRows.Clear();
            var copy = new KeyEventArgs(Keys.Control | Keys.C);
            Raise(source, "OnKeyDown", copy);
            Assert.Empty(ThemedGridView.copiedRows);

            source.SetCopyEnabled(true);
            Raise(source, "OnKeyDown", copy);
            Assert.Equal(2, ThemedGridView.copiedRows.Count);

            // Pasting into a grid whose copying is off gives no indexes; with a type list only
            // rows whose tag has one of those types are pasted, here the Schedule row at index 0.
            Assert.Empty(target.PasteCopiedRows(null));
            target.SetCopyEnabled(true);
            Assert.Equal(new[] { 0 }, target.PasteCopiedRows(new List<Type> { typeof(Schedule) }));
            Assert.Equal(6, ((Schedule)target.Rows[0].Tag).Hour);
            // A null list pastes both copied rows, so the target holds a, b and the earlier b, and
            // each pasted tag is an object apart from the others and from the source's.
            Assert.Equal(2, target.PasteCopiedRows(null).Count);
            var schedules = target.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<Schedule>().ToArray();
            Assert.Equal(2, schedules.Length);
            Assert.NotSame(schedules[0], schedules[1]);
            Assert.Equal("abb", string.Concat(Order(target).OrderBy(c => c)));
            var pasted = target.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<Preset>().Single();
            Assert.Equal("first", pasted.Name);
            Assert.NotSame(source.Rows[0].Tag, pasted);

            Select(source, 0);
            // Duplicating row 0 appends its copy at index 3, giving abca, with a tag that has the
            // same Name but is a different object.
            Assert.Equal(new[] { 3 }, source.DuplicateSelectedRows());
            Assert.Equal("abca", Order(source));
            var duplicate = (Preset)source.Rows[3].Tag;
            Assert.Equal("first", duplicate.Name);
            Assert.NotSame(source.Rows[0].Tag, duplicate);
        }
    }

    [Fact]
    public void ArrowKeysReorderRowsOnlyWhenReorderIsOnAndStopAtTheEnds()
    {
        var grid = Grid("a", "b", "c", "d");
        using (Show(grid))
        {
            // Counts the invoke handler's calls, which the test expects once per row actually
            // moved.
            var moves = 0;
            grid.AddInvokeHandler(() => moves++);
            grid.CurrentCell = grid.Rows[2].Cells[0];
            // With reorder off, Up on row 2 leaves the order as it was.
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal("abcd", Order(grid));

            grid.SetReorderEnabled(true);
            grid.CurrentCell = grid.Rows[2].Cells[0];
            // Up on row 2 swaps c with b to give acbd; Down on row 1 then swaps them back to abcd.
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Up));
            Assert.Equal("acbd", Order(grid));
            Assert.Equal(1, moves);

            grid.CurrentCell = grid.Rows[1].Cells[0];
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal("abcd", Order(grid));
            Assert.Equal(2, moves);

            // Up on the first row and Down on the last change nothing and do not call the handler.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Up));
            grid.CurrentCell = grid.Rows[3].Cells[0];
            Raise(grid, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.Equal("abcd", Order(grid));
            Assert.Equal(2, moves);
        }
    }

    [Fact]
    public void SliderFollowsTheMouseOnlyWhenInteractive()
    {
        var slider = new SliderControl { Size = new Size(200, 20) };
        using (Show(slider))
        {
            var seen = new List<double>();
            Action<double> listener = seen.Add;
            slider.AddValueChanged(listener);
            // Not interactive: a press at x 50 leaves the value at 0.5, where 50 of 200 would give
            // 0.25, and no listener is called.
            Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 5, 0));
            Assert.Equal(0.5, slider.GetValue());
            Assert.Empty(seen);

            slider.SetInteractive(true);
            // Once interactive, x 50 of 200 gives 0.25, x -30 clamps to 0, x 300 clamps to 1, and
            // the release at 300 reports 1 again, so each event reports a value even when it
            // repeats.
            Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 5, 0));
            Raise(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -30, 5, 0));
            Raise(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, 5, 0));
            Raise(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, 5, 0));
            Assert.Equal(new[] { 0.25, 0, 1, 1 }, seen);

            // After the listener is removed, a press at x 100 sets 0.5 without adding to the four
            // values seen.
            slider.RemoveValueChanged(listener);
            Raise(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 5, 0));
            Assert.Equal(0.5, slider.GetValue());
            Assert.Equal(4, seen.Count);
        }
    }

    [Fact]
    public void SliderRepaintsOnANewValueAndDrawsItsLabelOnlyWhenShown()
    {
        var slider = new SliderControl { Size = new Size(200, 20), BackColor = Color.Black, ForeColor = Color.White };
        using (Show(slider))
        {
            var invalidated = false;
            slider.Invalidated += (sender, e) => invalidated = true;
            // A new value invalidates the control so it repaints.
            slider.SetValue(0);
            Assert.True(invalidated);

            // Reports whether any pixel inside a 3-pixel margin differs from the black background;
            // the test takes that as the white label being drawn.
            Func<bool> labelDrawn = () =>
            {
                var bitmap = new Bitmap(200, 20);
                slider.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 20));
                for (var x = 3; x < 197; x++)
                for (var y = 3; y < 17; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() != Color.Black.ToArgb())
                        return true;
                return false;
            };
            slider.SetShowLabel(true);
            Assert.True(labelDrawn());
            slider.SetShowLabel(false);
            Assert.False(labelDrawn());
        }
    }

    [Fact]
    public void SelectingADeepNodeExpandsItAndItsAncestors()
    {
        // Node sits two levels deep and has a child, so selecting it must expand root, branch and
        // node itself.
        var tree = new HighlightTreeView { Size = new Size(200, 200) };
        var root = tree.Nodes.Add("root");
        var branch = root.Nodes.Add("branch");
        var node = branch.Nodes.Add("node");
        node.Nodes.Add("leaf");
        using (Show(tree))
        {
            tree.SelectedNode = node;
            Assert.True(root.IsExpanded);
            Assert.True(branch.IsExpanded);
            Assert.True(node.IsExpanded);
        }
    }

    [Fact]
    public void ADisabledTabCannotBeSelectedAndTheHoveredTabCanBeRemoved()
    {
        var tabs = new CustomTabControl { Size = new Size(300, 200) };
        var disabled = new TabPage("off") { Enabled = false };
        var enabled = new TabPage("on");
        tabs.TabPages.AddRange(new[] { new TabPage("first"), disabled, enabled });
        using (Show(tabs))
        {
            // Selecting the disabled tab leaves index 0 selected, while the enabled tab is taken.
            tabs.SelectedTab = disabled;
            Assert.Equal(0, tabs.SelectedIndex);
            tabs.SelectedTab = enabled;
            Assert.Same(enabled, tabs.SelectedTab);

            // Puts the real cursor over the middle of the last tab and raises a mouse move so that
            // tab is hovered; the move after the tab is removed must not throw.
            var last = tabs.GetTabRect(2);
            Cursor.Position = tabs.PointToScreen(new Point(last.X + last.Width / 2, last.Y + last.Height / 2));
            Raise(tabs, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
            tabs.TabPages.Remove(enabled);
            Raise(tabs, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        }
    }

    [Fact]
    public void ScrollHostClampsPagesScrollsAndMovesAHostedPanel()
    {
        var bar = new ScrollHost { Size = new Size(16, 200) };
        var content = new Panel { Size = new Size(150, 500) };
        var panel = new Panel { Location = new Point(50, 0), Size = new Size(170, 100) };
        panel.Controls.Add(content);
        var panelBar = new ScrollHost { Location = new Point(230, 0), Size = new Size(16, 100) };
        using (Show(bar, panel, panelBar))
        {
            // With a maximum of 1000 and a viewport of 100, a position past the maximum clamps to
            // 1000 and a negative one to 0.
            bar.SetMaximum(1000);
            bar.SetViewportSize(100);
            bar.SetPosition(5000);
            Assert.Equal(1000, bar.GetPosition());
            bar.SetPosition(-5);
            Assert.Equal(0, bar.GetPosition());

            // Below the thumb pages down by the viewport, above it pages up.
            Cursor.Position = bar.PointToScreen(new Point(8, 150));
            Raise(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, 150, 0));
            // From 0, a click below the thumb moves the position by the viewport of 100, and a
            // click near the top brings it back to 0.
            Assert.Equal(100, bar.GetPosition());
            Cursor.Position = bar.PointToScreen(new Point(8, 5));
            Raise(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, 5, 0));
            Assert.Equal(0, bar.GetPosition());

            // Hosting the panel makes the bar take its maximum from the panel's preferred height
            // and its viewport from the panel's client height; one wheel notch down, delta -120,
            // moves the position to 80.
            panelBar.SetHostedControl(panel);
            Raise(panel, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
            Assert.Equal(80, panelBar.GetPosition());
            Assert.Equal(panel.PreferredSize.Height, panelBar.GetMaximum());
            Assert.Equal(panel.ClientSize.Height, panelBar.GetEffectiveViewportSize());
            // Mono moves a panel's content only while its AutoScroll is on, which the host turns
            // off to hide the panel's own bar; Windows moves it all the same.
            if (Type.GetType("Mono.Runtime") == null)
            {
                // The panel's offset is the bar position as a fraction of the maximum times the
                // scrollable range, negated as AutoScrollPosition is; e.g. a maximum of 500 and a
                // client height of 100 give 80 / 500 * 400 = 64, so -64.
                var range = panelBar.GetMaximum() - panel.ClientSize.Height;
                Assert.Equal(-(int)Math.Round(80.0 / panelBar.GetMaximum() * range), panel.AutoScrollPosition.Y);
            }
        }
    }

    [Fact]
    public void OverlayHidesTheChildrenUntilItIsHidden()
    {
        var overlay = new OverlayPanel { Size = new Size(200, 100) };
        var child = new Button { Text = "child" };
        overlay.Controls.Add(child);
        using (Show(overlay))
        {
            // ShowOverlay hides the panel's children and HideOverlay shows them again.
            overlay.ShowOverlay();
            Assert.False(child.Visible);
            overlay.HideOverlay();
            Assert.True(child.Visible);
        }
    }

    [Fact]
    public void ADisabledButtonPaintsItsTextInTheFixedGrey()
    {
        var button = new FlatButton2 { Size = new Size(100, 30), Text = "Start", ForeColor = Color.Red };
        using (Show(button))
        {
            // Collects every pixel of the button that differs from its background colour, that is,
            // whatever the button draws.
            Func<Color[]> paint = () =>
            {
                var bitmap = new Bitmap(100, 30);
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 30));
                var pixels = new List<Color>();
                for (var x = 0; x < 100; x++)
                for (var y = 0; y < 30; y++)
                    pixels.Add(bitmap.GetPixel(x, y));
                return pixels.Where(p => p.ToArgb() != button.BackColor.ToArgb()).ToArray();
            };
            // Enabled, some drawn pixel is clearly red from the red ForeColor; disabled, pixels
            // are still drawn but none leans toward red, so the ForeColor is not used.
            Assert.Contains(paint(), p => p.R > p.G + 60);

            button.Enabled = false;
            var disabled = paint();
            Assert.NotEmpty(disabled);
            Assert.DoesNotContain(disabled, p => p.R > p.G + 10);
        }
    }
}
