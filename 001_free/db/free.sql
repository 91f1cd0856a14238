-- 论坛数据库 (SQL Server T-SQL): tables, columns and seed rows as the pages' SQL reads and writes them.
-- huiyuan positions 0,6,7,14,17 and admin positions 0,2 are read by ordinal after SELECT *: keep the column order.
-- No foreign keys: the app deletes posts without their replies and members without their posts.

CREATE TABLE huiyuan (
    yonghuming   nvarchar(20)  NOT NULL PRIMARY KEY,
    mima         nvarchar(20)  NOT NULL,
    mimatishi    nvarchar(100) NULL,
    mimadaan     nvarchar(100) NULL,
    email        nvarchar(100) NULL,
    face         nvarchar(100) NOT NULL DEFAULT 'face/000.GIF',
    chushengriqi smalldatetime NULL,
    xingbie      nvarchar(10)  NULL DEFAULT N'不祥',
    sheng        nvarchar(20)  NULL,
    shi          nvarchar(30)  NULL,
    zhiye        nvarchar(20)  NULL,
    qq           nvarchar(15)  NULL,
    icq          nvarchar(15)  NULL,
    dianhua      nvarchar(20)  NULL,
    touxian      nvarchar(50)  NULL,
    gerenzhuye   nvarchar(100) NULL,
    qianming     ntext         NULL,
    dengji       nvarchar(20)  NULL DEFAULT N'普通会员',
    qianming_pic nvarchar(100) NULL DEFAULT './qianming_pic/moren.GIF',
    jifen        int NOT NULL DEFAULT 0,
    fatieshu     int NOT NULL DEFAULT 0,
    wenzhangshu  int NOT NULL DEFAULT 0,
    jinqian      int NOT NULL DEFAULT 0,
    meili        int NOT NULL DEFAULT 0,
    zhuceshijian datetime NULL,
    lastlogin    datetime NULL
)
GO

CREATE TABLE posts (
    postid        int IDENTITY(1,1) PRIMARY KEY,
    zhuti         nvarchar(50)  NULL,
    neirong       ntext         NULL,
    yonghuming    nvarchar(20)  NULL,
    shijian       datetime      NULL,
    islock        int NOT NULL DEFAULT 0,
    isceam        int NOT NULL DEFAULT 0,
    isfix         int NOT NULL DEFAULT 0,
    ancestor_id   int NOT NULL,
    attachfile    nvarchar(100) NULL DEFAULT '',
    attachfileext nvarchar(100) NULL DEFAULT '',
    lujing        nvarchar(255) NULL DEFAULT '',
    lujing_pic    nvarchar(100) NULL DEFAULT '',
    showqianming  nvarchar(1)   NULL DEFAULT '0',
    uptime        datetime      NULL,
    isup          int NOT NULL DEFAULT 0,
    renqi         int NOT NULL DEFAULT 0
)
GO

CREATE TABLE huifu (
    huifu_id     int IDENTITY(1,1) PRIMARY KEY,
    post_id      int NOT NULL,
    neirong      ntext         NULL,
    yonghuming   nvarchar(20)  NULL,
    lujing_pic   nvarchar(100) NULL DEFAULT '',
    shijian      datetime      NULL,
    showqianming nvarchar(1)   NULL DEFAULT '0',
    uptime       datetime      NULL,
    isup         int NOT NULL DEFAULT 0
)
GO

-- boards: ancestor_id picks the home-page group (<10, 10-19, 20-29, >=30); 124 means "post to every board", never a board
CREATE TABLE ancestor (
    ancestor_id int NOT NULL PRIMARY KEY,
    neirong     nvarchar(50)  NOT NULL UNIQUE,
    shuoming    nvarchar(255) NULL DEFAULT '',
    face        nvarchar(100) NULL DEFAULT '',
    banzhu      nvarchar(20)  NULL DEFAULT '',
    banzhu1     nvarchar(20)  NULL DEFAULT '',
    banzhu2     nvarchar(20)  NULL DEFAULT '',
    banzhu3     nvarchar(20)  NULL DEFAULT '',
    banzhu4     nvarchar(20)  NULL DEFAULT '',
    islock      int NOT NULL DEFAULT 0
)
GO

CREATE TABLE duanxiaoxi (
    xiaoxi_id   int IDENTITY(1,1) PRIMARY KEY,
    neirong     ntext         NULL,
    faqiren     nvarchar(20)  NOT NULL,
    jieshoufang nvarchar(20)  NOT NULL,
    shijian     datetime      NULL,
    zhuti       nvarchar(100) NOT NULL,
    islook      int NOT NULL DEFAULT 0
)
GO

CREATE TABLE friend (
    yonghuming nvarchar(20) NOT NULL,
    haoyou     nvarchar(20) NOT NULL,
    PRIMARY KEY (yonghuming, haoyou)
)
GO

-- back office: 0 = name, 1 = password, 2 = rights ('0' = full administrator)
CREATE TABLE admin (
    yonghuming nvarchar(20) NOT NULL PRIMARY KEY,
    yonghumima nvarchar(20) NOT NULL,
    quanxian   nvarchar(10) NOT NULL DEFAULT '0'
)
GO

CREATE TABLE article (
    id      int IDENTITY(1,1) PRIMARY KEY,
    biaoti  nvarchar(50) NULL,
    chuqu   nvarchar(30) NULL,
    neirong ntext        NULL,
    shijian datetime     NULL,
    leixing nvarchar(2)  NULL,
    counter int NOT NULL DEFAULT 0,
    flag    int NOT NULL DEFAULT 0
)
GO

-- article categories: ids must stay 1..99 (stored in article.leixing, a Char(2) parameter)
CREATE TABLE ziliao_kind (
    id      int IDENTITY(1,1) PRIMARY KEY,
    neirong nvarchar(50) NOT NULL
)
GO

INSERT INTO ancestor (ancestor_id, neirong, shuoming, face, banzhu, banzhu1, banzhu2, banzhu3, banzhu4, islock) VALUES
  (1,  N'站务公告', N'论坛公告与站务讨论',      './images/board1.gif', '', '', '', '', '', 0),
  (2,  N'新手上路', N'新会员报到与使用帮助',    './images/board2.gif', '', '', '', '', '', 0),
  (3,  N'论坛存档', N'已锁定的旧帖存档',        './images/board1.gif', '', '', '', '', '', 1),
  (11, N'ASP.NET',  N'ASP.NET 与 C# 开发讨论',  './images/board3.gif', '', '', '', '', '', 0),
  (12, N'数据库',   N'SQL Server 与数据库讨论', './images/board4.gif', '', '', '', '', '', 0),
  (21, N'灌水乐园', N'轻松闲聊',                './images/board5.gif', '', '', '', '', '', 0),
  (31, N'其他',     N'其他话题',                './images/board6.gif', '', '', '', '', '', 0)
GO

INSERT INTO ziliao_kind (neirong) VALUES (N'技术文章'), (N'经验心得'), (N'资料下载')
GO

INSERT INTO admin (yonghuming, yonghumima, quanxian) VALUES ('admin', 'admin888', '0')
GO
