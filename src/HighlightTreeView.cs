/*
 * Owner-draws tree nodes, giving selected or marked nodes a full-width highlight row and the row
 * under the cursor a hover style, and expands a newly selected node together with its ancestors.
 * The DrawNode handler has effect only when DrawMode is an owner-draw mode. Mouse movement and
 * leaving invalidate the whole control so the hover row is redrawn. SetHighlightColor builds the
 * brushes from the highlight colour and BackColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal sealed class HighlightTreeView : TreeView
{
	internal bool IsUpdatingSelection;

	private Brush backgroundBrush;

	private Brush highlightBrush;

	private Color highlightColor;

	private bool isSelecting;

	private TreeNode lastSelectedNode;

	private List<TreeNode> trackedNodes;

	public HighlightTreeView()
	{
		// A fresh placeholder node, so the first real selection never matches it and is always
		// processed.
		this.lastSelectedNode = new TreeNode();
		this.trackedNodes = new List<TreeNode>(3);
		this.SetHighlightColor(Color.Orange);
		base.DrawNode += this.HandleDrawNode;
		base.AfterSelect += this.HandleAfterSelect;
		base.MouseMove += this.HandleMouseMove;
		base.MouseLeave += this.HandleMouseLeave;
	}

	public Color GetHighlightColor()
	{
		Color color = this.highlightColor;
		return color;
	}

	/// <summary>
	/// Rebuilds both brushes; BackColor is captured here, so a later BackColor change shows only
	/// after this is called again.
	/// </summary>
	public void SetHighlightColor(Color color)
	{
		this.highlightColor = color;
		this.UpdateBrushes();
		this.Invalidate();
	}

	private void UpdateBrushes()
	{
		this.highlightBrush = new SolidBrush(this.GetHighlightColor());
		this.backgroundBrush = new SolidBrush(this.BackColor);
	}

	private void HandleDrawNode(object obj, DrawTreeNodeEventArgs drawTreeNodeEventArgs)
	{
		Rectangle bounds;
		if ((drawTreeNodeEventArgs.State & TreeNodeStates.Selected) == TreeNodeStates.Selected || (drawTreeNodeEventArgs.State & TreeNodeStates.Marked) == TreeNodeStates.Marked)
		{
			Graphics graphics = drawTreeNodeEventArgs.Graphics;
			Brush brush = this.highlightBrush;
			int num = 0;
			bounds = drawTreeNodeEventArgs.Node.Bounds;
			int num2 = bounds.Y;
			int width = base.Width;
			bounds = drawTreeNodeEventArgs.Node.Bounds;
			// The fill starts at x = 0 and spans the control's full width rather than the text
			// bounds, so the whole row is highlighted.
			graphics.FillRectangle(brush, new Rectangle(num, num2, width, bounds.Height));
			drawTreeNodeEventArgs.Graphics.DrawString(drawTreeNodeEventArgs.Node.Text, this.Font, Brushes.White, drawTreeNodeEventArgs.Node.Bounds);
		}
		else
		{
			Rectangle clientRectangle = base.ClientRectangle;
			Point point = base.PointToClient(Control.MousePosition);
			bounds = drawTreeNodeEventArgs.Bounds;
			// The hover test is strict on every side: the cursor must lie within the client width
			// and strictly between the node's top and bottom.
			bool hovered = point.X > clientRectangle.X && point.X < clientRectangle.X + clientRectangle.Width && point.Y < bounds.Bottom && point.Y > bounds.Top;
			if (!hovered)
			{
				drawTreeNodeEventArgs.Graphics.DrawString(drawTreeNodeEventArgs.Node.Text, this.Font, Brushes.White, drawTreeNodeEventArgs.Node.Bounds);
			}
			else
			{
				Graphics graphics2 = drawTreeNodeEventArgs.Graphics;
				Brush brush2 = this.backgroundBrush;
				int num5 = 0;
				bounds = drawTreeNodeEventArgs.Node.Bounds;
				int nodeTop = bounds.Y;
				int nodeWidth = base.Width;
				bounds = drawTreeNodeEventArgs.Node.Bounds;
				graphics2.FillRectangle(brush2, new Rectangle(num5, nodeTop, nodeWidth, bounds.Height));
				drawTreeNodeEventArgs.Graphics.DrawString(drawTreeNodeEventArgs.Node.Text, this.Font, Brushes.Silver, drawTreeNodeEventArgs.Node.Bounds);
			}
		}
	}

	protected override void OnHandleCreated(EventArgs eventArgs)
	{
		// This is sent before base handling on every handle creation, so it is applied again if
		// the handle is recreated.
		HighlightTreeView.SendMessage(base.Handle, 0x112C, (IntPtr)4, (IntPtr)4);
		base.OnHandleCreated(eventArgs);
	}

	[DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
	private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

	private void HandleAfterSelect(object obj, TreeViewEventArgs treeViewEventArgs)
	{
		// The flag blocks re-entry, since assigning SelectedNode below can raise AfterSelect again
		// while this handler runs.
		if (!this.isSelecting)
		{
			TreeNode node = treeViewEventArgs.Node;
			if (this.lastSelectedNode != node)
			{
				this.isSelecting = true;
				this.IsUpdatingSelection = true;
				TreeNode treeNode = node;
				if (!object.Equals(node, treeNode.TreeView.SelectedNode))
				{
					treeNode.TreeView.SelectedNode = node;
				}
				// Walks up from the node through every ancestor, expanding each one that has
				// children.
				for (; treeNode != null; treeNode = treeNode.Parent)
				{
					if (treeNode.Nodes.Count > 0)
					{
						treeNode.Expand();
					}
				}
				// Update paints the invalidated areas immediately, before the re-entry guard is
				// released.
				treeViewEventArgs.Node.TreeView.Update();
				this.isSelecting = false;
				this.lastSelectedNode = node;
			}
		}
	}

	private void HandleMouseMove(object obj, MouseEventArgs mouseEventArgs)
	{
		this.Invalidate();
	}

	private void HandleMouseLeave(object obj, EventArgs eventArgs)
	{
		this.Invalidate();
	}
}
