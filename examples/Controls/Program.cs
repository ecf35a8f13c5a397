/*
 * Builds one dark demo window that holds each themed control, wires each to a label or button that
 * exercises it, and runs the window until it closes. Grid rows carry a Preset in their Tag, and
 * both scroll hosts are attached in the form's Load handler.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Opens one form with each of the program's themed controls.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Payload stored in a grid row's Tag, holding the same name as the row's cell.
    /// </summary>
    public class Preset
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Windows Forms needs its UI thread in a single-threaded apartment.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        // Must run before any control is created for the visual styles to apply.
        Application.EnableVisualStyles();
        var form = new Form { Text = "Controls", ClientSize = new Size(810, 500), BackColor = Color.FromArgb(35, 35, 38), ForeColor = Color.Silver };

        var tabs = new CustomTabControl { Location = new Point(10, 10), Size = new Size(490, 120) };
        tabs.TabPages.AddRange(new[] { new TabPage("General"), new TabPage("Attack"), new TabPage("Disabled") { Enabled = false } });

        var flatButton = new FlatButton2 { Location = new Point(10, 140), Size = new Size(120, 30), Text = "Flat button" };

        var sliderLabel = new Label { Location = new Point(400, 148), AutoSize = true, Text = "Slider: 50%" };
        var slider = new SliderControl { Location = new Point(140, 145), Size = new Size(250, 20) };
        slider.SetInteractive(true);
        // The callback's value is scaled by 100 and rounded, so 0.5 gives "Slider: 50%", the
        // label's starting text; Math.Round rounds halves to even, so 0.125 gives 12%.
        slider.AddValueChanged(value => sliderLabel.Text = "Slider: " + Math.Round(value * 100) + "%");

        var tree = new HighlightTreeView { Location = new Point(10, 180), Size = new Size(180, 180), BackColor = Color.FromArgb(44, 44, 50), ForeColor = Color.Silver };
        tree.Nodes.Add(new TreeNode("Village", new[] { new TreeNode("Army", new[] { new TreeNode("Troops"), new TreeNode("Spells") }), new TreeNode("Clan") }));
        tree.Nodes.Add(new TreeNode("Attack", new[] { new TreeNode("Dead bases") }));

        var grid = new ThemedGridView { Location = new Point(200, 180), Size = new Size(300, 140) };
        grid.Columns.Add("name", "Preset");
        // Rows.Add returns the new row's index, which is used to tag that same row with its
        // Preset.
        foreach (var name in new[] { "Farming", "Trophies", "Clan war" })
            grid.Rows[grid.Rows.Add(name)].Tag = new Preset { Name = name };
        grid.SetCopyEnabled(true);
        grid.SetReorderEnabled(true);
        var paste = new FlatButton2 { Location = new Point(200, 330), Size = new Size(140, 30), Text = "Paste copied rows" };
        paste.Click += (sender, e) => grid.PasteCopiedRows(null);
        var duplicate = new FlatButton2 { Location = new Point(350, 330), Size = new Size(150, 30), Text = "Duplicate selected" };
        duplicate.Click += (sender, e) => grid.DuplicateSelectedRows();

        var text = new RichTextBox { Location = new Point(520, 10), Size = new Size(260, 150), Text = string.Join("\n", Enumerable.Range(1, 60).Select(i => "Log line " + i)) };
        // Starts 2 pixels right of the text box, which ends at x = 780.
        var textBar = new ScrollHost { Location = new Point(782, 10), Size = new Size(16, 150) };

        var panel = new Panel { Location = new Point(520, 180), Size = new Size(260, 180), BackColor = Color.FromArgb(44, 44, 50) };
        var content = new Panel { Size = new Size(240, 600) };
        // Label i sits at y = 10 + 30i, so the twentieth is at 580, inside the 600-pixel content
        // but far below the 180-pixel panel that holds it.
        for (var i = 0; i < 20; i++)
            content.Controls.Add(new Label { Location = new Point(10, 10 + i * 30), AutoSize = true, Text = "Setting " + (i + 1) });
        panel.Controls.Add(content);
        var panelBar = new ScrollHost { Location = new Point(782, 180), Size = new Size(16, 180) };

        var overlay = new OverlayPanel { Location = new Point(10, 380), Size = new Size(490, 100), BackColor = Color.FromArgb(60, 60, 64) };
        overlay.Controls.Add(new Label { Location = new Point(10, 10), AutoSize = true, Text = "Under the overlay" });
        overlay.Controls.Add(new CheckBox { Location = new Point(10, 40), AutoSize = true, Text = "An option" });
        var toggle = new FlatButton2 { Location = new Point(520, 380), Size = new Size(160, 30), Text = "Show or hide overlay" };
        toggle.Click += (sender, e) =>
        {
            if (overlay.IsOverlayActive()) overlay.HideOverlay();
            else overlay.ShowOverlay();
        };

        form.Controls.AddRange(new Control[] { tabs, flatButton, slider, sliderLabel, tree, grid, paste, duplicate, text, textBar, panel, panelBar, overlay, toggle });
        // Load is raised once, before the form is first shown, when the text box and panel are
        // already children of the form.
        form.Load += (sender, e) =>
        {
            textBar.SetHostedControl(text);
            panelBar.SetHostedControl(panel);
        };
        // Blocks, running the message loop on this thread, until the form closes.
        Application.Run(form);
    }
}
