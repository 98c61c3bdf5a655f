/*
 * Shows a set of controls full-screen on the primary screen by moving them out of their own
 * parents into a near-square grid, and moves them back when it closes. Before re-parenting a
 * control, the constructor records its old parent, child index, dock and table cell in a Place.
 * OnFormClosed walks those records, unhooks the double-click handler and restores each control.
 * Escape, seen through KeyPreview, or a double-click on any borrowed control closes the form.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ForceView
{
    /// <summary>
    /// Full-screen view of curve images and counters, borrowed from their windows while it is
    /// open; Escape or a double-click closes it and puts each back where it was.
    /// </summary>
    public class ZoomForm : Form
    {
        private readonly List<Place> _places = new List<Place>();

        public ZoomForm(IList<Control> controls)
        {
            // columns is the smallest n with n*n >= count, and rows is the ceiling of count/n. For
            // example, 5 controls give 3 columns and 2 rows, and 9 give 3 and 3. With no controls,
            // columns stays 1 and rows is 0.
            int columns = 1;
            while (columns * columns < controls.Count)
            {
                columns++;
            }
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = columns, RowCount = (controls.Count + columns - 1) / columns };
            for (int i = 0; i < table.ColumnCount; i++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / table.ColumnCount));
            }
            for (int i = 0; i < table.RowCount; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F / table.RowCount));
            }
            foreach (Control c in controls)
            {
                // The Place must be taken before table.Controls.Add, which removes the control
                // from its old parent and would lose its position there.
                _places.Add(new Place(c));
                c.DoubleClick += OnControlDoubleClick;
                c.Dock = DockStyle.Fill;
                table.Controls.Add(c);
                table.SetRowSpan(c, 1);
                table.SetColumnSpan(c, 1);
            }
            Controls.Add(table);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            // KeyPreview lets the form see Escape even while a child control has focus.
            KeyPreview = true;
            ShowInTaskbar = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            base.OnKeyDown(e);
        }

        private void OnControlDoubleClick(object sender, System.EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Restoring here, rather than in the Escape and double-click handlers, covers any way
            // the form is closed.
            foreach (Place p in _places)
            {
                p.Control.DoubleClick -= OnControlDoubleClick;
                p.Restore();
            }
            base.OnFormClosed(e);
        }

        /// <summary>Where a control sat before the zoom view took it.</summary>
        private class Place
        {
            private readonly Control _parent;
            private readonly int _index;
            private readonly DockStyle _dock;
            private readonly TableLayoutPanelCellPosition _cell;
            private readonly int _rowSpan;
            private readonly int _columnSpan;

            public Place(Control control)
            {
                Control = control;
                _parent = control.Parent;
                // The child index sets z-order and docking order within the old parent, so Restore
                // puts the control back at this index.
                _index = _parent.Controls.GetChildIndex(control);
                _dock = control.Dock;
                // Cell position and spans are read only when the old parent is a TableLayoutPanel;
                // otherwise they keep default values and Restore skips them.
                var table = _parent as TableLayoutPanel;
                if (table != null)
                {
                    _cell = table.GetCellPosition(control);
                    _rowSpan = table.GetRowSpan(control);
                    _columnSpan = table.GetColumnSpan(control);
                }
            }

            public Control Control { get; private set; }

            public void Restore()
            {
                // Controls.Add appends at the end, so SetChildIndex must follow to put the control
                // back in its old slot.
                _parent.Controls.Add(Control);
                _parent.Controls.SetChildIndex(Control, _index);
                Control.Dock = _dock;
                var table = _parent as TableLayoutPanel;
                if (table != null)
                {
                    table.SetCellPosition(Control, _cell);
                    table.SetRowSpan(Control, _rowSpan);
                    table.SetColumnSpan(Control, _columnSpan);
                }
            }
        }
    }
}
