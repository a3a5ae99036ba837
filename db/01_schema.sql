-- KIBALIBASE: the tables the site's data classes map (dbo schema).
-- Plain T-SQL; one foreign key: a claimant's GPS points follow its ID (renumbered and deleted with it).

CREATE TABLE [dbo].[VILLAGES] (
    [Name] VARCHAR(50) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE [dbo].[INTERVIEWERS] (
    [Name] VARCHAR(50) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE [dbo].[FIELDSOWNERSHIPS] (
    [Title] VARCHAR(50) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE [dbo].[PROJECTS] (
    [Name] VARCHAR(50) NOT NULL PRIMARY KEY
)
GO
CREATE TABLE [dbo].[CROPS] (
    [Name] VARCHAR(50) NOT NULL PRIMARY KEY,
    [Rate] FLOAT NOT NULL
)
GO
CREATE TABLE [dbo].[TREES] (
    [Name] VARCHAR(50) NOT NULL PRIMARY KEY,
    [Rate] FLOAT NOT NULL
)
GO
-- Password: lowercase hex SHA-256 of the UTF-8 password.
CREATE TABLE [dbo].[SECURITY] (
    [Username] VARCHAR(50) NOT NULL PRIMARY KEY,
    [Password] VARCHAR(64) NOT NULL,
    [AccessLevel] INT NOT NULL
)
GO
CREATE TABLE [dbo].[HOUSEHOLD] (
    [HHNumber] VARCHAR(50) NOT NULL PRIMARY KEY,
    [Village] VARCHAR(50) NOT NULL,
    [HHhead] VARCHAR(50) NOT NULL,
    [InterviewDate] DATE NULL,
    [PhotoPath] VARCHAR(50) NULL
)
GO
CREATE TABLE [dbo].[HHCLAIMER] (
    [IDnumber] VARCHAR(50) NOT NULL PRIMARY KEY,
    [HHFirstName] VARCHAR(50) NOT NULL,
    [HHMiddleName] VARCHAR(50) NULL,
    [HHFamName] VARCHAR(50) NOT NULL,
    [HHNumber] VARCHAR(50) NOT NULL,
    [Interviewer] VARCHAR(50) NULL,
    [Supervised] BIT NULL,
    [Chiefed] BIT NULL,
    [AgriCompStatus] BIT NOT NULL
)
GO
CREATE TABLE [dbo].[COMP_FIELDS] (
    [IDnumber] VARCHAR(50) NOT NULL,
    [FieldCode] VARCHAR(50) NOT NULL PRIMARY KEY,
    [Ownership] VARCHAR(50) NOT NULL,
    [Dimension] FLOAT NOT NULL,
    [Cultiv] BIT NULL,
    [ProjectTask] VARCHAR(50) NULL,
    [GpsN] VARCHAR(7) NULL,
    [GpsE] VARCHAR(7) NULL
)
GO
CREATE TABLE [dbo].[COMP_CROPS] (
    [Auto] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IDnumber] VARCHAR(50) NOT NULL,
    [FieldCode] VARCHAR(50) NOT NULL,
    [Crop] VARCHAR(50) NOT NULL
)
GO
CREATE TABLE [dbo].[COMP_TREES] (
    [TreeCode] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IDnumber] VARCHAR(50) NOT NULL,
    [Tree] VARCHAR(50) NOT NULL,
    [Number] INT NOT NULL,
    [ProjectTask] VARCHAR(50) NULL,
    [GpsN] VARCHAR(7) NULL,
    [GpsE] VARCHAR(7) NULL
)
GO
CREATE TABLE [dbo].[FURTHER_INFO] (
    [Auto] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IDnumber] VARCHAR(50) NOT NULL,
    [FTunresearched] BIT NULL,
    [Location] VARCHAR(50) NULL,
    [RespComm] TEXT NULL,
    [FieldComm] TEXT NULL
)
GO
CREATE TABLE [dbo].[GPS_STATUS] (
    [Auto] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IDNumber] VARCHAR(50) NOT NULL REFERENCES [dbo].[HHCLAIMER] ([IDnumber]) ON DELETE CASCADE ON UPDATE CASCADE,
    [GpsN] VARCHAR(7) NULL,
    [GpsE] VARCHAR(7) NULL,
    [Status] BIT NULL
)
GO
