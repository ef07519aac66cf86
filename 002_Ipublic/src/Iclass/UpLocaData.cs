/*
 * Writes settlement results for one admission number into the zy_fzxxb and GZ_YBMAIN tables, and
 * mirrors the same values into the caller's grid row so the screen matches the database. Every SQL
 * text is built with string.Format, and text values go through SqlText so that embedded single
 * quotes are doubled. The GZ_YBMAIN methods share one pattern: load the row for ZY_ZYH, create it
 * with RunDataAdd when none exists or change it and save it with RunDataEdit, then copy values
 * back to the grid row. Hashtable input is mapped by SetYbmainDrValue and dictionary input by
 * DictToDrValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZnCommon.MyDataConnection;
using System.Collections;
using ZnCommon.ZnClass;


namespace Ipublic.Iclass
{
    public class UpLocaData
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">原值</param>
        /// <returns>可放入SQL单引号内的字符串</returns>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// 更新费用颜色
        /// </summary>
        /// <param name="Zyh">就诊号</param>
        /// <param name="dZfy">总费用</param>
        /// <param name="dBsje">报销金额</param>
        /// <param name="bz">备注</param>
        public static void UpZyFzxxb(string Zyh, decimal dZfy, decimal dBsje, string bz)
        {
            // The database computes CF_GRJF from the same two numbers, so dZfy 100 and dBsje 30
            // store 70; fhbzje and cf_ybjz both receive dBsje. Decimals are placed unquoted in
            // their ToString form. When the admission number has no zy_fzxxb row, no row changes
            // and nothing is inserted.
            string strSql = string.Format(@"update zy_fzxxb set GZZFY={1},fhbzje={2},cf_ybjz={2},BZ='{3}',CF_GRJF={1}-{2} where zy_zyh='{0}'", SqlText(Zyh), dZfy, dBsje, SqlText(bz));//生成更新的SQL语句
            RunSqlCommon.RunMysql(strSql, "");
        }
        /// <summary>
        /// 更新费用颜色
        /// </summary>
        /// <param name="drGrid">界面数据行信息</param>
        /// <param name="dZfy">总费用</param>
        /// <param name="dBsje">报销金额</param>
        /// <param name="bz">备注</param>
        public static void UpZyFzxxb(DataRow drGrid, decimal dZfy, decimal dBsje, string bz)
        {
            drGrid["GZZFY"] = dZfy;//改写当前界面中的总费用值
            drGrid["fhbzje"] = dBsje;//改写当前界面中的报销金额
            drGrid["cf_ybjz"] = dBsje;//改写当前界面中的报销金额
            drGrid["CF_GRJF"] = dZfy - dBsje;//改写当前界面中的个人交费金额
            drGrid["BZ"] = bz;
            UpZyFzxxb(drGrid["xx_zyh"].ToString(), dZfy, dBsje, bz);
        }
        /// <summary>
        /// 更新 GzYbmain费用表
        /// 更新 bzbs报销次数
        /// </summary>
        /// <param name="drGrid">界面数据行信息</param>
        /// <param name="iNum">报销次数</param>
        /// <param name="dJe">个人帐户金额</param>
        public static void UpGzYbmain(ref DataRow drGrid, int iNum, decimal dJe)
        {
            drGrid["NUMS"] = iNum;//改写当前界面中的报销次数
            drGrid["PRM_YKA055"] = dJe;
            RunSqlCommon.RunMysql(string.Format(@"UPDATE GZ_YBMAIN SET NUMS={0},PRM_YKA055={1} where ZY_ZYH='{2}'", iNum, dJe, SqlText(drGrid["ZY_ZYH"])), "");
        }
        /// <summary>
        /// 将输入的数据写入 GZ_YBMAIN表
        /// </summary>
        /// <param name="mz">医疗类别</param>
        /// <param name="mzhzyh">住院号</param>
        /// <param name="hsFiel">Hashtable表，健为医保字段，值为本地字段</param>
        /// <param name="hsValue">Hashtable表,本地字段名称写入的字符串</param>
        /// <param name="drRun">本地表行</param>
        /// <param name="drGrid">界面表行 方便动态更新界面</param>
        public static void UpGzYbmain(string mz, string mzhzyh, Hashtable hsFiel,Hashtable hsValue,DataRow drRun, ref DataRow drGrid)
        {
            // Loads whole GZ_YBMAIN rows for the admission number; the schema of dtbRs is used
            // both to build a new row and to decide which grid columns are refreshed.
            DataTable dtbRs = MySql.GetDataTable("*", "GZ_YBMAIN", string.Format("ZY_ZYH='{0}'", SqlText(mzhzyh)));
            DataRow dra;
            if (dtbRs.Rows.Count == 0)//没有创建新记录
            {
                dra = dtbRs.NewRow();
                // ZY_ZYH is set after the mapping, so the admission number argument wins over any
                // mapped ZY_ZYH value.
                SetYbmainDrValue(mz, ref dra, hsFiel, hsValue,drRun);
                dra["ZY_ZYH"] = mzhzyh;
                RunSqlCommon.RunDataAdd(dra);
            }
            else//有了 修改当前记录
            {
                dra = dtbRs.Rows[0];
                SetYbmainDrValue(mz, ref dra, hsFiel, hsValue, drRun);
                RunSqlCommon.RunDataEdit(dra);
            }

            // After saving, each grid column that also exists in GZ_YBMAIN, except ID, takes the
            // stored row's value, so the screen also shows columns the mapping left unchanged.
            if (drGrid != null)
            {
                foreach (DataColumn dtc in drGrid.Table.Columns)
                {
                    if (dtbRs.Columns.Contains(dtc.ColumnName) && dtc.ColumnName.ToUpper() != "ID")
                        drGrid[dtc.ColumnName] = dra[dtc.ColumnName];
                }
            }
        }
        /// <summary>
        /// 更新GZ_YBMAIN数据表
        /// 界面数据行同时作为本地原数据行
        /// </summary>
        /// <param name="mz">门诊类型</param>
        /// <param name="hsFiel">健为医保字段，值为本地字段</param>
        /// <param name="mzhzyh">住院号</param>
        /// <param name="drGrid">界面数据行</param>
        public static void UpGzYbmain(string mz, Hashtable hsFiel, string mzhzyh, DataRow drGrid)
        {
            // Passing null for hsValue means only the column-to-column pass of SetYbmainDrValue
            // runs, and the grid row is both the source row and the row refreshed afterwards.
            UpGzYbmain(mz, mzhzyh, hsFiel, null, drGrid, ref drGrid);

        }
        /// <summary>
        /// 初始化GzYbmain表，或重置本行数据
        /// </summary>
        /// <param name="mzhzyh">住院号</param>
        /// <param name="drGrid">界面数据行</param>
        public static void UpGzYbmain(string mzhzyh, ref DataRow drGrid)
        {
            // Zeroes every decimal column except ID, and the matching grid columns, then clears
            // prm_yka103 and saves; other columns are kept. When no row exists, nothing is written
            // and the grid is left alone.
            DataTable dtbRs = MySql.GetDataTable("*", "GZ_YBMAIN", string.Format("ZY_ZYH='{0}'", SqlText(mzhzyh)));
            if (dtbRs.Rows.Count > 0)
            {
                DataRow dra = dtbRs.Rows[0];
                foreach (DataColumn dtc in dtbRs.Columns)
                {
                    if (dtc.ColumnName.ToUpper() != "ID" && dtc.DataType == typeof(decimal))
                    {
                        dra[dtc.ColumnName] = 0;
                        if (drGrid != null && drGrid.Table.Columns.Contains(dtc.ColumnName))
                        {
                            drGrid[dtc.ColumnName] = 0;
                        }
                    }
                }

                dra["prm_yka103"] = "";
                RunSqlCommon.RunDataEdit(dra);
            }
        }
        /// <summary>
        ///根据条件 设置本地插入数据
        /// </summary>
        /// <param name="mz">医疗类型</param>
        /// <param name="dr">GZ_YBMAIN表的行</param>
        /// <param name="hsFiel">左边健为医保字段，有边健为本地字段</param>
        /// <param name="hsValue">健为本地字段，值为填充的值 如果相应健匹配不上则从该值内查找</param>
        /// <param name="drRun">本地原数据行</param>
        private static void SetYbmainDrValue(string mz, ref DataRow dr, Hashtable hsFiel, Hashtable hsValue, DataRow drRun)
        {
            // First pass: for each hsValue entry, the first hsFiel entry whose value equals that
            // key, ignoring case, sets the GZ_YBMAIN column named by its hsFiel key to the hsValue
            // text. For example, hsFiel {PRM_A: "je"} and hsValue {"JE": "5"} set PRM_A to "5".
            // Mappings to "id" are skipped.
            if (hsValue != null)
            {
                foreach (DictionaryEntry de in hsValue)
                {
                    foreach (DictionaryEntry deFile in hsFiel)
                    {
                        if (deFile.Value.ToString().ToLower() == de.Key.ToString().ToLower()
                            && deFile.Value.ToString().ToLower() != "id")
                        {
                            if (dr.Table.Columns.Contains(deFile.Key.ToString()))
                                dr[deFile.Key.ToString()] = de.Value.ToString();
                            break;
                        }
                    }
                }
            }

            // Second pass: each dr column whose trimmed, lower-cased name is an hsFiel key takes
            // the drRun column that entry names. It runs after the hsValue pass, so it overwrites
            // that pass for shared columns.
            if (drRun != null)
            {
                foreach (DataColumn dtc in dr.Table.Columns)
                {
                    string dtcName = dtc.ColumnName.Trim().ToLower();
                    if (hsFiel.ContainsKey(dtcName))
                    {
                        string strZd = hsFiel[dtcName].ToString().Trim().ToLower();
                        if (drRun.Table.Columns.Contains(strZd) && strZd != "id")
                        {
                            // Numeric columns get the text converted by ZnGeneral.GetValueDecimal;
                            // other columns get the trimmed text.
                            if (dtc.DataType == typeof(decimal) || dtc.DataType == typeof(int))
                                dr[dtcName] = ZnGeneral.GetValueDecimal(ZnGeneral.GetValueString(drRun[strZd]).Trim());
                            else
                                dr[dtcName] = ZnGeneral.GetValueString(drRun[strZd]).Trim();
                        }
                    }
                }
            }
            // mz is set last, lower-cased and trimmed, so it replaces anything the mappings put
            // there.
            dr["mz"] = mz.ToLower().Trim();
        }

        /// <summary>
        /// 更新Gz_ybmain表  更新数据库后会返回当前行 可根据需求赋值给界面当前行
        /// </summary>
        /// <param name="mz">门诊类型</param>
        /// <param name="mzhzyh">住院号</param>
        /// <param name="dictUp">健为本地字段 值为该字段的值</param>
        public static DataRow UpGzYbmain(string mz, string mzhzyh, Dictionary<string,string> dictUp)
        {
            // Follows the same add-or-edit pattern as the Hashtable overload, but MZ is set only
            // when the row is new, and the saved row is returned instead of being copied into a
            // grid row.
            DataTable dtbRs = GetGzYbmainDr(mzhzyh);
            DataRow dra;
            if (dtbRs.Rows.Count == 0)//没有创建新记录
            {
                dra = dtbRs.NewRow();
                dra["ZY_ZYH"] = mzhzyh;
                dra["MZ"] = mz;        
                DictToDrValue(ref dra, dictUp);                                                
                RunSqlCommon.RunDataAdd(dra);
            }
            else//有了 修改当前记录
            {
                dra = dtbRs.Rows[0];
                DictToDrValue(ref dra, dictUp);
                RunSqlCommon.RunDataEdit(dra);
            }

            return dra;
        }
        /// <summary>
        /// 根据住院号查找GZ_YBMAIN的Datatable数据行
        /// </summary>
        /// <param name="mzhzyh">住院号</param>
        /// <returns>返回DataTable数据行，如果没有则返回一个空表DataTable.NewRow()行则为空行</returns>
        public static DataTable GetGzYbmainDr(string mzhzyh)
        {
            return MySql.GetDataTable("*", "GZ_YBMAIN", string.Format("ZY_ZYH='{0}'", SqlText(mzhzyh)));
        }
        /// <summary>
        /// 将字典内容写入表行
        /// </summary>
        /// <param name="dr">数据表行</param>
        /// <param name="updict">数据行字典</param>
        private static void DictToDrValue(ref DataRow dr, Dictionary<string, string> updict)
        {
            // Keys and values are trimmed; a key naming no column of dr makes the DataRow indexer
            // throw, and a null value fails at Trim.
            foreach (KeyValuePair<string, string> kp in updict)
            {
                dr[kp.Key.Trim()] = kp.Value.Trim();
            }
            dr.EndEdit();//结束编辑 防止内存中有数据没有写入数据库
        }
        /// <summary>
        /// 删除GzYbmain中的一行
        /// </summary>
        /// <param name="zyh">住院号</param>
        public static void DelGzYbmainRow(string zyh)
        {
            // Removes the GZ_YBMAIN rows matching ZY_ZYH = zyh through RunSqlCommon.RunDataDel.
            RunSqlCommon.RunDataDel("GZ_YBMAIN", string.Format("ZY_ZYH='{0}'", SqlText(zyh)), "");
        }
    }
}
