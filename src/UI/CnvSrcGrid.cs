/*
 * Shows a list of CnvSrcData in a read-only grid and reports which item is selected. SetCnvSrcList
 * stores the list and rebuilds one row per item in list order, so a row index is also an index
 * into the stored list. SelectedCnvSrc relies on that to map the selected row back to its item.
 * The grid's double-click and selection events are passed on through the control's own events. A
 * selection that gets cleared is put back on the current row, so the grid tends to keep one row
 * selected.
 */
using EapConverter.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace EapConverter.UI
{
	public partial class CnvSrcGrid : UserControl
	{
		List<CnvSrcData> _cnvSrcList;

		#region プロパティ
		[DefaultValue(true)]
		public bool SrcDirPathColumnVisible
		{
			get => colSrcDirPath.Visible;
			set => colSrcDirPath.Visible = value;
		}
		#endregion

		public CnvSrcGrid()
		{
			InitializeComponent();
			// DoubleBuffered is a protected property of DataGridView, so it is set through
			// reflection; double buffering reduces flicker when many rows are redrawn.
			grdSrc.GetType().InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.SetProperty, null, grdSrc, new object[] { true });
			// Each GridColumnEnum value is used as a column index, so the enum order must match
			// the order the columns are added to the grid: Name, SrcDirPath, DstDirPath, Tags.
			grdSrc.Columns[(int)GridColumnEnum.Name].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			grdSrc.Columns[(int)GridColumnEnum.SrcDirPath].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			grdSrc.Columns[(int)GridColumnEnum.DstDirPath].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			grdSrc.Columns[(int)GridColumnEnum.Tags].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
		}

		#region CnvSrc
		public CnvSrcData SelectedCnvSrc
		{
			get
			{
				CnvSrcData cnvSrc = null;

				if (this.grdSrc.Rows.Count == 0)
				{
					return cnvSrc;
				}

				if (this.grdSrc.SelectedRows.Count == 0)
				{
					return cnvSrc;
				}

				// Every column is NotSortable, so rows stay in list order and the row index can be
				// used directly on _cnvSrcList.
				int index = this.grdSrc.SelectedRows[0].Index;
				if (_cnvSrcList != null && _cnvSrcList.Count > index)
				{
					cnvSrc = _cnvSrcList[index];
				}

				return cnvSrc;
			}
		}

		public void SetCnvSrcList(List<CnvSrcData> cnvSrcList)
		{
			_cnvSrcList = cnvSrcList;

			int stViewIndex = 0;
			int stFirstDisplayedScrollingRowIndex = 0;
			// Saves the selected row and the scroll position before Rows.Clear() discards them.
			if (grdSrc.Rows.Count > 0)
			{
				// 選択行とスクロール位置を退避
				stViewIndex = grdSrc.SelectedRows[0].Index;
				stFirstDisplayedScrollingRowIndex = grdSrc.FirstDisplayedScrollingRowIndex;
			}
			grdSrc.Rows.Clear();

			// An empty list leaves the grid with no rows, but the list is still stored.
			if (cnvSrcList.Count == 0)
			{
				return;
			}

			this.grdSrc.Rows.Add(cnvSrcList.Count);

			for (int index = 0; index < cnvSrcList.Count; index++)
			{
				DataGridViewCellCollection cells = this.grdSrc.Rows[index].Cells;
				CnvSrcData cnvSrc = cnvSrcList[index];

				cells[(int)GridColumnEnum.Name].Value = cnvSrc.Name;
				cells[(int)GridColumnEnum.SrcDirPath].Value = cnvSrc.SrcDirPath;
				cells[(int)GridColumnEnum.DstDirPath].Value = cnvSrc.DstDirPath;
				// The Tags column shows how many tags there are, not the tags themselves.
				cells[(int)GridColumnEnum.Tags].Value = cnvSrc.TagList.Count;
			}

			// If row 5 was selected and the new list has only 3 rows, row 2 (the last row) is
			// selected instead, and the scroll position is clamped to 2 as well.
			if (grdSrc.Rows.Count > stViewIndex)
			{
				// 選択行とスクロール位置を復帰
				grdSrc.Rows[stViewIndex].Selected = true;
			}
			else
			{
				// 選択行とスクロール位置がない場合最下行を選択
				grdSrc.Rows[grdSrc.Rows.Count - 1].Selected = true;
			}

			grdSrc.FirstDisplayedScrollingRowIndex = Math.Min(stFirstDisplayedScrollingRowIndex, grdSrc.Rows.Count - 1);
		}

		/// <summary>
		/// 指定した行を選択
		/// </summary>
		public void SelectRow(string cnvSrcName)
		{
			// If no name matches, index stays 0 and the first row is selected.
			int index = 0;
			for (int i = 0; i < grdSrc.Rows.Count; i++)
			{
				// Case-insensitive match on the Name column.
				if (string.Compare((string)grdSrc.Rows[i].Cells[(int)GridColumnEnum.Name].Value, cnvSrcName, true) == 0)
				{
					index = i;
					break;
				}
			}

			grdSrc.Rows[index].Selected = true;
			// Setting CurrentCell also moves the current row to this row, which scrolls it into
			// view.
			grdSrc.CurrentCell = grdSrc.Rows[index].Cells[0];
		}

		/// <summary>
		/// セルダブルクリック
		/// </summary>
		public delegate void CellDoubleClickEventHandler(object sender, System.Windows.Forms.DataGridViewCellEventArgs e);

		/// <summary>
		/// セルダブルクリック イベント
		/// </summary>
		public event CellDoubleClickEventHandler CellDoubleClick;

		/// <summary>
		/// セルダブルクリック
		/// </summary>
		private void grdSrc_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			CellDoubleClick?.Invoke(sender, e);
		}

		/// <summary>
		/// 選択項目変更
		/// </summary>
		public delegate void SelectionChangedEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// 選択項目変更 イベント
		/// </summary>
		public event SelectionChangedEventHandler SelectionChanged;

		/// <summary>
		/// 選択項目変更
		/// </summary>
		private void grdSrc_SelectionChanged(object sender, EventArgs e)
		{
			// When rows exist but none is selected, the current row is selected again instead of
			// raising the event; that re-selection fires this handler again, and that call
			// forwards the event.
			if (this.grdSrc.Rows.Count > 0 && this.grdSrc.SelectedRows.Count == 0)
			{
				if (grdSrc.CurrentRow != null) grdSrc.CurrentRow.Selected = true;
			}
			else
			{
				SelectionChanged?.Invoke(sender, e);
			}
		}
		#endregion

		private enum GridColumnEnum : int
		{
			Name,
			SrcDirPath,
			DstDirPath,
			Tags
		}
	}
}
