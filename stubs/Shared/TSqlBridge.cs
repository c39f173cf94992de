// Stand-in piece of the host's data layer: the one translation step from the SQL Server T-SQL that
// CustomProperties sends (through Tools.GetData/ExecuteSQL/GetFieldValue, and the T-SQL stored in
// CUSTOM_CHAR_MSTR.QUERY) into PostgreSQL 15. Token based, not a full parser: string literals,
// [names] and comments are masked first, the rewrites below work on the rest, then the literals
// come back. What the database can do by itself (ISNULL, LEN, CHARINDEX, LEFT/REPLACE on numbers,
// STUFF, + on text, LIKE on numbers and dates, SYSOBJECTS, DF_ defaults) is defined in
// stubs/bridge.sql, and the text is left alone for it.
//
// Rewrites: N'..' -> '..'; [x] -> "x"; WITH (NOLOCK) dropped; NVARCHAR/VARCHAR(MAX) -> varchar/text,
// DATETIME -> timestamp; a number glued to a word gets a blank; STUFF((SELECT [DISTINCT] x .. FOR XML
// PATH('')..).value(..),1,1,'') -> STUFF((SELECT string_agg(..)),1,1,''); TOP n -> LIMIT n (a UNION branch
// is put in brackets); CROSS APPLY -> CROSS JOIN LATERAL, OUTER APPLY (..) a -> LEFT JOIN LATERAL (..) a
// ON true; UNION .. ORDER BY c, where the first branch selects t.c under an alias -> ORDER BY that alias
// (SQL Server binds c there, PostgreSQL knows only output names); WITH -> WITH RECURSIVE; #t / tempdb..#t -> pg_temp.t, INTO #t -> INTO TEMP t,
// IF OBJECT_ID('tempdb..#t') IS NOT NULL DROP TABLE #t -> DROP TABLE IF EXISTS pg_temp.t; select item
// COL = NULL -> NULL AS COL; columns named *_ID, *_KEY, CAN_*, IS_* are integers: NULL AS *_ID/*_KEY
// -> NULL::integer (a SELECT DISTINCT branch of a UNION would make it text), and '' against *_ID or as
// CAN_*/IS_*/*_ID in a select list -> 0 (SQL Server turns '' into 0 for integers); IF [NOT] EXISTS (..) a [ELSE b] -> DO block;
// ALTER COLUMN c t -> ALTER COLUMN c TYPE t USING c::text::t (SQL Server converts numbers and dates both ways); ADD CONSTRAINT DF_x DEFAULT v FOR c and
// DROP CONSTRAINT DF_x -> tsql_add_default/tsql_drop_default (bridge.sql); a string holding several
// statements is split on ';'.
//
// Stored procedures: a statement "[EXEC[UTE]] NAME [args]" whose first word is not a SQL keyword is a
// procedure call. Positional args stay as they are; "@p = v" becomes "p => v" (a bare word v becomes
// the string 'v'). In GetData it becomes SELECT * FROM name(args); in ExecuteSQL, SELECT name(args).
// Each procedure is a PostgreSQL FUNCTION in db/procedures/<NAME>.sql (loaded by stubs/db.sh):
//  - the function name is the procedure name (unquoted, so any case works);
//  - parameters in the callers' order; for @named callers, each parameter is named as the T-SQL one
//    without '@' (e.g. sLoginName citext, iOrderID integer); optional trailing parameters get DEFAULT;
//  - numbers the callers send bare are integer parameters, N'..' strings are citext/text parameters
//    (an N'5' sent for a number also fits an integer parameter);
//  - a procedure that GetData reads RETURNS TABLE (COL type, ..) with one row per result row (exactly
//    one result set; column names come back upper case); one that ExecuteSQL runs may return void or
//    a value (ignored);
//  - raise an exception to fail: the caller gets -1 and the message, and ExecuteSQL rolls back.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Shared
{
    public static class TSqlBridge
    {
        const RegexOptions RX = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        const string LIT = "\u0001(\\d+)\u0002";                 // a masked literal or [name]
        static readonly HashSet<string> SqlWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "WITH", "ALTER", "CREATE", "DROP", "IF", "DECLARE", "SET", "TRUNCATE",
          "BEGIN", "COMMIT", "ROLLBACK", "GRANT", "REVOKE", "DO", "VALUES", "CALL", "MERGE", "TABLE", "SHOW", "EXPLAIN" };

        /// <summary>Translates one T-SQL string (one or more statements) into PostgreSQL statements.</summary>
        /// <param name="bQuery">true for GetData (a procedure call returns its rows), false for ExecuteSQL.</param>
        public static List<string> Translate(string sSql, bool bQuery)
        {
            List<string> lLits = new List<string>();
            List<string> lOut = new List<string>();
            foreach (string sPart in Mask(sSql ?? "", lLits).Split(';'))
            {
                string s = sPart.Trim();
                if (s.Length == 0) continue;
                s = Statement(s, bQuery, lLits);
                lOut.Add(Regex.Replace(s, LIT, m => lLits[int.Parse(m.Groups[1].Value)]));
            }
            return lOut;
        }

        // Replaces literals, quoted names and [names] by placeholders, drops comments and the N of N'..'.
        static string Mask(string s, List<string> lLits)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; sb.Append(' '); continue; }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 1; sb.Append(' '); continue; }
                if (c == '\'' || c == '"' || c == '[')
                {
                    char cEnd = c == '[' ? ']' : c;
                    int j = i + 1;
                    while (j < s.Length && (s[j] != cEnd || (c != '[' && j + 1 < s.Length && s[j + 1] == cEnd && ++j > 0))) j++;
                    string sLit = s.Substring(i, Math.Min(j + 1, s.Length) - i);
                    if (c == '[') sLit = "\"" + sLit.Substring(1, sLit.Length - 2).Replace("\"", "\"\"") + "\"";
                    if (c == '\'' && sb.Length > 0 && (sb[sb.Length - 1] == 'N' || sb[sb.Length - 1] == 'n')
                        && (sb.Length == 1 || !(char.IsLetterOrDigit(sb[sb.Length - 2]) || sb[sb.Length - 2] == '_'))) sb.Length--;
                    sb.Append('\u0001').Append(lLits.Count).Append('\u0002');
                    lLits.Add(sLit);
                    i = j;
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static string Statement(string s, bool bQuery, List<string> lLits)
        {
            s = Regex.Replace(s, @"\bWITH\s*\(\s*NOLOCK\s*\)", "", RX);
            s = Regex.Replace(s, @"\bN?VARCHAR\s*\(\s*MAX\s*\)", "text", RX);
            s = Regex.Replace(s, @"\bNVARCHAR\b", "varchar", RX);
            s = Regex.Replace(s, @"\bDATETIME\b", "timestamp", RX);
            // temp tables
            s = Regex.Replace(s, @"^IF\s+OBJECT_ID\s*\(\s*" + LIT + @"\s*\)\s+IS\s+NOT\s+NULL\s+DROP\s+TABLE\s+(?:tempdb\.\.)?#(\w+)", "DROP TABLE IF EXISTS pg_temp.$2", RX);
            s = Regex.Replace(s, @"(?<!\bINSERT\s+)\bINTO\s+#(\w+)", "INTO TEMP $1", RX);
            s = Regex.Replace(s, @"(?:\btempdb\.\.)?#(\w+)", "pg_temp.$1", RX);
            // numbers glued to a keyword: OBJ_TYPE=5INNER JOIN
            s = Regex.Replace(s, @"(?<![\w.\u0001])(\d+(?:\.\d+)?)(?=[A-Za-z_])", "$1 ");
            // '' where SQL Server means 0
            s = Regex.Replace(s, @"\b(\w*_ID)\s*(=|<>|!=)\s*" + LIT, m => lLits[int.Parse(m.Groups[3].Value)] == "''" ? m.Groups[1].Value + " " + m.Groups[2].Value + " 0" : m.Value, RX);
            s = Regex.Replace(s, LIT + @"\s+(?:AS\s+)?((?:CAN|IS)_\w+|\w+_ID)\b", m => lLits[int.Parse(m.Groups[1].Value)] == "''" ? "0 AS " + m.Groups[2].Value : m.Value, RX);
            if (Regex.IsMatch(s, @"^(SELECT|WITH)\b", RX))
                s = Regex.Replace(s, @"(\bSELECT(?:\s+DISTINCT)?|,)\s*(\w+)\s*=\s*NULL\b", "$1 NULL AS $2", RX);
            s = Regex.Replace(s, @"\bNULL\s+(?:AS\s+)?(\w+_(?:ID|KEY))\b", "NULL::integer AS $1", RX);
            s = ForXmlPath(s);
            s = Top(s);
            s = Regex.Replace(s, @"\bCROSS\s+APPLY\b", "CROSS JOIN LATERAL", RX);
            s = OuterApply(s);
            s = UnionOrderBy(s);
            s = Regex.Replace(s, @"^WITH\s+(?!RECURSIVE\b)", "WITH RECURSIVE ", RX);
            // DDL
            s = Regex.Replace(s, @"^(ALTER\s+TABLE\s+\w+\s+ALTER\s+COLUMN\s+)(\w+)\s+(.+?)(?:\s+NULL)?$", "$1$2 TYPE $3 USING $2::text::$3", RX);
            s = Regex.Replace(s, @"^ALTER\s+TABLE\s+(\w+)\s+ADD\s+CONSTRAINT\s+DF_\w+\s+DEFAULT\s+(.+?)\s+FOR\s+(\w+)$", "SELECT tsql_add_default('$1', '$3', ($2)::text)", RX);
            s = Regex.Replace(s, @"^ALTER\s+TABLE\s+(\w+)\s+DROP\s+CONSTRAINT\s+(DF_\w+)$", "SELECT tsql_drop_default('$1', '$2')", RX);
            // IF [NOT] EXISTS (..) a [ELSE b]
            Match mIf = Regex.Match(s, @"^IF\s+(NOT\s+)?EXISTS\s*\(", RX);
            if (mIf.Success)
            {
                int iEnd = Close(s, mIf.Length - 1);
                string sBody = s.Substring(iEnd + 1), sElse = null;
                int iElse = TopLevelElse(sBody);
                if (iElse >= 0) { sElse = sBody.Substring(iElse + 4); sBody = sBody.Substring(0, iElse); }
                return "DO $tsql$ BEGIN " + s.Substring(0, iEnd + 1) + " THEN " + sBody.Trim() + ";"
                    + (sElse != null ? " ELSE " + sElse.Trim() + ";" : "") + " END IF; END $tsql$";
            }
            // procedure calls
            Match mProc = Regex.Match(s, @"^(EXEC(?:UTE)?\s+)?(\w+)(?:\s+(.*))?$", RX);
            if (mProc.Success && (mProc.Groups[1].Success || !SqlWords.Contains(mProc.Groups[2].Value)))
            {
                List<string> lArgs = new List<string>();
                foreach (string sArg in SplitTop(mProc.Groups[3].Value))
                {
                    Match mNamed = Regex.Match(sArg, @"^@(\w+)\s*=\s*(.*)$", RX);
                    if (!mNamed.Success) { lArgs.Add(sArg); continue; }
                    string sVal = mNamed.Groups[2].Value;
                    if (Regex.IsMatch(sVal, @"^[A-Za-z_]\w*$") && !sVal.Equals("NULL", StringComparison.OrdinalIgnoreCase)) sVal = "'" + sVal + "'";
                    lArgs.Add(mNamed.Groups[1].Value + " => " + sVal);
                }
                string sCall = mProc.Groups[2].Value + "(" + string.Join(", ", lArgs) + ")";
                return bQuery ? "SELECT * FROM " + sCall : "SELECT " + sCall;
            }
            return s;
        }

        // (SELECT [DISTINCT] x FROM .. FOR XML PATH('')[, root('r')][, type])[.value('..','..')]
        //   -> (SELECT string_agg([DISTINCT] (x)::text, '' [ORDER BY (x)::text]) FROM ..)
        static string ForXmlPath(string s)
        {
            Regex rx = new Regex(@"\s+FOR\s+XML\s+PATH\s*\(\s*" + LIT + @"\s*\)(?:\s*,\s*root\s*\(\s*" + LIT + @"\s*\))?(?:\s*,\s*type)?\s*\)(?:\s*\.\s*value\s*\(\s*" + LIT + @"\s*,\s*" + LIT + @"\s*\))?", RX);
            for (Match m = rx.Match(s); m.Success; m = rx.Match(s))
            {
                int iOpen = Open(s, m.Index);
                if (iOpen < 0) break;
                string sInner = s.Substring(iOpen + 1, m.Index - iOpen - 1);
                Match mSel = Regex.Match(sInner, @"^\s*SELECT\s+(DISTINCT\b\s*)?", RX);
                int iFrom = TopLevelWord(sInner, "FROM", mSel.Length);
                if (!mSel.Success || iFrom < 0) break;
                string sExpr = "(" + sInner.Substring(mSel.Length, iFrom - mSel.Length).Trim() + ")::text";
                string sAgg = mSel.Groups[1].Success ? "string_agg(DISTINCT " + sExpr + ", '' ORDER BY " + sExpr + ")" : "string_agg(" + sExpr + ", '')";
                s = s.Substring(0, iOpen) + "(SELECT " + sAgg + " " + sInner.Substring(iFrom) + ")" + s.Substring(m.Index + m.Length);
            }
            return s;
        }

        // SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n (in brackets when it is a UNION branch)
        static string Top(string s)
        {
            Regex rx = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*\(?\s*(\d+)\s*\)?\s+", RX);
            for (Match m = rx.Match(s); m.Success; m = rx.Match(s))
            {
                int iEnd = m.Index, iDepth = 0;
                bool bUnion = false;
                for (; iEnd < s.Length; iEnd++)
                {
                    if (s[iEnd] == '(') iDepth++;
                    else if (s[iEnd] == ')' && --iDepth < 0) break;
                    else if (iDepth == 0 && "UEIuei".IndexOf(s[iEnd]) >= 0 && (iEnd == 0 || !char.IsLetterOrDigit(s[iEnd - 1]) && s[iEnd - 1] != '_')
                        && Regex.IsMatch(s.Substring(iEnd), @"^(UNION|EXCEPT|INTERSECT)\b", RX)) { bUnion = true; break; }
                }
                bUnion |= Regex.IsMatch(s.Substring(0, m.Index), @"\b(UNION(\s+ALL)?|EXCEPT|INTERSECT)\s*$", RX);
                string sBody = "SELECT" + m.Groups[1].Value + " " + s.Substring(m.Index + m.Length, iEnd - m.Index - m.Length).TrimEnd() + " LIMIT " + m.Groups[2].Value;
                if (bUnion) sBody = "(" + sBody + ")";
                s = s.Substring(0, m.Index) + sBody + (bUnion ? " " : "") + s.Substring(iEnd);
            }
            return s;
        }

        // OUTER APPLY (..) alias -> LEFT JOIN LATERAL (..) alias ON true
        static string OuterApply(string s)
        {
            Regex rx = new Regex(@"\bOUTER\s+APPLY\s*\(", RX);
            for (Match m = rx.Match(s); m.Success; m = rx.Match(s))
            {
                int iClose = Close(s, m.Index + m.Length - 1);
                Match mAlias = Regex.Match(s.Substring(iClose + 1), @"^\s*(?:AS\s+)?\w+", RX);
                int iAfter = iClose + 1 + mAlias.Length;
                s = s.Substring(0, m.Index) + "LEFT JOIN LATERAL " + s.Substring(m.Index + m.Length - 1, iAfter - (m.Index + m.Length - 1)) + " ON true" + s.Substring(iAfter);
            }
            return s;
        }

        static string UnionOrderBy(string s)
        {
            Match mOrder = Regex.Match(s, @"\bORDER\s+BY\s+([\w\s,]+)$", RX), mUnion = Regex.Match(s, @"\bUNION\b", RX);
            if (!mOrder.Success || !mUnion.Success || mUnion.Index > mOrder.Index) return s;
            string sFirst = s.Substring(0, mUnion.Index);
            return s.Substring(0, mOrder.Groups[1].Index) + Regex.Replace(mOrder.Groups[1].Value, @"\w+", m =>
            {
                Match mAlias = Regex.Match(sFirst, @"\w\." + m.Value + @"\s+(?:AS\s+)?(?!FROM\b)(" + LIT + @"|\w+)\s*(?:,|\bFROM\b)", RX);
                return mAlias.Success ? mAlias.Groups[1].Value : m.Value;
            });
        }

        // index of the ')' matching the '(' at iOpen (or the end)
        static int Close(string s, int iOpen)
        {
            int iDepth = 0;
            for (int i = iOpen; i < s.Length; i++)
                if (s[i] == '(') iDepth++;
                else if (s[i] == ')' && --iDepth == 0) return i;
            return s.Length - 1;
        }

        // index of the '(' that encloses position iPos
        static int Open(string s, int iPos)
        {
            int iDepth = 0;
            for (int i = iPos - 1; i >= 0; i--)
                if (s[i] == ')') iDepth++;
                else if (s[i] == '(' && iDepth-- == 0) return i;
            return -1;
        }

        // first occurrence of a word outside brackets, from iStart
        static int TopLevelWord(string s, string sWord, int iStart)
        {
            int iDepth = 0;
            for (int i = iStart; i < s.Length; i++)
            {
                if (s[i] == '(') iDepth++;
                else if (s[i] == ')') iDepth--;
                else if (iDepth == 0 && string.Compare(s, i, sWord, 0, sWord.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !(char.IsLetterOrDigit(s[i - 1]) || s[i - 1] == '_'))
                    && (i + sWord.Length == s.Length || !(char.IsLetterOrDigit(s[i + sWord.Length]) || s[i + sWord.Length] == '_'))) return i;
            }
            return -1;
        }

        // the ELSE of IF .. ELSE: outside brackets and outside CASE .. END
        static int TopLevelElse(string s)
        {
            int iCase = 0;
            foreach (Match m in Regex.Matches(s, @"\b(CASE|END|ELSE)\b|[()]", RX))
            {
                string w = m.Value.ToUpperInvariant();
                if (w == "(" || w == "CASE") iCase++;
                else if (w == ")" || w == "END") iCase--;
                else if (iCase == 0) return m.Index;
            }
            return -1;
        }

        // splits procedure arguments on commas outside brackets
        static List<string> SplitTop(string s)
        {
            List<string> l = new List<string>();
            int iDepth = 0, iStart = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i < s.Length && s[i] == '(') iDepth++;
                else if (i < s.Length && s[i] == ')') iDepth--;
                else if (i == s.Length || (s[i] == ',' && iDepth == 0))
                {
                    string sArg = s.Substring(iStart, i - iStart).Trim();
                    if (sArg.Length > 0) l.Add(sArg);
                    iStart = i + 1;
                }
            }
            return l;
        }
    }
}
