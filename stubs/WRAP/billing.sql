-- Stand-in for the billing databases of WRAP and MASC, two other programs: Access databases of
-- theirs, not of this program, whose paths are the "WRAP Database" and "MASC Database"
-- preferences. Here each is a SQLite file made with:  sqlite3 wrap.mdb < stubs/WRAP/billing.sql
-- The program reaches them through the OleDb stand-in (stubs/OleDb/), as it does its own
-- database; only the tables and columns it uses are here, typed as it reads and writes them:
-- frmWRAP reads tblCustomers and the open tblBillings rows, frmPostWrap and frmPostMASC lower
-- IBalance and insert payment rows (BID numbered by the database, Ref written as a number).

CREATE TABLE tblCustomers (
    ID          TEXT COLLATE NOCASE,
    CompanyName TEXT COLLATE NOCASE,
    Add1        TEXT COLLATE NOCASE,
    Add2        TEXT COLLATE NOCASE,
    Add3        TEXT COLLATE NOCASE,
    Town        TEXT COLLATE NOCASE,
    County      TEXT COLLATE NOCASE
);

CREATE TABLE tblBillings (
    BID          INTEGER PRIMARY KEY AUTOINCREMENT,
    CCode        TEXT COLLATE NOCASE,
    TDate        DATETIME,
    Ref          INT,
    Type         TEXT COLLATE NOCASE,
    Details      TEXT COLLATE NOCASE,
    Value        DOUBLE,
    IBalance     DOUBLE,
    AR_Processed BIT NOT NULL DEFAULT 0
);
