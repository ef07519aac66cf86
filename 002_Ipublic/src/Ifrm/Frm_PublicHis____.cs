/*
 * A dockable window for querying settlements. Fetching loads the GZ_YBMAIN rows for the picked
 * date range and the _mz value, binds them through _bsMain, and adds seven fixed grid columns.
 * After each data refresh, a totals row over the strSumA columns is added. Cancelling does not
 * change data here; it only places the selected row, or null, in Tag. Both button handlers are
 * virtual so that derived forms can extend them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Ipublic.Properties;
using WeifenLuo.WinFormsUI.Docking;
using ZnCommon.MyControl;
using ZnCommon.MyDataConnection;
using ZnCommon.ZnClass;
using ZnCommon.ZnClass.InterfaceClass;

namespace Ipublic.Ifrm
{
    public partial class Frm_PublicHis结算查询 : DockContent
    {
        protected readonly BindingSource _bsMain = new BindingSource();
        private DataTable _dtMain;
        /// <summary>
        /// Column names that AddRowHj totals after every grid data refresh.
        /// </summary>
        private readonly string[] strSumA = { "PRM_YKA065", "PRM_YKA055", "PRM_YKA056", "PRM_YKA057", "PRM_YKA111", "PRM_YKA058", "PRM_YKA248", "PRM_YKA062", "PRM_YKE030", "PRM_AKC087", "PRM_001", "PRM_002", "PRM_003", "PRM_004", "PRM_005", "PRM_006", "PRM_007", "PRM_008", "PRM_009", "PRM_YKD523", "PRM_YKD524" };
        /// <summary>
        /// Value matched against the MZ column when fetching; null counts as empty and quotes are
        /// doubled.
        /// </summary>
        public string _mz { get; set; }
        #region 1.1 +Frm获取疾病信息()函数
        public Frm_PublicHis结算查询()
        {
            InitializeComponent();
        }
        #endregion 1.1 -Frm获取疾病信息()函数

        #region 窗体事件

        private void Frm获取疾病信息_Load(object sender, EventArgs e)
        {
        }

        #endregion
        #region 1.6 +B返回系统_Click()按钮事件
        private void B返回系统_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion 1.6 -B返回系统_Click()按钮事件
        #region 1.3 +B获取数据_Click()按钮事件
        protected virtual void B获取数据_Click(object sender, EventArgs e)
        {
            // The date condition on prm_aae036 comes from GetQzrq and is joined to the MZ
            // condition with AND, so GetQzrq must return a complete condition.
            string strWhere = ZnGeneral.GetQzrq(myDateTime101, "prm_aae036", false)+string.Format(" AND MZ='{0}'", (_mz ?? "").Replace("'", "''"));
            _dtMain = MySql.GetDataTable("*", "GZ_YBMAIN", strWhere);
            _bsMain.DataSource = _dtMain;
            MyC1GridClass.C1GridCs(myC1FlexGrid1);
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "ZY_ZYH", "门诊住院号", 110, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AAC003", "姓名", 70, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AAC004", "性别", 40, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AKC023", "年龄", 60, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AAC002", "身份号码", 125, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AAC001", "个人编号", 75, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid(myC1FlexGrid1, _bsMain, false, "PRM_AAE036", "经办时间", 125, "中", "");
            myC1FlexGrid1.ExtendLastCol = true;
            myC1FlexGrid1.AllowEditing = false;
            myC1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
        }
        #endregion 1.3 -B获取数据_Click()按钮事件
        #region 1.3 +B取消结算_Click()按钮事件
        protected virtual void B取消结算_Click(object sender, EventArgs e)
        {
            // The result goes into Tag: null when no row is selected or the user answers no, and
            // otherwise the current DataRowView, for a caller or an override to read.
            DataRowView dr = _bsMain.Current as DataRowView;
            if (dr == null)
            {
                ZnGeneral.JbMess("请选择记录后继续!");
                Tag = null;
                return;
            }
            if (!ZnGeneral.JbMess("真的要取消结算吗？", "yesno"))
                dr = null;
            Tag = dr;
        }
        #endregion 1.3 -B取消结算_Click()按钮事件
        private void myC1FlexGrid1_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // Runs after every data refresh the grid reports, so the totals row follows each new
            // fetch.
            MyC1GridClass.AddRowHj(myC1FlexGrid1, strSumA, true);
        }

    }
}
