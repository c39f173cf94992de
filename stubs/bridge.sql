-- PostgreSQL definitions that the T-SQL bridge (stubs/Shared/TSqlBridge.cs) relies on.
-- Where the database can do SQL Server's work itself (a function or operator of the same name),
-- it does it here and the bridge leaves the text alone. Loaded first by stubs/db.sh.

-- Text columns are citext: names and values compare without case, as under SQL Server's default collation.
CREATE EXTENSION IF NOT EXISTS citext;

-- ISNULL(a, b): the result takes the common type of both arguments.
CREATE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- LEN(x): length without trailing blanks, of any type (the code applies it to numbers too).
CREATE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'SELECT length(rtrim($1))';
CREATE FUNCTION len(anyelement) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS 'SELECT len($1::text)';

-- CHARINDEX(find, in [, start]): 1-based position, 0 when absent; "in" may be a number.
CREATE FUNCTION charindex(text, text, integer DEFAULT 1) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS
  'SELECT CASE strpos(substr($2, $3), $1) WHEN 0 THEN 0 ELSE strpos(substr($2, $3), $1) + $3 - 1 END';
CREATE FUNCTION charindex(text, anyelement, integer DEFAULT 1) RETURNS integer LANGUAGE sql IMMUTABLE STRICT AS
  'SELECT charindex($1, $2::text, $3)';

-- LEFT and REPLACE on numbers (PostgreSQL has them for text only).
CREATE FUNCTION "left"(numeric, integer) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'SELECT left($1::text, $2)';
CREATE FUNCTION replace(numeric, text, text) RETURNS text LANGUAGE sql IMMUTABLE STRICT AS 'SELECT replace($1::text, $2, $3)';

-- STUFF(s, start, length, insert).
CREATE FUNCTION stuff(text, integer, integer, text) RETURNS text
  LANGUAGE sql IMMUTABLE STRICT AS 'SELECT overlay($1 placing $4 from $2 for $3)';

-- a + b on strings concatenates (NULL stays NULL, as with CONCAT_NULL_YIELDS_NULL).
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- LIKE on numbers and dates compares their text.
CREATE FUNCTION tsql_like(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1::text LIKE $2';
CREATE FUNCTION tsql_notlike(numeric, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1::text NOT LIKE $2';
CREATE FUNCTION tsql_like(timestamp, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1::text LIKE $2';
CREATE FUNCTION tsql_notlike(timestamp, text) RETURNS boolean LANGUAGE sql IMMUTABLE STRICT AS 'SELECT $1::text NOT LIKE $2';
CREATE OPERATOR ~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tsql_like);
CREATE OPERATOR !~~ (LEFTARG = numeric, RIGHTARG = text, FUNCTION = tsql_notlike);
CREATE OPERATOR ~~ (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = tsql_like);
CREATE OPERATOR !~~ (LEFTARG = timestamp, RIGHTARG = text, FUNCTION = tsql_notlike);

-- SYSOBJECTS: tables, constraints, and SQL Server style default constraints. A column default
-- shows as DF_<table>_<column>, the name the code gives it (frmCustomCharMaster.cs).
CREATE VIEW sysobjects AS
  SELECT c.relname::citext AS name, CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END::text AS xtype
    FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
   WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v')
  UNION ALL
  SELECT k.conname::citext, 'C' FROM pg_constraint k JOIN pg_namespace n ON n.oid = k.connamespace
   WHERE n.nspname = 'public'
  UNION ALL
  SELECT ('DF_' || c.relname || '_' || a.attname)::citext, 'D'
    FROM pg_attrdef d JOIN pg_class c ON c.oid = d.adrelid
    JOIN pg_attribute a ON a.attrelid = d.adrelid AND a.attnum = d.adnum
    JOIN pg_namespace n ON n.oid = c.relnamespace
   WHERE n.nspname = 'public';

-- ALTER TABLE t ADD CONSTRAINT DF_.. DEFAULT v FOR c: becomes the column's default when v suits
-- the column's type (SQL Server keeps N'' on a number column too; here that column keeps none).
CREATE FUNCTION tsql_add_default(p_table text, p_column text, p_value text) RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
  EXECUTE format('ALTER TABLE %I ALTER COLUMN %I SET DEFAULT %L', lower(p_table), lower(p_column), p_value);
EXCEPTION WHEN data_exception THEN
  NULL;
END $$;

-- ALTER TABLE t DROP CONSTRAINT DF_..: drops the default of the column that the name stands for.
CREATE FUNCTION tsql_drop_default(p_table text, p_name text) RETURNS void
LANGUAGE plpgsql AS $$
DECLARE v_column text;
BEGIN
  SELECT a.attname INTO v_column FROM pg_attribute a
   WHERE a.attrelid = lower(p_table)::regclass AND a.attnum > 0 AND NOT a.attisdropped
     AND lower('DF_' || lower(p_table) || '_' || a.attname) = lower(p_name);
  IF v_column IS NULL THEN
    RAISE EXCEPTION '''%'' is not a constraint.', p_name;
  END IF;
  EXECUTE format('ALTER TABLE %I ALTER COLUMN %I DROP DEFAULT', lower(p_table), v_column);
END $$;
