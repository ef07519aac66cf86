namespace Ipublic.Izy
{
    partial class Frm_public住院医保结算管理系统
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_public住院医保结算管理系统));
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.B刷新 = new System.Windows.Forms.ToolStripButton();
            this.B242433244 = new System.Windows.Forms.ToolStripDropDownButton();
            this.B入院办理 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.B入院办理修改 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.B取消入院办理 = new System.Windows.Forms.ToolStripMenuItem();
            this.B453fdfdfgd = new System.Windows.Forms.ToolStripDropDownButton();
            this.B费用上传 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.B取消上传费用 = new System.Windows.Forms.ToolStripMenuItem();
            this.Bertedgf = new System.Windows.Forms.ToolStripDropDownButton();
            this.B出院办理 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.B取消出院办理 = new System.Windows.Forms.ToolStripMenuItem();
            this.B34rfsdfsf = new System.Windows.Forms.ToolStripDropDownButton();
            this.B补偿结算 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.B打印结算单 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.B取消补偿结算 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.B修改就诊编号 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.B修改结算编号 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFj_ = new System.Windows.Forms.ToolStripSeparator();
            this.ToolFj1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFj2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolFj3 = new System.Windows.Forms.ToolStripMenuItem();
            this.B退出 = new System.Windows.Forms.ToolStripButton();
            this.B全部显示 = new ZnCommon.MyControl.MyButtonRzz();
            this.T检索 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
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
            this.myC1FlexGrid1.Language = (C1.Util.Localization.Language)20;
            this.myC1FlexGrid1.Location = new System.Drawing.Point(0, 65);
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.Rows.Count = 3;
            this.myC1FlexGrid1.Rows.DefaultSize = 20;
            this.myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.myC1FlexGrid1.Size = new System.Drawing.Size(700, 554);
            this.myC1FlexGrid1.StyleInfo = resources.GetString("myC1FlexGrid1.StyleInfo");
            this.myC1FlexGrid1.TabIndex = 2;
            this.myC1FlexGrid1.AfterDataRefresh += new System.ComponentModel.ListChangedEventHandler(this.myC1FlexGrid1_AfterDataRefresh);
            this.myC1FlexGrid1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.myC1FlexGrid1_OwnerDrawCell);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(255)))));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Controls.Add(this.B全部显示);
            this.panel1.Controls.Add(this.T检索);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(700, 65);
            this.panel1.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B刷新,
            this.B242433244,
            this.B453fdfdfgd,
            this.Bertedgf,
            this.B34rfsdfsf,
            this.toolStripDropDownButton1,
            this.B退出});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(700, 31);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // B刷新
            // 
            this.B刷新.AutoToolTip = false;
            this.B刷新.Image = ((System.Drawing.Image)(resources.GetObject("B刷新.Image")));
            this.B刷新.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B刷新.Margin = new System.Windows.Forms.Padding(5);
            this.B刷新.MergeIndex = 1;
            this.B刷新.Name = "B刷新";
            this.B刷新.Size = new System.Drawing.Size(76, 21);
            this.B刷新.Text = "刷新数据";
            this.B刷新.Click += new System.EventHandler(this.B刷新_Click);
            // 
            // B242433244
            // 
            this.B242433244.AutoToolTip = false;
            this.B242433244.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B入院办理,
            this.toolStripSeparator1,
            this.B入院办理修改,
            this.toolStripMenuItem7,
            this.B取消入院办理});
            this.B242433244.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B242433244.Margin = new System.Windows.Forms.Padding(5);
            this.B242433244.MergeIndex = 1;
            this.B242433244.Name = "B242433244";
            this.B242433244.Size = new System.Drawing.Size(69, 21);
            this.B242433244.Text = "入院办理";
            // 
            // B入院办理
            // 
            this.B入院办理.Name = "B入院办理";
            this.B入院办理.Size = new System.Drawing.Size(148, 22);
            this.B入院办理.Text = "入院办理";
            this.B入院办理.Click += new System.EventHandler(this.B入院办理_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // B入院办理修改
            // 
            this.B入院办理修改.Name = "B入院办理修改";
            this.B入院办理修改.Size = new System.Drawing.Size(148, 22);
            this.B入院办理修改.Text = "入院办理修改";
            this.B入院办理修改.Click += new System.EventHandler(this.B入院办理修改_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(145, 6);
            // 
            // B取消入院办理
            // 
            this.B取消入院办理.Name = "B取消入院办理";
            this.B取消入院办理.Size = new System.Drawing.Size(148, 22);
            this.B取消入院办理.Text = "取消入院办理";
            this.B取消入院办理.Click += new System.EventHandler(this.B取消入院办理_Click);
            // 
            // B453fdfdfgd
            // 
            this.B453fdfdfgd.AutoToolTip = false;
            this.B453fdfdfgd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B费用上传,
            this.toolStripMenuItem6,
            this.B取消上传费用});
            this.B453fdfdfgd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B453fdfdfgd.Margin = new System.Windows.Forms.Padding(5);
            this.B453fdfdfgd.MergeIndex = 1;
            this.B453fdfdfgd.Name = "B453fdfdfgd";
            this.B453fdfdfgd.Size = new System.Drawing.Size(69, 21);
            this.B453fdfdfgd.Text = "费用上传";
            // 
            // B费用上传
            // 
            this.B费用上传.Name = "B费用上传";
            this.B费用上传.Size = new System.Drawing.Size(148, 22);
            this.B费用上传.Text = "费用上传";
            this.B费用上传.Click += new System.EventHandler(this.B费用上传_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(145, 6);
            // 
            // B取消上传费用
            // 
            this.B取消上传费用.Name = "B取消上传费用";
            this.B取消上传费用.Size = new System.Drawing.Size(148, 22);
            this.B取消上传费用.Text = "取消上传费用";
            this.B取消上传费用.Click += new System.EventHandler(this.B取消上传费用_Click);
            // 
            // Bertedgf
            // 
            this.Bertedgf.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B出院办理,
            this.toolStripMenuItem9,
            this.B取消出院办理});
            this.Bertedgf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Bertedgf.Margin = new System.Windows.Forms.Padding(5);
            this.Bertedgf.Name = "Bertedgf";
            this.Bertedgf.Size = new System.Drawing.Size(69, 21);
            this.Bertedgf.Text = "出院办理";
            // 
            // B出院办理
            // 
            this.B出院办理.Name = "B出院办理";
            this.B出院办理.Size = new System.Drawing.Size(148, 22);
            this.B出院办理.Text = "出院办理";
            this.B出院办理.Click += new System.EventHandler(this.B出院办理_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(145, 6);
            // 
            // B取消出院办理
            // 
            this.B取消出院办理.Name = "B取消出院办理";
            this.B取消出院办理.Size = new System.Drawing.Size(148, 22);
            this.B取消出院办理.Text = "取消出院办理";
            this.B取消出院办理.Click += new System.EventHandler(this.B取消出院办理_Click);
            // 
            // B34rfsdfsf
            // 
            this.B34rfsdfsf.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B补偿结算,
            this.toolStripMenuItem3,
            this.B打印结算单,
            this.toolStripMenuItem4,
            this.B取消补偿结算});
            this.B34rfsdfsf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B34rfsdfsf.Margin = new System.Windows.Forms.Padding(5);
            this.B34rfsdfsf.Name = "B34rfsdfsf";
            this.B34rfsdfsf.Size = new System.Drawing.Size(69, 21);
            this.B34rfsdfsf.Text = "补偿结算";
            // 
            // B补偿结算
            // 
            this.B补偿结算.Name = "B补偿结算";
            this.B补偿结算.Size = new System.Drawing.Size(148, 22);
            this.B补偿结算.Text = "补偿结算";
            this.B补偿结算.Click += new System.EventHandler(this.B补偿结算_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(145, 6);
            // 
            // B打印结算单
            // 
            this.B打印结算单.Name = "B打印结算单";
            this.B打印结算单.Size = new System.Drawing.Size(148, 22);
            this.B打印结算单.Text = "打印结算单";
            this.B打印结算单.Click += new System.EventHandler(this.B打印结算单_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(145, 6);
            // 
            // B取消补偿结算
            // 
            this.B取消补偿结算.Name = "B取消补偿结算";
            this.B取消补偿结算.Size = new System.Drawing.Size(148, 22);
            this.B取消补偿结算.Text = "取消补偿结算";
            this.B取消补偿结算.Click += new System.EventHandler(this.B取消补偿结算_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.B修改就诊编号,
            this.toolStripSeparator2,
            this.B修改结算编号,
            this.ToolFj_,
            this.ToolFj1,
            this.ToolFj2,
            this.ToolFj3});
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Margin = new System.Windows.Forms.Padding(5);
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(69, 21);
            this.toolStripDropDownButton1.Text = "辅助功能";
            // 
            // B修改就诊编号
            // 
            this.B修改就诊编号.Name = "B修改就诊编号";
            this.B修改就诊编号.Size = new System.Drawing.Size(148, 22);
            this.B修改就诊编号.Text = "修改就诊编号";
            this.B修改就诊编号.Click += new System.EventHandler(this.B修改就诊编号_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // B修改结算编号
            // 
            this.B修改结算编号.Name = "B修改结算编号";
            this.B修改结算编号.RightToLeftAutoMirrorImage = true;
            this.B修改结算编号.Size = new System.Drawing.Size(148, 22);
            this.B修改结算编号.Text = "修改结算编号";
            this.B修改结算编号.Click += new System.EventHandler(this.B修改结算编号_Click);
            // 
            // ToolFj_
            // 
            this.ToolFj_.Name = "ToolFj_";
            this.ToolFj_.Size = new System.Drawing.Size(145, 6);
            this.ToolFj_.Visible = false;
            // 
            // ToolFj1
            // 
            this.ToolFj1.Name = "ToolFj1";
            this.ToolFj1.Size = new System.Drawing.Size(148, 22);
            this.ToolFj1.Text = "附加功能1";
            this.ToolFj1.Visible = false;
            this.ToolFj1.Click += new System.EventHandler(this.ToolFj1_Click);
            // 
            // ToolFj2
            // 
            this.ToolFj2.Name = "ToolFj2";
            this.ToolFj2.Size = new System.Drawing.Size(148, 22);
            this.ToolFj2.Text = "附加功能2";
            this.ToolFj2.Visible = false;
            this.ToolFj2.Click += new System.EventHandler(this.ToolFj2_Click);
            // 
            // ToolFj3
            // 
            this.ToolFj3.Name = "ToolFj3";
            this.ToolFj3.Size = new System.Drawing.Size(148, 22);
            this.ToolFj3.Text = "附加功能3";
            this.ToolFj3.Visible = false;
            this.ToolFj3.Click += new System.EventHandler(this.ToolFj3_Click);
            // 
            // B退出
            // 
            this.B退出.AutoToolTip = false;
            this.B退出.Image = ((System.Drawing.Image)(resources.GetObject("B退出.Image")));
            this.B退出.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.B退出.Margin = new System.Windows.Forms.Padding(5);
            this.B退出.MergeIndex = 1;
            this.B退出.Name = "B退出";
            this.B退出.Size = new System.Drawing.Size(68, 21);
            this.B退出.Text = "返回[&X]";
            this.B退出.Click += new System.EventHandler(this.ButExit_Click);
            // 
            // B全部显示
            // 
            this.B全部显示.AutoSize = true;
            this.B全部显示.BackColor = System.Drawing.Color.Transparent;
            this.B全部显示.FlatAppearance.BorderSize = 0;
            this.B全部显示.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.B全部显示.Location = new System.Drawing.Point(277, 34);
            this.B全部显示.Name = "B全部显示";
            this.B全部显示.Size = new System.Drawing.Size(66, 27);
            this.B全部显示.TabIndex = 4;
            this.B全部显示.Text = "全部显示";
            this.B全部显示.UseVisualStyleBackColor = false;
            this.B全部显示.Click += new System.EventHandler(this.B全部显示_Click);
            // 
            // T检索
            // 
            this.T检索.Location = new System.Drawing.Point(86, 36);
            this.T检索.Name = "T检索";
            this.T检索.Size = new System.Drawing.Size(182, 23);
            this.T检索.TabIndex = 3;
            this.T检索.TextChanged += new System.EventHandler(this.T检索_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(18, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "智能检索：";
            // 
            // Frm_public住院医保结算管理系统
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(700, 619);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Frm_public住院医保结算管理系统";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "医保住院结算管理系统";
            this.Load += new System.EventHandler(this.FrmZydj_Load);
            this.Shown += new System.EventHandler(this.FrmZydj_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
        private System.Windows.Forms.ToolStripButton B退出;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.TextBox T检索;
        private System.Windows.Forms.Label label1;
        private ZnCommon.MyControl.MyButtonRzz B全部显示;
        private System.Windows.Forms.ToolStripDropDownButton B34rfsdfsf;
        private System.Windows.Forms.ToolStripMenuItem B补偿结算;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem B取消补偿结算;
        private System.Windows.Forms.ToolStripDropDownButton B453fdfdfgd;
        private System.Windows.Forms.ToolStripMenuItem B费用上传;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem B入院办理修改;
        private System.Windows.Forms.ToolStripMenuItem B取消上传费用;
        private System.Windows.Forms.ToolStripMenuItem B出院办理;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem B取消出院办理;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem B修改就诊编号;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem B修改结算编号;
        private System.Windows.Forms.ToolStripButton B刷新;
        public System.Windows.Forms.ToolStripMenuItem B取消入院办理;
        public System.Windows.Forms.ToolStripDropDownButton B242433244;
        public System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        public System.Windows.Forms.ToolStripDropDownButton Bertedgf;
        public System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        public System.Windows.Forms.ToolStripMenuItem B打印结算单;
        public System.Windows.Forms.ToolStripSeparator ToolFj_;
        public System.Windows.Forms.ToolStripMenuItem ToolFj1;
        public System.Windows.Forms.ToolStripMenuItem ToolFj2;
        public System.Windows.Forms.ToolStripMenuItem ToolFj3;
        private System.Windows.Forms.ToolStripMenuItem B入院办理;


    }
}
