/*
 * Lists inpatient records with their insurance settlement fields and gives each row-level
 * insurance action a base handler that checks the selected row. Clicking refresh runs one SQL
 * query, binds the result through _bsZyxx to the grid, defines the grid's columns and adds a
 * totals row. The search box and the show-all button filter and reset that same binding source.
 * Most action handlers are protected virtual and leave their result in this.Tag: the checked
 * DataRow when the row passes, or null when it fails. An override that calls the base handler
 * first can then read Tag to decide whether to go on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZnCommon.MyControl;
using ZnCommon.ZnClass;
using ZnCommon.MyDataConnection;
using Ipublic.Iclass;
using ZnCommon.ZnPrt.Frm;


namespace Ipublic.Izy
{
    //医保上传管理
    public partial class Frm_public住院医保结算管理系统 : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// 住院信息表
        /// </summary>
        protected System.Data.DataTable _dtZyxx;
        /// <summary>
        /// 住院信息对象
        /// </summary>

        protected readonly System.Windows.Forms.BindingSource _bsZyxx = new System.Windows.Forms.BindingSource();

        /// <summary>
        /// Payment type used to filter the list. The first get reads key ybnhType from ZnIgdjm.ini
        /// and falls back to "医保" when that comes back empty, then caches the result. Setting null
        /// or "" makes the next get read the file again; setting any other value replaces the
        /// cached one.
        /// </summary>
        public string _ybnhType
        {
            get
            {
                if (string.IsNullOrEmpty(ybnhType))
                {
                    ybnhType = ZnReadWriteIniFile.IniReadN("ZnIgdjm.ini", "ybnhType", "");
                    if (string.IsNullOrEmpty(ybnhType))
                    {
                        ybnhType = "医保";
                    }

                }
                return ybnhType;
            }
            set { ybnhType = value; }
        }
        /// <summary>
        /// Backing field for _ybnhType. It stays null until the first get or set.
        /// </summary>
        private string ybnhType;

        /// <summary>
        /// 医保结算管理系统
        /// </summary>
        public Frm_public住院医保结算管理系统()
        {
            // Wires every toolbar, grid and search event. No data is loaded here.
            InitializeComponent();

        }

        /// <summary>
        /// Empty, so the grid stays empty until the refresh handler runs.
        /// </summary>
        private void FrmZydj_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B刷新_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            // The selected columns come from MySql.GetFiels, given table,alias pairs that match
            // the aliases in the FROM clause. A.ID is appended after them.
            sb.AppendFormat(" SELECT {0},A.ID ", MySql.GetFiels("zy_fzxxb,A", "tb_blfzxx1,C", "GZ_YBMAIN,B"));
            // Left joins keep every zy_fzxxb row even when GZ_YBMAIN or tb_blfzxx1 has no match.
            // The joined columns are then null, so PRM_AKC190 reads as empty and the admission
            // check treats the row as not yet admitted.
            sb.Append(" FROM ((zy_fzxxb a left join GZ_YBMAIN b  on a.zy_zyh=b.zy_zyh) left join tb_blfzxx1 c on a.zy_zyh=c.xx_zyh) ");
            // Keeps only rows with ybbs of 0 or less, or exactly 1, whose payment type equals
            // _ybnhType. Single quotes are doubled so the value stays inside the literal.
            sb.AppendFormat(" where a.ybbs<=1 and a.cf_fkfs='{0}' ", _ybnhType.Replace("'", "''"));
            sb.Append(" order by a.ID DESC ");
            // ToUpper applies to the whole statement, including the quoted payment-type value. A
            // value with Latin letters is therefore compared in upper case.
            _dtZyxx = RunSqlCommon.GetDataTableSql(sb.ToString().ToUpper());
            // Columns are made writable because upjzhjsh writes the new value straight into the
            // bound row.
            foreach (System.Data.DataColumn item in _dtZyxx.Columns)
            {
                item.ReadOnly = false;
            }
            _bsZyxx.DataSource = _dtZyxx;
            this.myC1FlexGrid1.C1GridCs();

            // Each call gives a data column, its header text, a width in pixels and an alignment
            // word. The three amount columns further down are right-aligned so they line up with
            // the totals row.
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "ZY_ZYH", "住院号", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_CWH", "床位号", 70, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_YLZH", "医疗证号", 100, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_XM", "病人姓名", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_XB", "性别", 40, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_NL", "年龄", 60, "中", "");

            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "PRM_AKC190", "就诊编号", 130, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "PRM_YKA103", "结算编号", 110, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "PRM_AKA130", "支付类别", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "PRM_YKB065", "保险办法", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "PRM_YAB003", "中心编号", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "ZZYS", "主治医生", 60, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_RYRQ", "入院时间", 125, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_RYKB", "入院科别", 70, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_CYRQ", "出院日期", 125, "中", "");

            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "ZY_YYJE", "已用金额", 65, "右", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "CF_YBJZ", "报销金额", 65, "右", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "CF_GRJF", "自付金额", 65, "右", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_LXRXM", "联系人", 70, "中", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_LXRDH", "联系人电话", 80, "中", "");

            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "XX_MJZZD", "入院诊断", 100, "左", "");
            this.myC1FlexGrid1.ColumnAddC1FlexGrid(this._bsZyxx, false, "QZZD_MC", "出院诊断", 100, "左", "");
            this.myC1FlexGrid1.ExtendLastCol = true; //调整C1FlexGrid最后一列适应表格
            this.myC1FlexGrid1.AllowEditing = false;

            //OwnerDraw模式下由myC1FlexGrid1.OwnerDrawCell绘制单元格
            this.myC1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // Adds the totals row for the freshly loaded data.
            hj();
        }

        private void myC1FlexGrid1_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Runs for every drawn cell. Which cells turn red is decided by MyC1FlexGridRowColor
            // from the rule string on the prm_akc190 column.
            MyC1GridClass.MyC1FlexGridRowColor(ref myC1FlexGrid1, "prm_akc190,=,,C,V", this._bsZyxx, e, System.Drawing.Color.Red);

        }

        private void FrmZydj_Shown(object sender, EventArgs e)
        {
            // Puts the cursor in the search box so typing filters the list at once.
            this.T检索.Focus();
        }

        /// <summary>
        /// 智能检索病人
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void T检索_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke. The trimmed text is matched against the six listed columns
            // of _bsZyxx.
            ZnGeneral.BsQueryAll(this.T检索.Text.Trim(), new string[]{"xx_xm","xx_pym","xx_wbm","xx_ylzh","xx_cwh","zy_zyh"},this._bsZyxx);

        }


        /// <summary>
        /// 全部显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B全部显示_Click(object sender, EventArgs e)
        {
            // Clearing the text also raises TextChanged, which calls BsQueryAll with an empty
            // string. RemoveFilter then clears any filter that is left.
            this.T检索.Text = "";
            this._bsZyxx.RemoveFilter(); //清空筛选条件
            this._bsZyxx.MoveFirst();   //选择第一条记录
            this.T检索.Focus();
        }

        /// <summary>
        /// 检索医保相关数据
        /// </summary>
        /// <returns></returns>
        private DataRow IsZydj()
        {
            DataRow dr = null;
            // Unlike the admission handler, this uses IsRydj. Any false result becomes null.
            if (IpublicClass.IsRydj(this._bsZyxx, ref dr) == false) { dr = null; }
            // Every handler that calls this gets the same value in Tag, ready for overrides to
            // read.
            this.Tag = dr;
            return dr;
        }

        #region C1FlexGrid事件
        /// <summary>
        /// 记录集筛选、刷新或修改后，刷新费用合计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myC1FlexGrid1_AfterDataRefresh(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // A refresh, filter or edit rebuilds the grid rows, so the totals row is added again
            // each time.
            hj();
        }

        #region hj

        /// <summary>
        /// 合计
        /// </summary>
        private void hj()
        {
            // Totals the used, reimbursed and self-paid amount columns.
            this.myC1FlexGrid1.AddRowHj(new string[] { "ZY_YYJE", "CF_YBJZ", "CF_GRJF" }, true);
        }
        #endregion

        #endregion

        #region 入院登记相关
        /// <summary>
        /// 入院办理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B入院办理_Click(object sender, EventArgs e)
        {
            DataRow dr = null;
            // Uses IsSeleRow, not IsRydj, because this row must not yet be admitted.
            if (IpublicClass.IsSeleRow(this._bsZyxx, ref dr) == false) { dr = null; }
            if (dr != null)
            {
                // A non-empty PRM_AKC190 means admission was already done. The row is rejected and
                // a message shows its number, name and visit code.
                if (!String.IsNullOrEmpty(dr["prm_akc190"].ToString().Trim()))
                {
                    ZnGeneral.JbMess(string.Format("住院号：{0} 姓名：{1} 就诊号：{2}\r\n\r\n已办理入院!", dr["zy_zyh"], dr["XX_XM"], dr["prm_akc190"]));
                    dr = null;
                }
                else
                {
                    // Admission also needs both the ZY_ZYH value and the XX_YLZH value. The first
                    // empty one found is reported, and the row is rejected.
                    if (string.IsNullOrEmpty(dr["ZY_ZYH"].ToString())) { ZnGeneral.JbMess("住院号为空,请核对!"); dr = null; }
                    else if (string.IsNullOrEmpty(dr["xx_ylzh"].ToString())) { ZnGeneral.JbMess("医疗证号为空,请在HIS入院登记中查询!"); dr = null; }
                }

            }

            // Null here means no row was selected or one of the checks above failed.
            this.Tag = dr;

        }

        /// <summary>
        /// 入院办理修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B入院办理修改_Click(object sender, EventArgs e)
        {
            // The base handler only runs the shared check and leaves its result in Tag.
            IsZydj();
        }

        /// <summary>
        /// 取消入院办理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B取消入院办理_Click(object sender, EventArgs e)
        {
            DataRow dr = IsZydj();
            if (dr != null)
            {
                // A non-empty PRM_YKA103 means settlement exists. Admission cannot be cancelled
                // until that settlement is cancelled.
                if (!string.IsNullOrEmpty(dr["prm_yka103"].ToString().Trim()))
                {
                    ZnGeneral.JbMess(string.Format("住院号：{0} 姓名：{1} 就诊号：{2}\r\n\r\n该单已结算，请取消住院结算后继续！", dr["zy_zyh"], dr["XX_XM"], dr["prm_akc190"]));
                    dr = null;
                }
            }
            this.Tag = dr;

            
        }
        #endregion

        #region 住院登记相关
        /// <summary>
        /// 费用上传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B费用上传_Click(object sender, EventArgs e)
        {
            // The base handler only runs the shared check and leaves its result in Tag.
            IsZydj();
        }

        /// <summary>
        /// 获取HIS费用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B获取上传费用_Click(object sender, EventArgs e)
        {
            IsZydj();
        }

        /// <summary>
        /// 取消上传费用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B取消上传费用_Click(object sender, EventArgs e)
        {
            IsZydj();
        }

        /// <summary>
        /// 出院办理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B出院办理_Click(object sender, EventArgs e)
        {
            DataRow dr = IsZydj();
            if (dr != null)
            {
                // Discharge needs XX_CYRQ already filled in. An empty value rejects the row, and
                // the message asks for the discharge to be done in HIS first.
                if (string.IsNullOrEmpty(dr["xx_cyrq"].ToString().Trim()))
                {
                    ZnGeneral.JbMess(string.Format("住院号：{0} 姓名：{1} 就诊号：{2}\r\n\r\n出院日期为空，请在HIS中办理出院申请！", dr["zy_zyh"], dr["XX_XM"], dr["prm_akc190"]));
                    dr = null;
                }
            }
            this.Tag = dr;
        }

        /// <summary>
        /// 取消出院办理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B取消出院办理_Click(object sender, EventArgs e)
        {
            // The base handler only runs the shared check and leaves its result in Tag.
            IsZydj();
        }

        /// <summary>
        /// 补偿结算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B补偿结算_Click(object sender, EventArgs e)
        {
            IsZydj();
        }
        /// <summary>
        /// 打印补偿结算单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B打印结算单_Click(object sender, EventArgs e)
        {
            IsZydj();
        }
        /// <summary>
        /// 取消补偿结算
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void B取消补偿结算_Click(object sender, EventArgs e)
        {
            IsZydj();
        }
        /// <summary>
        /// 修改就诊编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B修改就诊编号_Click(object sender, EventArgs e)
        {
            // PRM_AKC190 is passed as a fixed column name, which upjzhjsh places directly into its
            // UPDATE statement.
            upjzhjsh("就诊编号", "PRM_AKC190");
        }
        /// <summary>
        /// 结算编号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void B修改结算编号_Click(object sender, EventArgs e)
        {
            upjzhjsh("结算编号", "PRM_YKA103");
        }

        /// <summary>
        /// 修改就诊编号或结算编号
        /// </summary>
        /// <param name="bs">标识</param>
        /// <param name="fiel">要修改的字段</param>
        private void upjzhjsh(string bs,string fiel)
        {
            // Returns without opening the dialog when no row is selected. Unlike the other
            // handlers, this one does not touch Tag.
            DataRow dr = null;
            if (!IpublicClass.IsSeleRow(this._bsZyxx, ref dr))
            {
                return;
            }
            FrmValue1 Fv1_;
            // The dialog opens with the row's current value already filled in.
            Fv1_ = new FrmValue1(string.Format("请录入新{0}：", bs), "str", dr[fiel].ToString(), 0);
            if (Fv1_.ShowDialog() == DialogResult.OK)
            {
                // The bound row is changed first, so the grid shows the new value at once. The
                // trimmed text is then saved to every GZ_YBMAIN row with the same ZY_ZYH.
                dr[fiel] = Fv1_.RunStr.Trim();
                RunSqlCommon.RunMysql(string.Format("UPDATE GZ_YBMAIN SET {0}='{1}' WHERE ZY_ZYH='{2}'", fiel, Fv1_.RunStr.Trim().Replace("'", "''"), dr["ZY_ZYH"].ToString().Replace("'", "''")));
                ZnGeneral.JbMess("修改成功！");
            }
            // Runs whether the dialog was confirmed or cancelled.
            Fv1_.Dispose();
        }

        /// <summary>
        /// 附加功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void ToolFj1_Click(object sender, EventArgs e)
        {
            // ToolFj1 to ToolFj3 and their separator start hidden. Their base handlers only run
            // the shared check and leave its result in Tag.
            IsZydj();
        }
        protected virtual void ToolFj2_Click(object sender, EventArgs e)
        {
            IsZydj();
        }
        protected virtual void ToolFj3_Click(object sender, EventArgs e)
        {
            IsZydj();
        }

        #endregion

    }
}
