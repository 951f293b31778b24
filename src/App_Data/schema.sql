-- The tables that the site reads and writes, named as EF names them
CREATE SCHEMA dbo;
CREATE TABLE dbo."Users" ("UserId" serial PRIMARY KEY, "Username" text, "Password" text, "ClientID" int, "Role" text, "AddedOrNot" int NOT NULL DEFAULT 0);
CREATE TABLE dbo."Ads" ("AdId" serial PRIMARY KEY, "Title" text, "Category" text, "picture" text, "UserId" int, "Date" timestamp, "AddedOrNot" int);
CREATE TABLE dbo."SignedInUsers" ("Id" serial PRIMARY KEY, "UserId" int, "DateOrTime" timestamp);
CREATE TABLE dbo."States" ("Id" serial PRIMARY KEY, "StateName" text);
CREATE TABLE dbo."Cities" ("Id" serial PRIMARY KEY, "CityName" text, "StateId" int);
