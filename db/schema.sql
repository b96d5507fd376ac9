-- The tables and columns of the HR database that the add-in reads and writes, in their plainest form.
-- Create a database for the SQL Server stand-in with: sqlite3 stubs/SqlServer/data/HR.db < db/schema.sql

create table Mandant_OV (mdnr int primary key, Firmakurz varchar(50), Sitz varchar(50));

create table suche (mdnr int, auftrnr int, status int, bezeichnung varchar(100), beginn datetime, ende datetime,
  auftr_code varchar(20), sachbearbeiter int);

create table bw (bwid int primary key, bwnr varchar(10), mdnr int, nachname varchar(30), vorname varchar(20),
  email varchar(100), mann int);

create table bw_bewerbung_it (bwid int, bewerbid int, mdnr int, abper datetime, status int, Bewerbungsart int,
  Ausschreibung int, tarif int, AusschreibungMdnr int, kontakt int, statushistid int, sachbearbeiter int, bwstatusid int);

create table BW_StatusHist_IT (hist_id int primary key, bwid int, statusdat datetime, mdnr int, status int, bewerbid int);

create table BW_Dokumente (bwid int, mdnr int, datum datetime, dokument image, beschreibung text, dokgrupp int,
  dateiname text, noole int, AuswahlBewertung int, DokumentTitel text);

create table sysIData_DokumentGruppen (dokgruppid int primary key, dokumentengruppen varchar(50));

create table sysIData_BW_Status (bwstatusid int primary key, aktiv int, eingang int);

-- Option 324: recruiting status on intake (wert <> '0').
create table optionen_database_dt (OptionID int primary key, wert varchar(255));

-- neuerdznr <> 0: the next applicant number is proposed to the user.
create table Optionen_all_Users (userid int primary key, neuerdznr int);

create table sec_user_dt (userid int primary key);

create table sec_login_dt (userid int, login varchar(100), iswebuser int, isntuser int);
