-- The PostgreSQL side of the SqlClient stand-in: the role, and the two databases with the log4net log tables
-- (Id, Date, Thread, Level, Logger, Message, Exception) that web.config's data sources name. Run as postgres.
SELECT 'CREATE ROLE l4ndash LOGIN PASSWORD ''l4ndash''' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'l4ndash')\gexec
SELECT 'CREATE DATABASE l4ndash OWNER l4ndash' WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'l4ndash')\gexec
SELECT 'CREATE DATABASE l4ndash_test OWNER l4ndash' WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = 'l4ndash_test')\gexec
-- one column list for both tables
\set columns '(Id serial PRIMARY KEY, Date timestamp NOT NULL, Thread varchar(255) NOT NULL, Level varchar(50) NOT NULL, Logger varchar(255) NOT NULL, Message varchar(4000) NOT NULL, Exception varchar(2000) NULL)'
\connect l4ndash
SET ROLE l4ndash;
CREATE TABLE IF NOT EXISTS Log :columns;
\connect l4ndash_test
SET ROLE l4ndash;
CREATE TABLE IF NOT EXISTS TestLog :columns;
