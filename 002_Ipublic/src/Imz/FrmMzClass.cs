/*
 * Loads fee detail rows into a read-only summary grid and returns the table that the grid is bound
 * to. DataRefresh processes a copy of the caller's table for the given yblx and normalises the
 * column names. It adds an empty MESS column, binds the grid to ten fixed columns and appends a
 * total row for the amount column.
 */
namespace Ipublic.Imz
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using C1.Win.C1FlexGrid;
    using ZnCommon.MyControl;
    using ZnCommon.ZnClass;
    using ZnZygl.Cls;

    public class FrmMzClass
    {
        public static DataTable DataRefresh(MyC1FlexGrid c1grid, DataTable dtCfq, string yblx)
        {
            // The processing call gets a copy of dtCfq, not the caller's own table instance.
            var _dtZyCfq = YbZyClass.GetZyMxCl(dtCfq.Copy(), yblx);
            foreach (DataColumn dataColumn in _dtZyCfq.Columns)
            {
                // Column names are forced to upper case to match the upper-case names used in the
                // bindings below.
                dataColumn.ColumnName = dataColumn.ColumnName.ToUpper();
            }
            // DataColumnCollection.Add throws DuplicateNameException if the processed table
            // already has a MESS column, so it must not already contain one.
            _dtZyCfq.Columns.Add("MESS", typeof(string));
            var _bsZyCfq = new BindingSource { DataSource = _dtZyCfq };
            MyC1GridClass.C1GridCs(c1grid);
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_FYM", "费用名", 60, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "YPMC", "医保编码", 90, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XMBM", "项目编码", 70, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_YM", "项目名称", 160, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_GG", "规格", 90, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_DW", "单位", 50, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_XDWL", "数量", 60, "右", "F2");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_SJ", "单价", 60, "右", "F4");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "XY_SE", "金额", 70, "右", "F4");
            MyC1GridClass.ColumnAddC1FlexGrid(c1grid, _bsZyCfq, false, "MESS", "说明", 40, "左", "");
            c1grid.ExtendLastCol = true;
            c1grid.AllowEditing = false;
            c1grid.DrawMode = DrawModeEnum.OwnerDraw;
            // The total row is added only after all columns exist, so the amount column it sums is
            // already bound.
            MyC1GridClass.AddRowHj(c1grid, new string[] { "xy_se" }, true);
            return _dtZyCfq;
        }
    }
}
