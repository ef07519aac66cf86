namespace CynoBex.MyFrm
{
    partial class Frm2_1门诊前台结算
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.T社保号 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.T身份证号 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.T姓名 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.C医疗类别 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.C病种 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.T付费方式 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.T诊断编码 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.T诊断名称 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.C结算类型 = new System.Windows.Forms.ComboBox();
            this.T人员信息 = new System.Windows.Forms.Label();
            this.B读卡 = new System.Windows.Forms.Button();
            this.B查询 = new System.Windows.Forms.Button();
            this.B结算 = new System.Windows.Forms.Button();
            this.B退出 = new System.Windows.Forms.Button();
            this.myC1FlexGrid1 = new ZnCommon.MyControl.MyC1FlexGrid();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.T社保号);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.T身份证号);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.T姓名);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.C医疗类别);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.C病种);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.T付费方式);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.T诊断编码);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.T诊断名称);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.C结算类型);
            this.panel1.Controls.Add(this.T人员信息);
            this.panel1.Controls.Add(this.B读卡);
            this.panel1.Controls.Add(this.B查询);
            this.panel1.Controls.Add(this.B结算);
            this.panel1.Controls.Add(this.B退出);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 144);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "社保号";
            // 
            // T社保号
            // 
            this.T社保号.Location = new System.Drawing.Point(75, 12);
            this.T社保号.Name = "T社保号";
            this.T社保号.Size = new System.Drawing.Size(170, 23);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(250, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Text = "身份证号";
            // 
            // T身份证号
            // 
            this.T身份证号.Location = new System.Drawing.Point(315, 12);
            this.T身份证号.Name = "T身份证号";
            this.T身份证号.Size = new System.Drawing.Size(170, 23);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(490, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 20);
            this.label3.Text = "姓名";
            // 
            // T姓名
            // 
            this.T姓名.Location = new System.Drawing.Point(555, 12);
            this.T姓名.Name = "T姓名";
            this.T姓名.Size = new System.Drawing.Size(130, 23);
            this.T姓名.ReadOnly = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 20);
            this.label4.Text = "医疗类别";
            // 
            // C医疗类别
            // 
            this.C医疗类别.Location = new System.Drawing.Point(75, 44);
            this.C医疗类别.Name = "C医疗类别";
            this.C医疗类别.Size = new System.Drawing.Size(170, 23);
            this.C医疗类别.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(250, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 20);
            this.label5.Text = "病种";
            // 
            // C病种
            // 
            this.C病种.Location = new System.Drawing.Point(315, 44);
            this.C病种.Name = "C病种";
            this.C病种.Size = new System.Drawing.Size(170, 23);
            this.C病种.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(490, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 20);
            this.label6.Text = "付费方式";
            // 
            // T付费方式
            // 
            this.T付费方式.Location = new System.Drawing.Point(555, 44);
            this.T付费方式.Name = "T付费方式";
            this.T付费方式.Size = new System.Drawing.Size(130, 23);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(60, 20);
            this.label7.Text = "诊断编码";
            // 
            // T诊断编码
            // 
            this.T诊断编码.Location = new System.Drawing.Point(75, 76);
            this.T诊断编码.Name = "T诊断编码";
            this.T诊断编码.Size = new System.Drawing.Size(170, 23);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(250, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 20);
            this.label8.Text = "诊断名称";
            // 
            // T诊断名称
            // 
            this.T诊断名称.Location = new System.Drawing.Point(315, 76);
            this.T诊断名称.Name = "T诊断名称";
            this.T诊断名称.Size = new System.Drawing.Size(170, 23);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(490, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(60, 20);
            this.label9.Text = "结算类型";
            // 
            // C结算类型
            // 
            this.C结算类型.Location = new System.Drawing.Point(555, 76);
            this.C结算类型.Name = "C结算类型";
            this.C结算类型.Size = new System.Drawing.Size(130, 23);
            this.C结算类型.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // T人员信息
            // 
            this.T人员信息.Location = new System.Drawing.Point(10, 112);
            this.T人员信息.Name = "T人员信息";
            this.T人员信息.Size = new System.Drawing.Size(420, 20);
            // 
            // B读卡
            // 
            this.B读卡.Location = new System.Drawing.Point(440, 108);
            this.B读卡.Name = "B读卡";
            this.B读卡.Size = new System.Drawing.Size(72, 28);
            this.B读卡.Text = "读卡";
            this.B读卡.Click += new System.EventHandler(this.B读卡_Click);
            // 
            // B查询
            // 
            this.B查询.Location = new System.Drawing.Point(520, 108);
            this.B查询.Name = "B查询";
            this.B查询.Size = new System.Drawing.Size(72, 28);
            this.B查询.Text = "查询";
            this.B查询.Click += new System.EventHandler(this.B查询_Click);
            // 
            // B结算
            // 
            this.B结算.Location = new System.Drawing.Point(600, 108);
            this.B结算.Name = "B结算";
            this.B结算.Size = new System.Drawing.Size(72, 28);
            this.B结算.Text = "结算";
            this.B结算.Click += new System.EventHandler(this.B结算_Click);
            // 
            // B退出
            // 
            this.B退出.Location = new System.Drawing.Point(680, 108);
            this.B退出.Name = "B退出";
            this.B退出.Size = new System.Drawing.Size(72, 28);
            this.B退出.Text = "退出";
            this.B退出.Click += new System.EventHandler(this.B退出_Click);
            // 
            // myC1FlexGrid1
            // 
            this.myC1FlexGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myC1FlexGrid1.Location = new System.Drawing.Point(0, 144);
            this.myC1FlexGrid1.Name = "myC1FlexGrid1";
            this.myC1FlexGrid1.Size = new System.Drawing.Size(784, 317);
            // 
            // Frm2_1门诊前台结算
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 461);
            this.Controls.Add(this.myC1FlexGrid1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinimizeBox = false;
            this.Name = "Frm2_1门诊前台结算";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "门诊前台结算";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myC1FlexGrid1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox T社保号;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox T身份证号;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox T姓名;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox C医疗类别;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox C病种;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox T付费方式;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox T诊断编码;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox T诊断名称;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox C结算类型;
        private System.Windows.Forms.Label T人员信息;
        private System.Windows.Forms.Button B读卡;
        private System.Windows.Forms.Button B查询;
        private System.Windows.Forms.Button B结算;
        private System.Windows.Forms.Button B退出;
        private ZnCommon.MyControl.MyC1FlexGrid myC1FlexGrid1;
    }
}
