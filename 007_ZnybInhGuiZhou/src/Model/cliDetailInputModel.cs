/*
 * Stores one detail identifier, decoding the Base64 text given to the constructor into a plain
 * string before keeping it.
 */
using ZnybInhGuiZhou.MyClass;

namespace ZnybInhGuiZhou.Model
{
    public class cliDetailInputModel
    {
        //诊疗项目流水号
        public string DETAIL_ID { get; set; }
        /// <param name="DETAIL_ID">诊疗项目流水号(Base64字符串)</param>
        public cliDetailInputModel(string DETAIL_ID)
        {
            this.DETAIL_ID = ResTfulApiClass.Base64ToString(DETAIL_ID);
        }
    }
}
