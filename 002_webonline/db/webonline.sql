-- 在线人数统计 (SQL Server T-SQL). id is the visitor's IPv4 address as a 32-bit number, inserted by the app: not an IDENTITY.
CREATE TABLE rz_online (
    id        int NOT NULL PRIMARY KEY,
    username  nvarchar(50)  NULL,
    ip        nvarchar(20)  NULL,
    startime  datetime      NULL,
    lastimebk datetime      NULL,
    browser   nvarchar(100) NULL,
    actforip  nvarchar(20)  NULL
)
GO
