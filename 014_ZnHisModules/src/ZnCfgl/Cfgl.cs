/*
 * Returns an empty prescription-detail table that carries CF_CFQX's columns, named CF_CFQX so that
 * rows added to it can be saved through RunDataAdd.
 */
using System.Data;
using ZnCommon.MyDataConnection;

namespace ZnCfgl.Cls
{
    public class Cfgl
    {
        /// <summary>
        /// 空的门诊处方明细表（CF_CFQX 的列）
        /// </summary>
        public DataTable GetCfqNew()
        {
            return MySql.GetDataTable("*", "CF_CFQX", "1=2");
        }
    }
}

// 只被引用的命名空间
namespace ZnCfgl.IForm { }
