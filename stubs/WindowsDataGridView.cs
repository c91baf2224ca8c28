using System;
using System.Windows.Forms;

namespace ClientUI
{
    /// <summary>
    /// Stand-in for the parts of the Windows grid that Mono's DataGridView lacks: Mono raises no
    /// RowHeaderMouseDoubleClick, so this one raises it from a double click on a row header; and
    /// Mono shows the new-row line in a read-only grid and then drops the first row added after
    /// the bound table is cleared, so a read-only grid here takes no new rows, as on Windows.
    /// </summary>
    class WindowsDataGridView : DataGridView
    {
        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            AllowUserToAddRows = !ReadOnly;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader && Type.GetType("Mono.Runtime") != null)
            {
                OnRowHeaderMouseDoubleClick(new DataGridViewCellMouseEventArgs(-1, hit.RowIndex, e.X, e.Y, e));
            }
        }
    }
}
