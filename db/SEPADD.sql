-- SEPA_DD database: the program opens an existing database and never creates one.
-- Make one with:  sqlite3 SEPADD.mdb < db/SEPADD.sql
-- The stand-in for OleDb (stubs/OleDb/) opens the file named in the connection string's
-- Data Source as a SQLite database. Declared types decide what comes back to the program:
-- INT -> Int32, DOUBLE -> Double, BIT -> Boolean, DATETIME -> DateTime, TEXT -> String;
-- the INTEGER PRIMARY KEY ids come back as Int32 too. Text compares without regard to case,
-- as in Access.

CREATE TABLE tblSEPA (
    SEPA_UserID     TEXT COLLATE NOCASE,
    SEPA_Name       TEXT COLLATE NOCASE,
    SEPA_IBAN       TEXT COLLATE NOCASE,
    SEPA_BIC        TEXT COLLATE NOCASE,
    SEPA_BankName   TEXT COLLATE NOCASE,
    SEPA_RunNo      INT,
    SEPA_ExportFile TEXT COLLATE NOCASE
);

CREATE TABLE tblPreferences (
    Name     TEXT COLLATE NOCASE PRIMARY KEY,
    DataText TEXT COLLATE NOCASE
);

CREATE TABLE tblBankNames (
    BankName TEXT COLLATE NOCASE
);

CREATE TABLE tblCustType (
    TID      INTEGER PRIMARY KEY AUTOINCREMENT,
    CustType TEXT COLLATE NOCASE
);

CREATE TABLE tblCustomers (
    ACCOUNT_REF TEXT COLLATE NOCASE,
    NAME        TEXT COLLATE NOCASE,
    ADDRESS_1   TEXT COLLATE NOCASE,
    ADDRESS_2   TEXT COLLATE NOCASE,
    ADDRESS_3   TEXT COLLATE NOCASE,
    ADDRESS_4   TEXT COLLATE NOCASE,
    ADDRESS_5   TEXT COLLATE NOCASE
);

CREATE TABLE tblCustDD (
    Cust_Code     TEXT COLLATE NOCASE,
    Cust_Active   BIT NOT NULL DEFAULT 0,
    Cust_BIC      TEXT COLLATE NOCASE,
    Cust_IBAN     TEXT COLLATE NOCASE,
    Cust_BankName TEXT COLLATE NOCASE,
    Cust_ManDate  DATETIME,
    Cust_FirstDD  BIT NOT NULL DEFAULT 0,
    Cust_Type     TEXT COLLATE NOCASE
);

-- Open items copied from the accounts package.
CREATE TABLE tblSalTrans (
    T_BID        INTEGER PRIMARY KEY AUTOINCREMENT,
    T_CCode      TEXT COLLATE NOCASE,
    T_Date       DATETIME,
    T_InvRef     TEXT COLLATE NOCASE,
    T_Desc       TEXT COLLATE NOCASE,
    T_Type       TEXT COLLATE NOCASE,
    T_Amount     DOUBLE,
    T_AmountPaid DOUBLE,
    T_Balance    DOUBLE
);

-- One row per customer and run. AR_Porcessed is spelt so in the program.
CREATE TABLE tblTrans (
    D_ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    D_CCode         TEXT COLLATE NOCASE,
    D_TDate         DATETIME,
    D_Value         DOUBLE,
    D_BankName      TEXT COLLATE NOCASE,
    D_BIC           TEXT COLLATE NOCASE,
    D_IBAN          TEXT COLLATE NOCASE,
    D_SEPARunNumber INT,
    D_TransCode     TEXT COLLATE NOCASE,
    D_Processed     BIT NOT NULL DEFAULT 0,
    AR_Porcessed    BIT NOT NULL DEFAULT 0
);

-- One row per open item and run; S_BIB is the item's T_BID.
CREATE TABLE tblSEPATrans (
    S_ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    S_CCode     TEXT COLLATE NOCASE,
    S_BIB       INT,
    S_TDate     DATETIME,
    S_Ref       TEXT COLLATE NOCASE,
    S_Type      TEXT COLLATE NOCASE,
    S_Details   TEXT COLLATE NOCASE,
    S_Value     DOUBLE,
    S_IBalance  DOUBLE,
    S_RunNumber INT
);

-- Rows the program only updates, never inserts. Empty SEPA details make the first login ask for them.
INSERT INTO tblSEPA (SEPA_RunNo) VALUES (1);

INSERT INTO tblPreferences (Name) VALUES
    ('Sage Version'),
    ('Sage Company'),
    ('Sage Username'),
    ('Sage Password'),
    ('Sage Bank Account'),
    ('MASC Database'),
    ('WRAP Database');
