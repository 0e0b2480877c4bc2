-- FinaceMng 数据库 (SQLite)。在 FinaceMng.exe 所在目录执行: sqlite3 FinaceMng.db < FinaceMng.sql
-- CRSJ 为 yyyy-MM-dd 文本；ZT/zt 为 1 表示有效，删除时置 0。

-- 销售记录
CREATE TABLE FinaceRecord (
    FId integer PRIMARY KEY AUTOINCREMENT,
    MC nvarchar(50),
    JG real,
    SL int,
    YWY nvarchar(50),
    TC real,
    SSMK nvarchar(50),
    JLR nvarchar(50),
    CRSJ nvarchar(10),
    Innertime datetime,
    FMemo nvarchar(200),
    ZT bit
);

-- 板块
CREATE TABLE ModeDic (
    FId integer PRIMARY KEY AUTOINCREMENT,
    MKMC nvarchar(50),
    MKMS nvarchar(200),
    JLR nvarchar(50),
    CRSJ nvarchar(10),
    Fmemo nvarchar(200),
    zt bit NOT NULL,
    InnerTime datetime
);

-- 系统日志
CREATE TABLE SysLog (
    FId integer PRIMARY KEY AUTOINCREMENT
);

-- 登录用户，Pwd 为 EncodingHelper.Encode 的结果
CREATE TABLE SysLogin (
    FId integer PRIMARY KEY AUTOINCREMENT,
    UserName nvarchar(50),
    LoginId nvarchar(50),
    Pwd nvarchar(100),
    JLR nvarchar(50),
    CRSJ nvarchar(10),
    FMemo nvarchar(200),
    ZT bit NOT NULL,
    InnerTime datetime
);

-- 今日销售
CREATE VIEW JRXS_View AS
    SELECT FId, SL, JG FROM FinaceRecord WHERE ZT = 1 AND CRSJ = date('now', 'localtime');

-- 昨日销售
CREATE VIEW ZRXS_View AS
    SELECT FId, SL, JG FROM FinaceRecord WHERE ZT = 1 AND CRSJ = date('now', 'localtime', '-1 day');

-- 本周销售 (周一至周日)
CREATE VIEW BZXS_View AS
    SELECT FId, SL, JG FROM FinaceRecord WHERE ZT = 1
        AND CRSJ BETWEEN date('now', 'localtime', 'weekday 0', '-6 days') AND date('now', 'localtime', 'weekday 0');

-- 本月销售
CREATE VIEW BYXS_View AS
    SELECT FId, SL, JG FROM FinaceRecord WHERE ZT = 1 AND substr(CRSJ, 1, 7) = strftime('%Y-%m', 'now', 'localtime');

-- 本年销售
CREATE VIEW BNXS_View AS
    SELECT FId, SL, JG FROM FinaceRecord WHERE ZT = 1 AND substr(CRSJ, 1, 4) = strftime('%Y', 'now', 'localtime');

-- 初始用户 admin，密码 admin
INSERT INTO SysLogin (UserName, LoginId, Pwd, JLR, CRSJ, ZT, InnerTime)
    VALUES ('admin', 'admin', 'dhZ3/hUJH5E=', 'admin', date('now', 'localtime'), 1, datetime('now', 'localtime'));
