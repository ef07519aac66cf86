/*
 * Builds XML from strings, hash tables, dictionaries and DataTables, reads XML back into
 * DataTables, and loads tab-separated text files into DataTables. CreateXmlDocument returns a root
 * element, and each NewXmlNode overload creates elements through the given node's OwnerDocument,
 * so they work on that root or its descendants. GetXmlToDt and GetDataTableToXml share one
 * convention: a column whose name starts with "@" stands for an attribute, and any other column
 * for a child element. Parsing sets XmlResolver to null, so external resources named in the input
 * are not fetched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Collections;
using ZnCommon.ZnClass;
using System.Data;
using System.IO;

namespace Ipublic.Iclass
{
    public class XmlClass
    {
        /// <summary>
        /// 创建新的xml文档
        /// </summary>
        /// <param name="bm">编码</param>
        /// <param name="nodeName">接点名称</param>
        /// <returns>返回根节点</returns>
        public XmlElement CreateXmlDocument(string bm, string nodeName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // The declaration has version 1.0, the given encoding name and standalone="yes"; the
            // document can be reached only through the returned element's OwnerDocument.
            XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", bm, "yes");
            xmlDoc.AppendChild(xmldecl);
            XmlElement root = xmlDoc.CreateElement(nodeName);
            xmlDoc.AppendChild(root);
            return root;
        }
        /// <summary>
        ///创建 一个新节点
        /// </summary>
        /// <param name="xmlnode">根节点</param>
        /// <param name="nodeName">节点名称</param>
        /// <returns>返回一个XmlNode</returns>
        public XmlNode NewXmlNode(ref XmlNode xmlnode, string nodeName)
        {

            // Returns the new empty element so that children can be added under it. A node without
            // an owner document, such as an XmlDocument itself, gets nothing appended, and null is
            // returned.
            XmlElement node = null;
            XmlDocument xmlDoc = xmlnode.OwnerDocument;
            if (xmlDoc != null)
            {
                node = xmlDoc.CreateElement(nodeName);
                xmlnode.AppendChild(node);
            }


            return node;
        }
        /// <summary>
        /// 创建一个XML子节点
        /// </summary>
        /// <param name="xmlnode">XML根节点</param>
        /// <param name="nodeName">子节点名称</param>
        /// <param name="nodeValue">子节点值</param>
        public void NewXmlNode(ref XmlNode xmlnode, string nodeName, string nodeValue)
        {
            // Name and text are trimmed, and the value passes through ZnGeneral.GetValueString; a
            // null node, or one without an owner document, is ignored without error.
            if (xmlnode != null)
            {
                XmlDocument xmlDoc = xmlnode.OwnerDocument;
                if (xmlDoc != null)
                {
                    XmlElement xNode = xmlDoc.CreateElement(nodeName.Trim());
                    xNode.InnerText = ZnGeneral.GetValueString(nodeValue).Trim();
                    xmlnode.AppendChild(xNode);
                }
            }
        }
        /// <summary>
        /// 写入Xml节点
        /// </summary>
        /// <param name="xmlnode">根节点</param>
        /// <param name="strKey">子节点名称列表</param>
        /// <param name="strValue">子节点值列表</param>
        public void NewXmlNode(XmlNode xmlnode, string[] strKey, string[] strValue)
        {
            // Pairs names and values by position, so strValue needs at least as many entries as
            // strKey; {"a","b"} with {"1","2"} appends <a>1</a><b>2</b>. Here the ref argument is
            // the local parameter, so the caller's variable is never reassigned.
            for (int i = 0; i < strKey.Length; i++)
            {
                NewXmlNode(ref xmlnode, strKey[i], strValue[i]);
            }
        }
        /// <summary>
        /// 写入XML子节点
        /// </summary>
        /// <param name="xmlnode">根节点</param>
        /// <param name="hs">哈希表</param>
        public void NewXmlNode(ref XmlNode xmlnode, Hashtable hs)
        {
            // Hashtable enumeration order is not insertion order, so the child elements may come
            // out in any order; a null entry value throws at ToString.
            if (hs != null)
            {
                foreach (DictionaryEntry de in hs)
                {
                    NewXmlNode(ref xmlnode, de.Key.ToString(), de.Value.ToString());
                }
            }
        }
        /// <summary>
        /// 写入字词表
        /// </summary>
        /// <param name="xmlnode">根节点</param>
        /// <param name="dict">字词表</param>
        public void NewXmlNode(ref XmlNode xmlnode, Dictionary<string, string> dict)
        {
            // Appends one child per pair in the dictionary's enumeration order; a null dictionary
            // adds nothing.
            if (dict != null)
            {
                foreach (KeyValuePair<string, string> kp in dict)
                {
                    NewXmlNode(ref xmlnode, kp.Key, kp.Value);
                }
            }
        }
        /// <summary>
        /// 写入Xml节点
        /// </summary>
        /// <param name="xmlnode">根节点</param>
        /// <param name="dt">数据表</param>
        /// <param name="nodeName">要创建节点的名称</param>
        public void NewXmlNode(ref XmlNode xmlnode, DataTable dt, string nodeName)
        {
            // Appends one nodeName element per row, each with one child per column named after
            // that column and holding the cell's text; all columns become elements here, with no
            // attribute handling. An empty table adds nothing.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                XmlDocument xmlDoc = xmlnode.OwnerDocument;
                if (xmlDoc != null)
                {
                    XmlNode xNode = xmlDoc.CreateElement(nodeName);
                    xmlnode.AppendChild(xNode);
                    foreach (DataColumn dtc in dt.Columns)
                    {
                        NewXmlNode(ref xNode, dtc.ColumnName, ZnGeneral.GetValueString(dt.Rows[i][dtc.ColumnName]));
                    }
                }
            }
        }
        /// <summary>
        /// 读取XML节点 如果有多个则只返回第一个，如果为空则返回 “”
        /// </summary>
        /// <param name="xmlDoc">XML文档</param>
        /// <param name="xmlnodeName">Xml节点</param>
        /// <returns></returns>
        public string QueryXmlNode(string xmlDoc, string xmlnodeName)
        {
            // xmlnodeName is used as an XPath expression exactly as given, without the "//" that
            // GetXmlToDt adds, so a bare name matches only the document element. InnerXml returns
            // the content including any child markup, and LoadXml throws on malformed input.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xmlDoc);
            XmlNode xNode = xmldoc.SelectSingleNode(xmlnodeName);
            if (xNode != null)
                return xNode.InnerXml;
            return "";
        }


        /// <summary>
        /// 从XML数据内查找DataRow
        /// </summary>
        public DataRow GetXmlToDr(string xmlStr, string nodeName)
        {
            return GetXmlToDr(xmlStr, nodeName, null);
        }

        /// <summary>
        ///  从XML数据内查找指定表单DataRow
        /// </summary>
        /// <param name="xmlStr">xml字串</param>
        /// <param name="nodeName">XML字串节点名称</param>
        /// <param name="colName">词到哈希表，健为XML中字段名称值为表单中字段名称</param>
        /// <returns>如果有多个返回第一个，如果为空则返回 null</returns>
        public DataRow GetXmlToDr(string xmlStr, string nodeName, Hashtable colName)
        {
            // Builds the whole table through GetXmlToDt and returns its first row, or null when
            // nothing matched; the row stays attached to its table, so its columns carry the
            // renamed names.
            DataTable dtb = GetXmlToDt(xmlStr, nodeName, colName);
            DataRow drb = null;
            if (dtb != null && dtb.Rows.Count > 0)
            {
                drb = dtb.Rows[0];
                UpTableColName(ref dtb, colName);
            }
            return drb;
        }

        /// <summary>
        /// 将XML字串 转换为 数据表
        /// </summary>
        /// <param name="xmlStr">XML字串</param>
        /// <param name="nodeName">XML字串节点名称</param>
        /// <returns></returns>
        public DataTable GetXmlToDt(string xmlStr, string nodeName)
        {
            return GetXmlToDt(xmlStr, nodeName, null);
        }
        /// <summary>
        /// 将XML字串 转换为 数据表,并指定相应的列名称
        /// </summary>
        /// <param name="xmlStr">XML字串</param>
        /// <param name="nodeName">XML字串节点名称</param>
        /// <param name="colName">列名称转换,健为XML中字段名称值为表单中字段名称</param>
        /// <returns></returns>
        public DataTable GetXmlToDt(string xmlStr, string nodeName, Hashtable colName)
        {
            // Slashes are stripped and "//" is put in front, so "/ROW/" becomes "//ROW" and
            // matches ROW elements at any depth.
            nodeName = "//" + nodeName.Trim(new char[] { '/' });
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xmlStr);
            XmlNodeList xNodeList = xmldoc.SelectNodes(nodeName);
            DataTable dt = null;
            if (xNodeList != null)
            {
                dt = new DataTable();
                // Each matched element gives one row: attributes become "@name" columns, and child
                // nodes become columns holding their trimmed inner text. Columns are added the
                // first time they are met, so an element lacking a field leaves DBNull there, and
                // a repeated child name keeps the last value. Columns get the default string type,
                // and with no match the table is empty, not null.
                for (int i = 0; i < xNodeList.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    XmlElement xmlElement = (XmlElement)xNodeList.Item(i);
                    if (xmlElement != null)
                    {
                        for (int k = 0; k < xmlElement.Attributes.Count; k++)
                        {
                            string colname = "@" + xmlElement.Attributes[k].Name.Trim();
                            if (!dt.Columns.Contains(colname))
                            {
                                dt.Columns.Add(colname);
                            }
                            dr[colname] = xmlElement.Attributes[k].Value.Trim();
                        }
                        for (int j = 0; j < xmlElement.ChildNodes.Count; j++)
                        {
                            XmlNode xN = xmlElement.ChildNodes.Item(j);
                            if (xN != null)
                            {
                                string colname = xN.Name.Trim();
                                if (!dt.Columns.Contains(colname))
                                {
                                    dt.Columns.Add(colname);
                                }
                                dr[colname] = xN.InnerText.Trim();
                            }
                        }
                    }
                    dt.Rows.Add(dr);
                }
            }
            if (dt != null)
            {
                UpTableColName(ref dt, colName);
            }

            return dt;
        }
        /// <summary>
        /// 将datatable转换为XML文档
        /// </summary>
        /// <param name="dt">源数据表， 如果列名以@开头 则该列为属性，否则为节点</param>
        /// <param name="root">根节点</param>
        /// <param name="NodeName">XML中节点的名称</param>
        /// <returns></returns>
        public static string GetDataTableToXml(DataTable dt, XmlElement root, string NodeName)
        {
            // Appends one NodeName element per row to root. "@" columns become attributes with
            // every "@" removed from the name; other columns become child elements holding the
            // cell's ToString text, and DBNull gives empty text. Returns the InnerXml of the whole
            // owner document, including the declaration and anything already there.
            string strXml = string.Empty;
            XmlDocument xmlDoc = root.OwnerDocument;
            if (xmlDoc != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    XmlElement xNode = xmlDoc.CreateElement(NodeName);

                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (dt.Columns[j].ColumnName.StartsWith("@"))
                        {
                            string strcolName = dt.Columns[j].ColumnName.Replace("@", "");
                            xNode.SetAttribute(strcolName, dt.Rows[i][j].ToString());
                        }
                        else
                        {
                            XmlElement xN = xmlDoc.CreateElement(dt.Columns[j].ColumnName);
                            xN.InnerText = dt.Rows[i][j].ToString();
                            xNode.AppendChild(xN);
                        }
                    }
                    root.AppendChild(xNode);
                }

                strXml = xmlDoc.InnerXml;
            }
            return strXml;
        }
        /// <summary>
        /// Renames each column named by a key of hs to the trimmed value; keys without a matching
        /// column are ignored, and a null or empty hs leaves dt unchanged.
        /// </summary>
        private void UpTableColName(ref DataTable dt, Hashtable hs)
        {
            if (hs != null && hs.Count > 0)
            {
                foreach (DictionaryEntry de in hs)
                {
                    if (dt.Columns.Contains(de.Key.ToString()))
                    {
                        dt.Columns[de.Key.ToString()].ColumnName = de.Value.ToString().Trim();
                    }
                }
            }
        }

        /// <summary>
        /// 将文件读入一个Datatable表内
        /// </summary>
        /// <param name="strFilePath">读入文件名</param>
        /// <param name="strFiels">字段名 字段名数组与文件中字段相对应</param>
        /// <returns></returns>
        public DataTable FileToDatatable(string strFilePath, string[] strFiels)
        {
            // Reads the file with Encoding.Default and splits each line on tabs. The first
            // strFiels.Length fields fill the named string columns in order, and extra fields are
            // dropped. Lines with fewer fields are skipped, which includes blank lines when more
            // than one name is given. Names {a,b} with the line "x\ty\tz" give a=x and b=y.
            DataTable dtb = new DataTable();
            foreach (string strCol in strFiels)
            {
                dtb.Columns.Add(strCol, typeof(string));
            }
            string[] strFil = System.IO.File.ReadAllLines(strFilePath, System.Text.Encoding.Default);
            foreach (string strRow in strFil)
            {
                string[] arrCol = strRow.Split('\t');
                if (arrCol.Length >= strFiels.Length)
                {
                    DataRow drb = dtb.NewRow();
                    for (int i = 0; i < strFiels.Length; i++)
                    {
                        drb[strFiels[i]] = arrCol[i].Trim();
                    }
                    dtb.Rows.Add(drb);
                }
            }
            return dtb;
        }
        /// <summary>
        /// 将文件读入一个Datatable表内
        /// </summary>
        /// <param name="strFilePath">读入文件名</param>
        /// <param name="strFiels">字段名 字段名数组与文件中字段相对应</param>
        /// <param name="pyFile">拼音码所在列的字段名 下标1为 要 填写拼音码的字段名 ，小标2为 填写汉字所在的列名 可为NULL</param>
        /// <param name="dt">DataTable表 应限定好列名最大长度</param>
        /// <returns></returns>
        public DataTable FileToDatatable(string strFilePath, string[] strFiels, string[] pyFile, ref DataTable dt)
        {
            // Clears dt's rows and refills it in place, keeping its columns, so the caller's table
            // and the returned table are the same object.
            DataTable dtCn = null;
            dt.Rows.Clear();
            string[] strFil = File.ReadAllLines(strFilePath, System.Text.Encoding.Default);
            foreach (string strRow in strFil)
            {

                // Blank lines are skipped, but a short line still yields a row whose missing
                // fields keep the column defaults.
                if (!string.IsNullOrEmpty(strRow.Trim()))
                {
                    string[] arrCol = strRow.Split('\t');
                    DataRow drb = dt.NewRow();
                    for (int i = 0; i < strFiels.Length; i++)
                    {
                        if (arrCol.Length > i) //因为有的文件后面会只存在一个 \n这样的列 故需要限定范围
                        {
                            string strCol = arrCol[i].Trim();
                            // An unlimited column has MaxLength -1, so only limited columns are
                            // cut; with MaxLength 4, "ABCDEF" is stored as "ABCD".
                            int imxLeng = dt.Columns[strFiels[i]].MaxLength;
                            if (imxLeng >= 0 && strCol.Length > imxLeng)
                            {
                                strCol = strCol.Substring(0, imxLeng);
                            }
                            drb[strFiels[i]] = strCol;
                        }
                    }
                    // Reads column pyFile[0] after the line is loaded and stores element 0 of
                    // ZnGeneral.StrToWbPy's result in column pyFile[1]. dtCn starts as null and is
                    // passed by ref, so whatever the call puts in it carries over to the next row.
                    if (pyFile != null)
                    {
                        drb[pyFile[1]] = ZnGeneral.StrToWbPy(ref dtCn,drb[pyFile[0]].ToString())[0];
                    }
                    dt.Rows.Add(drb);
                }
            }
            return dt;
        }

    }
}
