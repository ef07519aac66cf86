/*
 * A read-only text dialog sized to the given width and height. The Hashtable and DataRow
 * constructors turn each entry or column into one "name：value" line. The DataTable constructor
 * shows only the first row, so an empty table throws at Rows[0].
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Ipublic.Properties;
using ZnCommon.ZnClass;

namespace Ipublic.Ifrm
{
    public partial class FrmShowTsMess : Form
    {
        public FrmShowTsMess(string mess, int width, int height)
        {
            FormCs(mess, width, height);
        }

        public FrmShowTsMess(Hashtable hs, int width, int height)
        {
            StringBuilder str = new StringBuilder();
            // Lines follow the Hashtable's enumeration order, which is not the insertion order.
            foreach (DictionaryEntry de in hs)
                str.AppendFormat("{0}：{1}\r\n", de.Key, ZnGeneral.GetValueString(de.Value).Trim());
            FormCs(str.ToString(), width, height);
        }
        public FrmShowTsMess(DataRow dr, int width, int height)
        {
            FormCs(DrToString(dr), width, height);
        }
        public FrmShowTsMess(DataTable dt, int width, int height)
        {
            FormCs(DrToString(dt.Rows[0]), width, height);
        }

        /// <summary>
        /// InitializeComponent must run first, since it creates richTextBox1. Width and height then
        /// replace the designer's size.
        /// </summary>
        private void FormCs(string mess, int width, int height)
        {
            InitializeComponent();
            Width = width;
            Height = height;
            richTextBox1.Text = mess;
        }
        private static string DrToString(DataRow dr)
        {
            StringBuilder str = new StringBuilder();
            foreach (DataColumn dc in dr.Table.Columns)
                str.AppendFormat("{0}：{1}\r\n", dc.ColumnName, ZnGeneral.GetValueString(dr[dc.ColumnName]).Trim());
            return str.ToString();
        }
    }
}
