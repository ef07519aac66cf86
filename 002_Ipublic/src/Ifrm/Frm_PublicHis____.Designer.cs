namespace Ipublic.Ifrm
{
    partial class Frm_PublicHis结算查询
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_PublicHis结算查询));
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.myDateTime101 = new ZnCommon.MyControl.MyDateTime10();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.B获取数据 = new System.Windows.Forms.ToolStripButton();
            this.B取消结算 = new System.Windows.Forms.ToolStripButton();
            this.B返回系统 = new System.Windows.Forms.ToolStripButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.myPanel1 = new ZnCommon.MyControl.MyPanel();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.myPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // myC1FlexGrid1
            // 
            this.myC1FlexGrid1.AutoClipboard = true;
            this.myC1FlexGrid1.BackColor = System.Drawing.Color.White;
            this.myC1FlexGrid1.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.myC1FlexGrid1.ClipboardCopyMode = C1.Win.C1FlexGrid.ClipboardCopyModeEnum.DataOnly;
            this.myC1FlexGrid1.ColumnInfo = "1,1,0,0,0,100,Columns:";
            this.myC1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myC1FlexGrid1.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.myC1FlexGrid1.ForeColor = System.Drawing.Color.Black;
            this.myC1FlexGrid1.HsComboBox = null;
            this.myC1FlexGrid1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            this.myC1FlexGrid1.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveDown;
            this.myC1FlexGrid1.Language = C1.Util.Localization.Language.Chinese;
            this.myC1FlexGrid1.Location = new System.Drawing.Point(0, 40);
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.Rows.Count = 3;
            this.myC1FlexGrid1.Rows.DefaultSize = 20;
            this.myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.myC1FlexGrid1.Size = new System.Drawing.Size(952, 448);
            this.myC1FlexGrid1.StyleInfo = resources.GetString("myC1FlexGrid1.StyleInfo");
            this.myC1FlexGrid1.TabIndex = 15;
            this.myC1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.myC1FlexGrid1_AfterDataRefresh);
            // 
            // myDateTime101
            // 
            this.myDateTime101.BackColor = System.Drawing.Color.Transparent;
            this.myDateTime101.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myDateTime101.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.myDateTime101.Location = new System.Drawing.Point(12, 7);
            this.myDateTime101.MyCatpionText = "结算起止日期";
            this.myDateTime101.Name = "myDateTime101";
            this.myDateTime101.Size = new System.Drawing.Size(312, 29);
            this.myDateTime101.StrRq = "今天";
            this.myDateTime101.TabIndex = 15;
            this.myDateTime101.Value = "2018-01-28～2018-01-28";
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackgroundImage = global::Ipublic.Properties.Resources.tool;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B获取数据,
            this.B取消结算,
            this.B返回系统});
            this.toolStrip1.Location = new System.Drawing.Point(327, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(625, 40);
            this.toolStrip1.TabIndex = 17;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // B获取数据
            // 
            this.B获取数据.Image = global::Ipublic.Properties.Resources.ajb121;
            this.B获取数据.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B获取数据.Margin = new System.Windows.Forms.Padding(5);
            this.B获取数据.Name = "B获取数据";
            this.B获取数据.Padding = new System.Windows.Forms.Padding(5);
            this.B获取数据.Size = new System.Drawing.Size(86, 30);
            this.B获取数据.Text = "获取数据";
            this.B获取数据.Click += new System.EventHandler(this.B获取数据_Click);
            // 
            // B取消结算
            // 
            this.B取消结算.Image = global::Ipublic.Properties.Resources.A00644;
            this.B取消结算.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B取消结算.Margin = new System.Windows.Forms.Padding(5);
            this.B取消结算.Name = "B取消结算";
            this.B取消结算.Padding = new System.Windows.Forms.Padding(5);
            this.B取消结算.Size = new System.Drawing.Size(86, 30);
            this.B取消结算.Text = "取消结算";
            this.B取消结算.Click += new System.EventHandler(this.B取消结算_Click);
            // 
            // B返回系统
            // 
            this.B返回系统.Image = global::Ipublic.Properties.Resources.exit;
            this.B返回系统.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B返回系统.Margin = new System.Windows.Forms.Padding(5);
            this.B返回系统.Name = "B返回系统";
            this.B返回系统.Padding = new System.Windows.Forms.Padding(5);
            this.B返回系统.Size = new System.Drawing.Size(86, 30);
            this.B返回系统.Text = "返回系统";
            this.B返回系统.Click += new System.EventHandler(this.B返回系统_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.myDateTime101);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(327, 40);
            this.panel3.TabIndex = 0;
            // 
            // myPanel1
            // 
            this.myPanel1.BackColor = System.Drawing.Color.Transparent;
            this.myPanel1.BackgroundImage = global::Ipublic.Properties.Resources.tool;
            this.myPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myPanel1.Controls.Add(this.toolStrip1);
            this.myPanel1.Controls.Add(this.panel3);
            this.myPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.myPanel1.Location = new System.Drawing.Point(0, 0);
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(952, 40);
            this.myPanel1.TabIndex = 19;
            // 
            // Frm_PublicHis结算查询
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(952, 488);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.myPanel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Frm_PublicHis结算查询";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "结算信息查询";
            this.Load += new System.EventHandler(this.Frm获取疾病信息_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.myPanel1.ResumeLayout(false);
            this.myPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ZnCommon.MyControl.MyDateTime10 myDateTime101;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panel3;
        private ZnCommon.MyControl.MyPanel myPanel1;
        private System.Windows.Forms.ToolStripButton B获取数据;
        private System.Windows.Forms.ToolStripButton B取消结算;
        private System.Windows.Forms.ToolStripButton B返回系统;
        protected ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
    }
}
