namespace ZnybInhGuiZhou.MyFrm
{
    partial class Frm贵州新农合门诊结算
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.T成员编码 = new ZnCommon.MyControl.MyTextBox();
            this.T姓名 = new ZnCommon.MyControl.MyTextBox();
            this.T性别 = new ZnCommon.MyControl.MyTextBox();
            this.T身份证 = new ZnCommon.MyControl.MyTextBox();
            this.T家庭编码 = new ZnCommon.MyControl.MyTextBox();
            this.B查询人员 = new ZnCommon.MyControl.MyButtonRzz();
            this.B结算 = new ZnCommon.MyControl.MyButtonRzz();
            this.B退出 = new ZnCommon.MyControl.MyButtonRzz();
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.T成员编码);
            this.groupBox1.Controls.Add(this.T姓名);
            this.groupBox1.Controls.Add(this.T性别);
            this.groupBox1.Controls.Add(this.T身份证);
            this.groupBox1.Controls.Add(this.T家庭编码);
            this.groupBox1.Controls.Add(this.B查询人员);
            this.groupBox1.Controls.Add(this.B结算);
            this.groupBox1.Controls.Add(this.B退出);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(860, 60);
            this.groupBox1.Text = "参合人员（成员编码、姓名、性别、身份证、家庭编码）";
            // 
            // T成员编码
            // 
            this.T成员编码.Location = new System.Drawing.Point(10, 25);
            this.T成员编码.Name = "T成员编码";
            this.T成员编码.ReadOnly = true;
            this.T成员编码.Size = new System.Drawing.Size(110, 25);
            // 
            // T姓名
            // 
            this.T姓名.Location = new System.Drawing.Point(125, 25);
            this.T姓名.Name = "T姓名";
            this.T姓名.ReadOnly = true;
            this.T姓名.Size = new System.Drawing.Size(70, 25);
            // 
            // T性别
            // 
            this.T性别.Location = new System.Drawing.Point(200, 25);
            this.T性别.Name = "T性别";
            this.T性别.ReadOnly = true;
            this.T性别.Size = new System.Drawing.Size(35, 25);
            // 
            // T身份证
            // 
            this.T身份证.Location = new System.Drawing.Point(240, 25);
            this.T身份证.Name = "T身份证";
            this.T身份证.ReadOnly = true;
            this.T身份证.Size = new System.Drawing.Size(150, 25);
            // 
            // T家庭编码
            // 
            this.T家庭编码.Location = new System.Drawing.Point(395, 25);
            this.T家庭编码.Name = "T家庭编码";
            this.T家庭编码.ReadOnly = true;
            this.T家庭编码.Size = new System.Drawing.Size(110, 25);
            // 
            // B查询人员
            // 
            this.B查询人员.Location = new System.Drawing.Point(515, 23);
            this.B查询人员.Name = "B查询人员";
            this.B查询人员.Size = new System.Drawing.Size(90, 28);
            this.B查询人员.Text = "查询人员";
            this.B查询人员.Click += new System.EventHandler(this.B查询人员_Click);
            // 
            // B结算
            // 
            this.B结算.Location = new System.Drawing.Point(610, 23);
            this.B结算.Name = "B结算";
            this.B结算.Size = new System.Drawing.Size(90, 28);
            this.B结算.Text = "补偿结算";
            this.B结算.Click += new System.EventHandler(this.B结算_Click);
            // 
            // B退出
            // 
            this.B退出.Location = new System.Drawing.Point(705, 23);
            this.B退出.Name = "B退出";
            this.B退出.Size = new System.Drawing.Size(90, 28);
            this.B退出.Text = "退出";
            this.B退出.Click += new System.EventHandler(this.B退出_Click);
            // 
            // myC1FlexGrid1
            // 
            this.myC1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            // 
            // Frm贵州新农合门诊结算
            // 
            this.ClientSize = new System.Drawing.Size(860, 460);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Name = "Frm贵州新农合门诊结算";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新农合门诊结算";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private ZnCommon.MyControl.MyTextBox T成员编码;
        private ZnCommon.MyControl.MyTextBox T姓名;
        private ZnCommon.MyControl.MyTextBox T性别;
        private ZnCommon.MyControl.MyTextBox T身份证;
        private ZnCommon.MyControl.MyTextBox T家庭编码;
        private ZnCommon.MyControl.MyButtonRzz B查询人员;
        private ZnCommon.MyControl.MyButtonRzz B结算;
        private ZnCommon.MyControl.MyButtonRzz B退出;
        private ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
    }
}
