/*
 * Stand-in for dblib.dll, the Xingtai insurance service library, entry point
 *   int comminterface(business code, input "a|b|…", reply buffer, card)
 * (DrareTo.MyClass.XtInterfacClass.Irun). It answers each business code that MyHisClass sends
 * with the pipe-separated fields MyHisClass parses for it, ended by the service's "|XX" marker;
 * codes that only do something (upload, delete, admission) answer "1".
 * Each field takes the value of the input field of the same name, else the value of that name in
 * dblib.txt beside this library: UTF-8 "name=value" lines that the tester writes (the person whose
 * card is in the reader, and what the insurer works out for them).
 * Failures: no dblib.txt (service not reachable) -1 with no text; an input 个人编号 other than
 * the one on record -1 "无此参保人员"; a code it does not know -2. The card is not checked.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

#define RYXX "个人编号|身份证号|单位编号|IC卡号|姓名|性别|出生日期|人员类别|参保日期|人员状态|变更日期|定点医院1|定点医院2|定点医院3|定点医院4|定点医院5|出院日期|住院状态|预留字段1|预留字段2|预留字段3|区号|单位类型|预留字段4|公务员|缴费月数|职务级别|定点医院名1|定点医院名2|定点医院名3|慢性病医院1|慢性病医院2|慢性病医院3|慢性病医院4|慢性病医院5|定点医院名4|定点医院名5|老医保编号|单位名称|行政级别|预留字段5|预留字段6|灵活就业标志|逻辑卡号|预留字段7|职工居民区分标志|个人ID|单位ID|参加工作日期|年度|历年结转|本年注入|刷新时间|费用合计|住院次数|帐户支出|统筹支出|个人支付|自费|结转金累计|住院统筹|门诊大病统筹|门诊特殊统筹累计|门诊特殊疾病起付标准累计|家庭病床累计|符合基本医疗累计|进入统筹累计|预留字段8|公务员统筹累计|预留字段9|居民普通门诊统筹支付累计|预留字段10|住院符合基本医疗|慢性病起付标准|居民普通门诊统筹符合基本医疗|大型检查统筹累计|大型检查符合基本医疗|门诊特殊病符合基本医疗|转外门诊统筹累计|转外门诊符合基本医疗"
#define FSXX "封锁标志|封锁开始时间|封锁结束时间|封锁原因|封锁级别"
#define YPXX "费用等级|门诊自付比例|住院自付比例|药品最高限价|费用类别|限制性用药标志|限制性用药说明|是否儿童用药标志"
#define ZLXX "费用等级|门诊自付比例|住院自付比例|最高限价|限价标志|特殊诊疗标志|特殊诊疗限价|门诊费用类别|住院费用类别|体内置换材料标志"
#define MZJS "医疗费用总额|符合基本医疗保险费用金额|符合基本医疗保险外自费金额|特检自付金额|特检统筹支付金额|特治自付金额|特治统筹支付金额|个人帐户支付金额|统筹支付金额|现金支付金额|公务员补助支出金额|结算后IC卡余额|帐户应支付|进入大病部分|大病支付金额|超过大病封顶线|本年历次大病支付累计|备注"
#define ZYJS "医疗费总额|医保外自费金额|乙类自费金额|贫困人口起付线报销|贫困人口基本医疗提高|特治自付金额|特治统筹支付金额|起付标准自付金额|分段自付金额|超过统筹封顶线个人自付金额|历次符合基本医疗保险累计金额|符合基本医疗保险费用金额|预留字段|进入统筹费用金额|帐户支付金额|统筹支付金额|现金支付金额|公务员补助支出金额|结算后IC卡余额|起付线标准|帐户应支付|本年住院次数|进入大病部分|大病支付金额|超过大病封顶线|本年历次大病支付累计|备注|医院负担金额|贫困人口大病报销|贫困人口大病提高一段报销|贫困人口大病提高四段报销|贫困人口民政救助|备注1|备注2|备注3|备注4|备注5"
#define JSHT "医疗费用总额|现金支付金额|结算后IC卡余额"
#define ZYJSD "医保中心名称|医院住院号|单据号|定点医院名称|科室|出院次数|患者姓名|住院号|入院日期|出院日期|住院天数|个人编号|IC卡号|人员类别|是否公务员|床位费|西药|中成药|中草药|化验|检查|治疗|放射|手术|血费|输氧|冷暖|其他|合计|实收金额|甲类药费|甲类诊疗|标准床费|乙类药费|乙类诊疗|自费药费|自费诊疗|超标床费|起付标准|其他自费|进入统筹基金金额|统筹基金支付|本年度统筹基金支付|进入大病基金金额|大病基金支付|本年度大病基金支付|基本医疗自付金额|公务员基金支付|本次结算后负担余额|自付自费金额合计|其中个人账户支付|本次支付后个人账户余额|个人支付现金|押金|退或补现金|经办人|结算日期"
#define SYYP "费用等级登记|门诊自付比例|住院自付比例|药品最高限价|费用类别"
#define SYBA "生育备案证号|经办时间|审批状态"
#define SYJS "医疗费总额|生育医疗费定额补贴限额|生育医疗费定额补贴金额|个人自付|起付线"
#define SYTF "医疗费用总额|现金支付金额"
#define SYJG "费用等级|费用类别|本地价格|中心价格"
#define SYJSD "医院名称|住院号|单据号|个人编号|姓名|科室|入院日期|出院日期|住院天数|床位费|中草药|接生费|手术费|冷暖费|治疗费|婴儿费|血费|西药|检查|医疗|氧气|中成|化验|放射|监护|其他|总费用|补贴标准|补贴金额|现金支付|预交金|经办人|结算日期"

/* business code, names of the input fields, names of the reply fields ("" = answers "1") */
static const char *BIZ[][3] = {
    {"AB31KC01", "个人编号", RYXX},                                   /* 读人员信息 */
    {"AB31KC08", "个人编号", FSXX},                                   /* 封锁信息 */
    {"AB51KC08", "个人编号", FSXX},                                   /* 生育封锁信息 */
    {"BB310000", "个人编号|门诊住院号|单据号", ""},                    /* 删除上传数据 */
    {"BB310001", "个人编号|门诊住院号", ""},                           /* 数据传输 */
    {"BB31KA02", "医院药品代码", YPXX},
    {"BB31KA03", "医院诊疗项目代码", ZLXX},
    {"BB31KA04", "医院项目代码", SYJG},
    {"BB31KC20", "个人编号|输血种类|审批疾病编码", "输血记录标志"},
    {"BB31TSXX", "个人编号", "特病信息"},                              /* 编码|名称|编码|名称… */
    {"BB31ZK06", "疾病代码|药品编码", "药品审批标志"},
    {"BC311002", "个人编号|门诊号|医疗类别|单据号|经办人|家庭成员个人编号", MZJS},
    {"CC311002", "个人编号|门诊号|医疗类别|单据号|经办人|家庭成员个人编号", MZJS},
    {"DC311002", "个人编号|门诊号|单据号|经办人", JSHT},
    {"CC311001", "个人编号|门诊号", ""},
    {"DC311001", "个人编号|门诊号", ""},
    {"BC311003", "个人编号|住院号|医疗类别|单据号|经办人|支付方式|个付金额|家庭成员个人编号|医疗费总额", ZYJS},
    {"CC311003", "个人编号|住院号|医疗类别|单据号|经办人|支付方式|个付金额|家庭成员个人编号|医疗费总额", ZYJS},
    {"DC311003", "个人编号|住院号|单据号|经办人", JSHT},
    {"BB310003", "个人编号|住院号|单据号|经办人", ZYJSD},
    {"BB51MA02", "医院药品代码", SYYP},
    {"BB51MA03", "医院诊疗项目代码", ZLXX},
    {"BB51MC01", "个人编号|生育类别", SYBA},
    {"BB510001", "个人编号|住院号", ""},
    {"BB510000", "个人编号|住院号|单据号", ""},
    {"CC511001", "个人编号|住院号|生育备案证号", ""},
    {"DC511001", "个人编号|住院号", ""},
    {"BC511003", "个人编号|住院号|单据号|生育备案证号|医疗费总额|经办人", SYJS},
    {"CC511003", "个人编号|住院号|单据号|生育备案证号|医疗费总额|经办人", SYJS},
    {"DC511002", "个人编号|住院号|单据号|经办人", SYTF},
    {"BB511002", "个人编号|住院号|单据号|经办人", SYJSD},
};

#define REPLY_MAX 1023 /* the caller's buffer holds 1024 */

static char file[16384];

/* Appends text to the reply, keeping within REPLY_MAX bytes. */
static void append(char *reply, const char *text)
{
    size_t len = strlen(reply);
    snprintf(reply + len, REPLY_MAX + 1 - len, "%s", text);
}

/* Reads dblib.txt from the folder of this library; 0 when it is missing. */
static int read_file(void)
{
    Dl_info info;
    char path[4096];
    if (!dladdr((void *)read_file, &info) || !info.dli_fname) return 0;
    snprintf(path, sizeof path, "%s", info.dli_fname);
    char *slash = strrchr(path, '/');
    snprintf(slash ? slash + 1 : path, sizeof path - (slash ? slash + 1 - path : 0), "dblib.txt");
    FILE *f = fopen(path, "rb");
    if (!f) return 0;
    size_t n = fread(file, 1, sizeof file - 1, f);
    fclose(f);
    file[n] = 0;
    return 1;
}

/* Value of name in dblib.txt, copied into out; empty when absent. */
static void file_value(const char *name, char *out, size_t size)
{
    size_t len = strlen(name);
    out[0] = 0;
    for (const char *line = file; *line; line = strchr(line, '\n') ? strchr(line, '\n') + 1 : line + strlen(line)) {
        if (strncmp(line, name, len) == 0 && line[len] == '=') {
            size_t n = strcspn(line + len + 1, "\r\n");
            if (n >= size) n = size - 1;
            memcpy(out, line + len + 1, n);
            out[n] = 0;
            return;
        }
    }
}

/* The i-th field of a "a|b|c" text, copied into out (empty past the end). */
static void field(const char *text, int i, char *out, size_t size)
{
    for (; i > 0 && text; i--) text = strchr(text, '|') ? strchr(text, '|') + 1 : NULL;
    out[0] = 0;
    if (!text) return;
    size_t n = strcspn(text, "|");
    if (n >= size) n = size - 1;
    memcpy(out, text, n);
    out[n] = 0;
}

/* Value of name in the input (named by the code's input fields), else in dblib.txt. */
static void value(const char *in_names, const char *input, const char *name, char *out, size_t size)
{
    char n[256];
    for (int i = 0;; i++) {
        field(in_names, i, n, sizeof n);
        if (!n[0]) break;
        if (strcmp(n, name) == 0) {
            field(input, i, out, size);
            if (out[0]) return;
            break;
        }
    }
    file_value(name, out, size);
}

int comminterface(const char *type, const char *input, char *reply, const char *card)
{
    char name[256], v[1024], grbh[256];
    (void)card;
    reply[0] = 0;
    if (!read_file()) return -1;
    for (size_t b = 0; b < sizeof BIZ / sizeof BIZ[0]; b++) {
        if (strcmp(BIZ[b][0], type ? type : "") != 0) continue;
        const char *in = BIZ[b][1], *out = BIZ[b][2];
        value(in, input ? input : "", "个人编号", v, sizeof v);
        file_value("个人编号", grbh, sizeof grbh);
        if (strstr(in, "个人编号") && strcmp(v, grbh) != 0) {
            append(reply, "无此参保人员:");
            append(reply, v);
            return -1;
        }
        if (!out[0]) { strcpy(reply, "1"); return 0; }
        for (int i = 0;; i++) {
            field(out, i, name, sizeof name);
            if (!name[0]) break;
            value(in, input ? input : "", name, v, sizeof v);
            if (i) append(reply, "|");
            append(reply, v);
        }
        append(reply, "|XX");
        return 0;
    }
    append(reply, "不支持的业务:");
    append(reply, type ? type : "");
    return -2;
}
