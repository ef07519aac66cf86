namespace ZnybInhGuiZhou.MyFrm
{
    partial class Frm查询参保人信息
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
            this.myPanel1 = new ZnCommon.MyControl.MyPanel();
            this.myComboBox1 = new ZnCommon.MyControl.MyComboBox();
            this.T查询值 = new ZnCommon.MyControl.MyTextBox();
            this.B查询 = new ZnCommon.MyControl.MyButtonRzz();
            this.B确定 = new ZnCommon.MyControl.MyButtonRzz();
            this.B取消 = new ZnCommon.MyControl.MyButtonRzz();
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.myPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // myPanel1
            // 
            this.myPanel1.Controls.Add(this.myComboBox1);
            this.myPanel1.Controls.Add(this.T查询值);
            this.myPanel1.Controls.Add(this.B查询);
            this.myPanel1.Controls.Add(this.B确定);
            this.myPanel1.Controls.Add(this.B取消);
            this.myPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.myPanel1.Name = "myPanel1";
            this.myPanel1.Size = new System.Drawing.Size(800, 40);
            // 
            // myComboBox1
            // 
            this.myComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myComboBox1.Items.AddRange(new object[] { "医疗证号", "身份证号", "监护人身份证号" });
            this.myComboBox1.Location = new System.Drawing.Point(12, 9);
            this.myComboBox1.Name = "myComboBox1";
            this.myComboBox1.Size = new System.Drawing.Size(120, 25);
            // 
            // T查询值
            // 
            this.T查询值.Location = new System.Drawing.Point(140, 9);
            this.T查询值.Name = "T查询值";
            this.T查询值.Size = new System.Drawing.Size(200, 25);
            // 
            // B查询
            // 
            this.B查询.Location = new System.Drawing.Point(350, 7);
            this.B查询.Name = "B查询";
            this.B查询.Size = new System.Drawing.Size(75, 28);
            this.B查询.Text = "查询";
            this.B查询.Click += new System.EventHandler(this.B查询_Click);
            // 
            // B确定
            // 
            this.B确定.Location = new System.Drawing.Point(430, 7);
            this.B确定.Name = "B确定";
            this.B确定.Size = new System.Drawing.Size(75, 28);
            this.B确定.Text = "确定";
            this.B确定.Click += new System.EventHandler(this.B确定_Click);
            // 
            // B取消
            // 
            this.B取消.Location = new System.Drawing.Point(510, 7);
            this.B取消.Name = "B取消";
            this.B取消.Size = new System.Drawing.Size(75, 28);
            this.B取消.Text = "取消";
            this.B取消.Click += new System.EventHandler(this.B取消_Click);
            // 
            // myC1FlexGrid1
            // 
            this.myC1FlexGrid1.AllowEditing = false;
            this.myC1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.myC1FlexGrid1.DoubleClick += new System.EventHandler(this.B确定_Click);
            // 
            // Frm查询参保人信息
            // 
            this.AcceptButton = this.B查询;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.myPanel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "Frm查询参保人信息";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查询参合人员信息";
            this.Load += new System.EventHandler(this.Frm查询参保人信息_Load);
            this.myPanel1.ResumeLayout(false);
            this.myPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private ZnCommon.MyControl.MyPanel myPanel1;
        private ZnCommon.MyControl.MyComboBox myComboBox1;
        private ZnCommon.MyControl.MyTextBox T查询值;
        private ZnCommon.MyControl.MyButtonRzz B查询;
        private ZnCommon.MyControl.MyButtonRzz B确定;
        private ZnCommon.MyControl.MyButtonRzz B取消;
        private ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
    }
}
