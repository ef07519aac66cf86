-- Local database of the insurance-interface suite (SQLite).
-- Every table and column that the code of parts 001-012 reads or writes, in its plainest form:
-- DECIMAL for money and amounts, INT for counts and flags, DATETIME for dates the code keeps as
-- dates, VARCHAR/TEXT for the rest (codes, names, and date strings in the insurer's own format).
-- No rows. Tables in alphabetical order.

-- 001 (FpMainClass, FpIclass), 004 (FyjClass): outpatient prescription header; CF_CFQX holds the serialized item list.
CREATE TABLE IF NOT EXISTS CF_CFMXBX (
    CF_CFH VARCHAR(50),
    CF_XM VARCHAR(50),
    CF_XB VARCHAR(10),
    CF_NL VARCHAR(20),
    CF_CSRQ DATETIME,
    CF_DH VARCHAR(50),
    CF_YB VARCHAR(100),
    CF_KS VARCHAR(50),
    CF_YS VARCHAR(50),
    CF_HJY VARCHAR(50),
    CF_CFRQ DATETIME,
    CF_TS INT,
    CF_BDYS DECIMAL,
    CF_YZ TEXT,
    KL VARCHAR(10),
    CF_CFQX TEXT
);

-- 001 (FpIclass via Cfgl.GetCfqNew), 002 (FrmMzClass), 004, 008, 011: outpatient prescription items (schema of the list kept in CF_CFMXBX.CF_CFQX).
CREATE TABLE IF NOT EXISTS CF_CFQX (
    ID INTEGER PRIMARY KEY,
    XY_FYM VARCHAR(50),
    YPMC VARCHAR(50),
    XMBM VARCHAR(50),
    XY_YM VARCHAR(100),
    XY_GG VARCHAR(100),
    XY_JX VARCHAR(50),
    XY_DW VARCHAR(20),
    XY_XDWL DECIMAL,
    XY_DJL DECIMAL,
    XY_ZJL DECIMAL,
    XY_SJ DECIMAL,
    XY_SE DECIMAL,
    XY_TS DECIMAL,
    ZY_CS VARCHAR(50),
    ZY_LX VARCHAR(50),
    ZY_XDR VARCHAR(50)
);

-- 001 (FpIclass, ZnYkgl FrmFymSetBrow): HIS fee name -> receipt code (ID); several fee names may share one code.
CREATE TABLE IF NOT EXISTS CF_DICTFYM (
    ID VARCHAR(20),
    FYM VARCHAR(50)
);

-- 004 (FyjClass, vendor 农本方): dispensing-machine prescription items.
CREATE TABLE IF NOT EXISTS cfmx (
    cfid VARCHAR(50),
    ypid VARCHAR(50),
    ypmc VARCHAR(100),
    ypzl DECIMAL
);

-- 004 (FyjClass, vendor 同仁堂): dispensing-machine prescription header; AUTOID is left to the database.
CREATE TABLE IF NOT EXISTS DATA_PRESCRIPTION (
    AUTOID INTEGER PRIMARY KEY,
    ID VARCHAR(50),
    NAME VARCHAR(50),
    SEX VARCHAR(10),
    AGE INT,
    TELE VARCHAR(50),
    EMAIL VARCHAR(100),
    DEPARTMENT_NAME VARCHAR(50),
    DOCTOR_NAME VARCHAR(50),
    PRESCRIBE_TIME DATETIME,
    CREATOR_NAME VARCHAR(50),
    CREATION_TIME DATETIME,
    VALUER_NAME VARCHAR(50),
    VALUATION_TIME DATETIME,
    QUANTITY INT,
    QUANTITY_DAY INT,
    PRICE_TOTAL DECIMAL,
    PAYMENT_TYPE VARCHAR(20),
    PAYMENT_STATUS VARCHAR(20),
    DATA_SOURCE VARCHAR(20),
    DEVICE_ID VARCHAR(50),
    PROCESS_STATUS VARCHAR(20),
    DESCRIPTION TEXT
);

-- 004 (FyjClass, vendor 同仁堂): dispensing-machine prescription items; ID is the prescription number.
CREATE TABLE IF NOT EXISTS DATA_PRESCRIPTION_DETAIL (
    ID VARCHAR(50),
    NO INT,
    GRANULE_ID VARCHAR(50),
    GRANULE_NAME VARCHAR(100),
    DOSE_HERB DECIMAL,
    EQUIVALENT DECIMAL,
    DOSE DECIMAL,
    PRICE DECIMAL
);

-- 004 (FyjClass, vendor 黔西): dispensing-machine prescription items.
CREATE TABLE IF NOT EXISTS FY_MZMXB (
    CF_CFH VARCHAR(50),
    XY_DJL DECIMAL,
    YP_XMBM VARCHAR(50)
);

-- 001 (MzClass.GetIcd10), 007 (GzXnhClass.updateDisease): Guizhou co-op disease list.
CREATE TABLE IF NOT EXISTS GZ_DIICTJBXX (
    ID INTEGER PRIMARY KEY,
    BM VARCHAR(50),
    MC VARCHAR(200),
    PY VARCHAR(100)
);

-- 011 (HisClass.Ml_UpdateYLJGZLML, named in its comment): hospital treatment items sent to the Shenzhen catalogue.
CREATE TABLE IF NOT EXISTS GZ_MZXMDMB (
    YP_YPBM VARCHAR(50),
    YP_MC VARCHAR(100),
    YP_XMBM VARCHAR(50),
    DIRTYPE VARCHAR(20)
);

-- 007 (GzXnhClass: GetKsbm, fee classes, claim types, departments, treatment modes), 011 (disease list download): co-op code lists by LB.
CREATE TABLE IF NOT EXISTS GZ_NHDICT (
    ID INT,
    LB VARCHAR(50),
    BM VARCHAR(50),
    NHMC VARCHAR(200),
    HISMC VARCHAR(200)
);

-- 002 (IpublicClass.SetCombobox), 003 (HisInterfac.UpDm, GetZffs), 008 (DownDm, GetYbdmbm), 009 (download 57): insurer code lists.
CREATE TABLE IF NOT EXISTS GZ_YBDMB (
    AAA100 VARCHAR(50),
    AAA101 VARCHAR(50),
    AAA102 VARCHAR(50),
    AAA103 VARCHAR(200)
);

-- 009 (MyClass.GzGetYb61, disease ICD download).
CREATE TABLE IF NOT EXISTS GZ_YBICD10 (
    YKE120 VARCHAR(50),
    YKE223 VARCHAR(50),
    YKE121 VARCHAR(200),
    YKA260 VARCHAR(100),
    YKA278 VARCHAR(100),
    AAE013 VARCHAR(200)
);

-- 002 (UpLocaData, Frm_public住院医保结算管理系统, Frm_PublicHis结算查询), 003 (HisInterfac), 008 (HisClass), 009 (MyClass): one insurance registration/settlement per ZY_ZYH.
CREATE TABLE IF NOT EXISTS GZ_YBMAIN (
    ID INTEGER PRIMARY KEY,
    ZY_ZYH VARCHAR(50),
    MZ VARCHAR(10),
    NUMS INT,
    JS VARCHAR(50),
    YDBZ VARCHAR(50),
    PRM_AAC001 VARCHAR(50),
    PRM_AKC190 VARCHAR(50),
    PRM_YKA103 VARCHAR(50),
    PRM_AKA130 VARCHAR(50),
    PRM_HISBH VARCHAR(50),
    PRM_YKD519 VARCHAR(50),
    PRM_YKB065 VARCHAR(50),
    PRM_YAB003 VARCHAR(50),
    PRM_AAC003 VARCHAR(50),
    PRM_AAC004 VARCHAR(10),
    PRM_AAC002 VARCHAR(50),
    PRM_AAB001 VARCHAR(50),
    PRM_AAB004 VARCHAR(200),
    PRM_AKC023 VARCHAR(50),
    PRM_AAC006 VARCHAR(50),
    PRM_AAE011 VARCHAR(50),
    PRM_AAE036 VARCHAR(50),
    PRM_YKA065 DECIMAL,
    PRM_YKA055 DECIMAL,
    PRM_YKA056 DECIMAL,
    PRM_YKA057 DECIMAL,
    PRM_YKA111 DECIMAL,
    PRM_YKA058 DECIMAL,
    PRM_YKA248 DECIMAL,
    PRM_YKA062 DECIMAL,
    PRM_YKE030 DECIMAL,
    PRM_AKC087 DECIMAL,
    PRM_001 DECIMAL,
    PRM_002 DECIMAL,
    PRM_003 DECIMAL,
    PRM_004 DECIMAL,
    PRM_005 DECIMAL,
    PRM_006 DECIMAL,
    PRM_007 DECIMAL,
    PRM_008 DECIMAL,
    PRM_009 DECIMAL,
    PRM_YKD523 DECIMAL,
    PRM_YKD524 DECIMAL,
    PRM_YKA110 DECIMAL,
    PRM_YKB037 VARCHAR(50),
    PRM_YKA316 VARCHAR(50),
    PRM_AKC021 VARCHAR(50),
    PRM_YKC120 VARCHAR(50),
    PRM_YAB139 VARCHAR(50),
    PRM_YKC280 VARCHAR(50),
    PRM_YKC281 VARCHAR(50),
    PRM_YKA054 VARCHAR(50),
    PRM_YAE366 VARCHAR(50)
);

-- 008 (HisClass.DownYpxx), 009 (MyClass.GzGetYb91, drug code matching), 011 (HisClass.Ml_GetYPML, Ml_GetZLML): insurer catalogue; YKA096_LX tells drugs from treatments.
CREATE TABLE IF NOT EXISTS GZ_YBXM (
    YKA002 VARCHAR(50),
    YKA003 VARCHAR(200),
    YAE036 VARCHAR(50),
    YKA001 VARCHAR(50),
    YKD110 VARCHAR(50),
    YKA389 VARCHAR(100),
    YKA401 VARCHAR(100),
    YKA295 VARCHAR(50),
    AKA074 VARCHAR(200),
    AKA070 VARCHAR(50),
    YAA027 VARCHAR(50),
    YKA007 VARCHAR(50),
    YKE100 VARCHAR(50),
    YKE054 VARCHAR(50),
    YKE103 VARCHAR(200),
    AAE013 VARCHAR(200),
    YKA096 VARCHAR(50),
    YAE375 VARCHAR(50),
    YKA284 VARCHAR(200),
    YKA233 VARCHAR(50),
    YKA601 VARCHAR(50),
    YKA603 VARCHAR(50),
    YKA604 VARCHAR(50),
    YKA606 VARCHAR(200),
    YKA609 VARCHAR(100),
    YKA459 VARCHAR(50),
    YKA096_LX VARCHAR(50),
    YKA096_JM VARCHAR(50),
    YKA459_LX VARCHAR(50),
    YKA459_JM VARCHAR(50),
    YKA096_TJ VARCHAR(50),
    YKA459_TJ VARCHAR(50)
);

-- 011 (HisClass.Ml_UpdateYLJGYPML, named in its comment): hospital drugs sent to the Shenzhen catalogue.
CREATE TABLE IF NOT EXISTS GZ_YPXXB (
    YP_YPBM VARCHAR(50),
    YPBM1 VARCHAR(50),
    YP_MC VARCHAR(100),
    YP_XMBM VARCHAR(50),
    DIRTYPE VARCHAR(20)
);

-- 004 (FyjClass, vendor 农本方): dispensing-machine prescription header.
CREATE TABLE IF NOT EXISTS jkxx (
    Cfid VARCHAR(50),
    cfrq DATETIME,
    zycf INT,
    hzxm VARCHAR(50),
    ysxm VARCHAR(50),
    xb VARCHAR(10),
    nl VARCHAR(20),
    cs INT,
    ts INT,
    fs INT,
    czsj DATETIME,
    sf INT
);

-- 012 (MyHisClass.Zyjsht): Xingtai visit record; CKC126 is the amount uploaded to insurance.
CREATE TABLE IF NOT EXISTS KC21 (
    AKC190 VARCHAR(50),
    CKC126 DECIMAL
);

-- 001 (FpMainClass), 002 (Frm_public住院医保结算管理系统 join, IpublicClass), 007 (uploadInpatientDetails), 009, 012 (SetGrid): inpatient's personal details.
CREATE TABLE IF NOT EXISTS tb_blfzxx1 (
    XX_ZYH VARCHAR(50),
    XX_CWH VARCHAR(20),
    XX_YLZH VARCHAR(50),
    XX_XM VARCHAR(50),
    XX_PYM VARCHAR(50),
    XX_WBM VARCHAR(50),
    XX_XB VARCHAR(10),
    XX_NL VARCHAR(20),
    XX_RYRQ DATETIME,
    XX_RYKB VARCHAR(50),
    XX_CYRQ DATETIME,
    XX_CYKB VARCHAR(50),
    XX_MZYS VARCHAR(50),
    XX_LXRXM VARCHAR(50),
    XX_LXRDH VARCHAR(50),
    XX_RYZD VARCHAR(50),
    XX_MJZZD VARCHAR(200),
    SQ_SFDM VARCHAR(50)
);

-- 001 (MzClass.GetIcd10, fallback ICD-10 list).
CREATE TABLE IF NOT EXISTS tb_icd10mc (
    BM VARCHAR(50),
    MC VARCHAR(200),
    ZJM VARCHAR(100)
);

-- 001 (MzClass.UpLocaDataCancel), 011 (HisClass.UpLocaData): Shenzhen outpatient settlements; CZ=1 marks a refunded one.
CREATE TABLE IF NOT EXISTS YB_CQJSMAIN (
    ID INTEGER PRIMARY KEY,
    MZ VARCHAR(10),
    HISID VARCHAR(50),
    XM VARCHAR(50),
    XB VARCHAR(10),
    NL VARCHAR(20),
    YLLB VARCHAR(50),
    SHBZSBH VARCHAR(50),
    KSBM VARCHAR(50),
    YSBM VARCHAR(50),
    RYZD VARCHAR(200),
    BFZ VARCHAR(200),
    BAH VARCHAR(50),
    SYZHM VARCHAR(50),
    XSECSRQ VARCHAR(50),
    XZLB VARCHAR(50),
    JSLB VARCHAR(50),
    BCJSZJE DECIMAL,
    CFJSLX VARCHAR(50),
    JYLSH VARCHAR(50),
    TCZF DECIMAL,
    XJZF DECIMAL,
    DELPJE DECIMAL,
    LSQFXGWYFH DECIMAL,
    ZXJSSJ VARCHAR(50),
    CZ INT
);

-- 001 (MzClass.GetIcd10): YinHai ICD-10 list.
CREATE TABLE IF NOT EXISTS YH_ICD10 (
    ID INTEGER PRIMARY KEY,
    AKA120 VARCHAR(50),
    AKA121 VARCHAR(200),
    AKA020 VARCHAR(100)
);

-- 002 (Frm_Public住院费用上传), 003 (ZymxSc), 007 (uploadInpatientDetails), 009 and 010 (Frm6_3住院费用上传): inpatient charge lines; glid is zy_fzxxb.ID, cke572 blank = not yet uploaded.
CREATE TABLE IF NOT EXISTS zy_cfq (
    ID INTEGER PRIMARY KEY,
    glid INT,
    cke572 VARCHAR(50),
    ISSC INT,
    XY_FYM VARCHAR(50),
    YPMC VARCHAR(50),
    XMBM VARCHAR(50),
    XY_YM VARCHAR(100),
    XY_GG VARCHAR(100),
    XY_JX VARCHAR(50),
    XY_DW VARCHAR(20),
    XY_XDWL DECIMAL,
    XY_ZJL DECIMAL,
    XY_SJ DECIMAL,
    XY_SE DECIMAL,
    ZY_ZXSJ DATETIME,
    ZY_ZXFF VARCHAR(50)
);

-- 001 (FpIclass.FpUpZy): inpatient fee totals by fee name; glid is zy_fzxxb.ID, a '合计' row holds the sum.
CREATE TABLE IF NOT EXISTS zy_fyb (
    glid INT,
    yp_fym VARCHAR(50),
    fy_je DECIMAL
);

-- 001 (FpMainClass, MzClass.UpZyBsje), 002 (UpLocaData.UpZyFzxxb, Frm_public住院医保结算管理系统 join), 003 (GetYb42), 007, 012 (UpDjh, SetGrid): inpatient stay with its fee totals.
CREATE TABLE IF NOT EXISTS zy_fzxxb (
    ID INTEGER PRIMARY KEY,
    ZY_ZYH VARCHAR(50),
    ybbs INT,
    cf_fkfs VARCHAR(20),
    ZZYS VARCHAR(50),
    ZY_YYJE DECIMAL,
    GZZFY DECIMAL,
    fhbzje DECIMAL,
    cf_ybjz DECIMAL,
    CF_GRJF DECIMAL,
    BZ TEXT,
    DJH VARCHAR(50),
    QZZD_DM VARCHAR(50),
    QZZD_MC VARCHAR(200),
    AKA130 VARCHAR(50),
    ZKC282 VARCHAR(50),
    PERSONID VARCHAR(50),
    COMPENSATIONINDEX VARCHAR(50)
);
