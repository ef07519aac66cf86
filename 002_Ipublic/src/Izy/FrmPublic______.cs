/*
 * Dialog that lists an inpatient record's fee detail rows and lets the user confirm handing them
 * on for upload. Refresh reads zy_cfq rows selected by the ID in _drFzxxb, processes them with
 * _yblx and checks them against the record. It then adds a MESS column and rebinds the grid. The
 * upload button sends nothing itself; it only exposes the loaded table through Tag.
 */
namespace Ipublic.Izy
{
    using Ipublic.Iclass;
    using Ipublic.Imz;
    using Ipublic.Izy;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using ZnCommon;
    using ZnCommon.MyControl;
    using ZnCommon.MyDataConnection;
    using ZnCommon.ZnClass;
    using ZnZygl.Cls;

    public class Frm_Public住院费用上传 : Form
    {
        /// <summary>
        /// Holds the table from the latest refresh; it stays null until refresh has run once.
        /// </summary>
        private DataTable _dtZyCfq;
        /// <summary>
        /// One BindingSource serves the form's whole life; each refresh only swaps its DataSource.
        /// </summary>
        private readonly BindingSource _bsZyCfq = new BindingSource();
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton B刷新;
        private ToolStripButton B返回;
        private MyC1FlexGrid myC1FlexGrid1;
        public ToolStripButton B未上传费用上传;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel T提示;

        public Frm_Public住院费用上传()
        {
            this.InitializeComponent();
        }

        private void B返回_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// _drFzxxb and _yblx must be set before this runs, because _drFzxxb["ID"] is read
        /// directly. Being virtual, subclasses can replace the load step.
        /// </summary>
        protected virtual void B刷新_Click(object sender, EventArgs e)
        {
            this.T提示.Text = IpublicClass.ShowZyjbxx(this._drFzxxb);
            DataTable table = MySql.GetDataTable("*", "zy_cfq", IpublicClass.GetScWhere(this._drFzxxb["ID"].ToString()), "ID");
            this._dtZyCfq = YbZyClass.GetZyMxCl(table, this._yblx);
            IpublicClass.CheckYyMxFy(this._drFzxxb, this._dtZyCfq);
            this._dtZyCfq.Columns.Add("MESS", typeof(string));
            this._bsZyCfq.DataSource = this._dtZyCfq;

            MyC1GridClass.C1GridCs((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1);
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_FYM", "费用名", 60, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "YPMC", "医保编码", 90, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XMBM", "项目编码", 70, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_YM", "项目名称", 160, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_GG", "规格", 90, "左", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_DW", "单位", 50, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_XDWL", "数量", 60, "右", "F2");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_SJ", "单价", 60, "右", "F4");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "XY_SE", "金额", 70, "右", "F4");
            // 0x7d gives a width of 125 pixels for the execution-time column.
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "ZY_ZXSJ", "执行时间", 0x7d, "中", "");
            // The upload-flag column is given a width of 0 and passes true where every other
            // column passes false.
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, true, "ISSC", "上传", 0, "中", "");
            MyC1GridClass.ColumnAddC1FlexGrid((C1.Win.C1FlexGrid.C1FlexGrid)this.myC1FlexGrid1, this._bsZyCfq, false, "MESS", "说明", 40, "左", "");
            this.myC1FlexGrid1.ExtendLastCol = true;
            this.myC1FlexGrid1.AllowEditing = false;
            this.myC1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            MyC1GridClass.AddRowHj(this.myC1FlexGrid1, new string[] { "xy_se" }, true);
        }

        /// <summary>
        /// Raised after bound data changes, so the total row is rebuilt whenever the rows change,
        /// not only on refresh.
        /// </summary>
        private void myC1FlexGrid1_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            MyC1GridClass.AddRowHj(this.myC1FlexGrid1, new string[] { "xy_se" }, true);
        }

        protected virtual void B未上传费用上传_Click(object sender, EventArgs e)
        {
            // Tag is cleared first, so an empty table or a "no" answer leaves it null. Only a
            // confirmed upload leaves the table in it.
            this.Tag = null;
            if ((this._dtZyCfq == null) || (this._dtZyCfq.Rows.Count == 0))
            {
                ZnGeneral.JbMess("当前没有明细单据上报！");
            }
            else if (ZnGeneral.JbMess("现在要上传费用明细吗？", "yesno"))
            {
                this.Tag = this._dtZyCfq;
            }
        }

        private void myC1FlexGrid1_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FrmZyYzzb_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The minimum and maximum sizes are both 1000×600 (0x3e8 = 1000), and the maximize and
        /// minimize boxes are off, so the dialog keeps a fixed size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager manager = new System.ComponentModel.ComponentResourceManager(typeof(Frm_Public住院费用上传));
            this.toolStrip1 = new ToolStrip();
            this.B刷新 = new ToolStripButton();
            this.B未上传费用上传 = new ToolStripButton();
            this.B返回 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.T提示 = new ToolStripLabel();
            this.myC1FlexGrid1 = new MyC1FlexGrid();
            this.toolStrip1.SuspendLayout();
            this.myC1FlexGrid1.BeginInit();
            base.SuspendLayout();
            this.toolStrip1.BackgroundImage = (Image)manager.GetObject("toolStrip1.BackgroundImage");
            this.toolStrip1.BackgroundImageLayout = ImageLayout.Stretch;
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.B刷新, this.B未上传费用上传, this.B返回, this.toolStripSeparator1, this.T提示 });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(0x3d8, 33);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.B刷新.AutoToolTip = false;
            this.B刷新.Image = (Image)manager.GetObject("B刷新.Image");
            this.B刷新.ImageTransparentColor = Color.Magenta;
            this.B刷新.Margin = new Padding(5);
            this.B刷新.MergeIndex = 1;
            this.B刷新.Name = "B刷新";
            this.B刷新.Size = new Size(68, 23);
            this.B刷新.Text = "刷新[&R]";
            this.B刷新.Click += new EventHandler(this.B刷新_Click);
            this.B未上传费用上传.AutoToolTip = false;
            this.B未上传费用上传.Image = (Image)manager.GetObject("B未上传费用上传.Image");
            this.B未上传费用上传.ImageTransparentColor = Color.Magenta;
            this.B未上传费用上传.Margin = new Padding(5);
            this.B未上传费用上传.Name = "B未上传费用上传";
            this.B未上传费用上传.RightToLeftAutoMirrorImage = true;
            this.B未上传费用上传.Size = new Size(0x7f, 23);
            this.B未上传费用上传.Text = "未上传费用上传[&S]";
            this.B未上传费用上传.Click += new EventHandler(this.B未上传费用上传_Click);
            this.B返回.AutoToolTip = false;
            this.B返回.Image = (Image)manager.GetObject("B返回.Image");
            this.B返回.ImageTransparentColor = Color.Magenta;
            this.B返回.Margin = new Padding(5);
            this.B返回.MergeIndex = 1;
            this.B返回.Name = "B返回";
            this.B返回.Size = new Size(68, 23);
            this.B返回.Text = "返回[&X]";
            this.B返回.Click += new EventHandler(this.B返回_Click);
            this.toolStripSeparator1.Margin = new Padding(5);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 23);
            this.T提示.Margin = new Padding(5);
            this.T提示.Name = "T提示";
            this.T提示.Size = new Size(96, 23);
            this.T提示.Text = "toolStripLabel1";
            this.myC1FlexGrid1.AutoClipboard = true;
            this.myC1FlexGrid1.BackColor = Color.White;
            this.myC1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.myC1FlexGrid1.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataOnly;
            this.myC1FlexGrid1.ColumnInfo = "1,1,0,0,0,100,Columns:";
            this.myC1FlexGrid1.Dock = DockStyle.Fill;
            this.myC1FlexGrid1.Font = new Font("微软雅黑", 9f);
            this.myC1FlexGrid1.ForeColor = Color.Black;
            this.myC1FlexGrid1.HsComboBox = null;
            this.myC1FlexGrid1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.myC1FlexGrid1.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this.myC1FlexGrid1.Language = C1.Util.Localization.Language.ChineseSimplified;
            this.myC1FlexGrid1.Location = new Point(0, 33);
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.Rows.Count = 3;
            this.myC1FlexGrid1.Rows.DefaultSize = 20;
            this.myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.myC1FlexGrid1.Size = new Size(0x3d8, 0x210);
            this.myC1FlexGrid1.StyleInfo = manager.GetString("myC1FlexGrid1.StyleInfo");
            this.myC1FlexGrid1.TabIndex = 4;
            this.myC1FlexGrid1.AfterDataRefresh += new ListChangedEventHandler(this.myC1FlexGrid1_AfterDataRefresh);
            this.myC1FlexGrid1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.myC1FlexGrid1_OwnerDrawCell);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(220, 0xe7, 0xf5);
            base.ClientSize = new Size(0x3d8, 0x231);
            base.Controls.Add(this.myC1FlexGrid1);
            base.Controls.Add(this.toolStrip1);
            this.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            base.Icon = (Icon)manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MaximumSize = new Size(0x3e8, 600);
            base.MinimizeBox = false;
            base.MinimumSize = new Size(0x3e8, 600);
            base.Name = "Frm_Public住院费用上传";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "住院费用上传";
            base.Load += new EventHandler(this.FrmZyYzzb_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.myC1FlexGrid1.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Record row whose ID filters the zy_cfq query. It is also passed to the summary and check
        /// calls.
        /// </summary>
        protected DataRow _drFzxxb { get; set; }

        /// <summary>
        /// Value passed to the fee processing step; its meaning is defined by YbZyClass.
        /// </summary>
        protected string _yblx { get; set; }
    }
}
