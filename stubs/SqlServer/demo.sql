-- Demo database for the SQL Server stand-in: the host ERP's tables and columns that this code
-- reads, with a few rows each. The company's address (adr_TypAdresu 8) carries a NIP that the
-- licence check does not accept.
CREATE TABLE pd_Uzytkownik (uz_Id int PRIMARY KEY, uz_Identyfikator varchar(20), uz_Nazwisko varchar(51), uz_Imie varchar(20));
INSERT INTO pd_Uzytkownik VALUES (1, 'Szef', 'Administrator', 'Jan');
INSERT INTO pd_Uzytkownik VALUES (2, 'Kasia', 'Nowak', 'Katarzyna');

CREATE TABLE adr__Ewid (adr_Id int PRIMARY KEY, adr_IdObiektu int, adr_TypAdresu int, adr_Nazwa varchar(50), adr_Miejscowosc varchar(40), adr_NIP varchar(20));
INSERT INTO adr__Ewid VALUES (1, 1, 8, 'Hurtownia Żuraw Sp. z o.o.', 'Łódź', '842-107-35-61');
INSERT INTO adr__Ewid VALUES (2, 1, 1, 'Sklep Pod Lipą', 'Kraków', '526-314-78-90');

CREATE TABLE sl_CechaKh (ckh_Id int PRIMARY KEY, ckh_Nazwa varchar(50));
INSERT INTO sl_CechaKh VALUES (1, 'Stały klient');
INSERT INTO sl_CechaKh VALUES (2, 'Eksport');

CREATE TABLE sl_CechaTw (ctw_Id int PRIMARY KEY, ctw_Nazwa varchar(50));
INSERT INTO sl_CechaTw VALUES (1, 'Promocja');
INSERT INTO sl_CechaTw VALUES (2, 'Nowość');

CREATE TABLE fl__Flagi (flg_Id int PRIMARY KEY, flg_IdGrupy int, flg_Text varchar(50));
INSERT INTO fl__Flagi VALUES (1, 1, 'Zielona');
INSERT INTO fl__Flagi VALUES (2, 1, 'Czerwona');
INSERT INTO fl__Flagi VALUES (3, 2, 'Pilne');

CREATE TABLE sl_GrupaKh (grk_Id int PRIMARY KEY, grk_Nazwa varchar(50));
INSERT INTO sl_GrupaKh VALUES (1, 'Hurt');
INSERT INTO sl_GrupaKh VALUES (2, 'Detal');

CREATE TABLE sl_GrupaTw (grt_Id int PRIMARY KEY, grt_Nazwa varchar(50));
INSERT INTO sl_GrupaTw VALUES (1, 'Napoje');
INSERT INTO sl_GrupaTw VALUES (2, 'Słodycze');

CREATE TABLE sl_Kategoria (kat_Id int PRIMARY KEY, kat_Nazwa varchar(50));
INSERT INTO sl_Kategoria VALUES (1, 'Sprzedaż');
INSERT INTO sl_Kategoria VALUES (2, 'Zakup');

CREATE TABLE sl_Magazyn (mag_Id int PRIMARY KEY, mag_Symbol varchar(3), mag_Nazwa varchar(50));
INSERT INTO sl_Magazyn VALUES (1, 'MAG', 'Magazyn główny');
INSERT INTO sl_Magazyn VALUES (2, 'HUR', 'Hurtownia');

CREATE TABLE kh__Kontrahent (kh_Id int PRIMARY KEY, kh_Symbol varchar(20), kh_MaxDokKred int, kh_MaxWartDokKred money, kh_MaxWartKred money, kh_MaxDniSp int, kh_PlatOdroczone bit);
INSERT INTO kh__Kontrahent VALUES (1, 'LIPA', 3, 5000, 20000, 30, 1);
INSERT INTO kh__Kontrahent VALUES (2, 'KOWAL', 0, 0, 0, 0, 0);

CREATE TABLE dok__Dokument (dok_Id int PRIMARY KEY, dok_Typ int, dok_NrPelny varchar(30), dok_PlatnikId int, dok_DoDokId int, dok_DataWyst datetime, dok_WartBrutto money, dok_KwWartosc money);
INSERT INTO dok__Dokument VALUES (1, 11, 'WZ 1/2026', 1, NULL, '2026-11-02 00:00:00', 1230.50, 1000.41);
INSERT INTO dok__Dokument VALUES (2, 2, 'FS 1/2026', 1, NULL, '2026-11-03 00:00:00', 615.00, 500.00);

CREATE TABLE nz__Finanse (nzf_Id int PRIMARY KEY, nzf_IdObiektu int, nzf_TypObiektu int, nzf_Typ int, nzf_WartoscWaluta money, nzf_TerminPlatnosci datetime, nzf_IdDokumentAuto int);
INSERT INTO nz__Finanse VALUES (1, 1, 1, 39, 615.00, '2026-11-17 00:00:00', 2);
