using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
namespace Ixlelin.Framework
{
    /// <summary>A named list query (ZZSQL): Process loads it into oZZQLite.</summary>
    public class ZZSQLStatement : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public int Restrict { get; set; }
        public ZZQLite oZZQLite { get; set; }

        public void Process(string cUSQL_CODE)
        {
            VContexts objRow = VContexts.Select(Trans, "SELECT SQL_TEXT FROM ZZSQL WHERE USQL_CODE = @p0", cUSQL_CODE).FirstOrDefault();
            if (objRow == null) throw new ArgumentException("No statement " + cUSQL_CODE);
            oZZQLite = new ZZQLite(objRow.getValue("SQL_TEXT"), Trans);
            oZZQLite.Restrict = Restrict;
        }
    }

    /// <summary>
    /// A list query of one table: its select list gives the columns (TABLE.COLUMN); where
    /// clauses are added with their values as parameters; Restrict caps the rows.
    /// </summary>
    public class ZZQLite
    {
        private string _Text;
        private string _Table;
        private StreamContext _Trans;
        private List<string> _Where = new List<string>();
        private Dictionary<string, object> _Parameters = new Dictionary<string, object>();

        public ZZQLite(string text, StreamContext trans)
        {
            _Text = text.Trim();
            _Trans = trans;
            Match objMatch = Regex.Match(_Text, @"^SELECT\s+(.+?)\s+FROM\s+(\w+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            _Table = objMatch.Groups[2].Value;
            foreach (string objItem in objMatch.Groups[1].Value.Split(','))
            {
                string[] objParts = objItem.Trim().Split('.');
                string objColumn = objParts[objParts.Length - 1];
                AttributeMappings.Add(new AttributeMapping { TableName = objParts.Length > 1 ? objParts[0] : _Table, ColumnName = objColumn, Name = objColumn });
            }
        }
        public List<AttributeMapping> AttributeMappings { get; private set; } = new List<AttributeMapping>();
        public int Restrict { get; set; }
        public string SQLStatement { get; private set; } = "";

        /// <summary>TABLE.COLUMN equals the value.</summary>
        public void AddSimpleWhereClause(string table, string column, object value)
        {
            _Where.Add(_Trans.Column(_Table, table + "." + column) + " = " + StreamContext.AddParameter(_Parameters, value));
        }

        /// <summary>
        /// Any of the ';'-separated columns contains the text; unknown or empty columns are
        /// skipped and an empty text adds nothing.
        /// </summary>
        public void AddXWhereClause(string kind, string columns, string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(columns)) return;
            List<string> objColumns = columns.Split(';').Select(c => _Trans.FindColumn(_Table, c)).Where(c => c != null).ToList();
            if (objColumns.Count == 0) return;
            string objParameter = StreamContext.AddParameter(_Parameters, Condition.ContainsPattern(text));
            _Where.Add("(" + string.Join(" OR ", objColumns.Select(c => "\"" + c + "\" LIKE " + objParameter + " ESCAPE '\\'")) + ")");
        }

        public void Make()
        {
            string objSql = _Text;
            if (_Where.Count > 0)
            {
                string objWhere = " WHERE " + string.Join(" AND ", _Where) + " ";
                int objOrder = objSql.IndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
                objSql = objOrder < 0 ? objSql + objWhere : objSql.Insert(objOrder, objWhere);
            }
            if (Restrict > 0) objSql += " LIMIT " + Restrict;
            SQLStatement = objSql;
            _Trans.Bind(objSql, _Parameters);
        }
    }

    /// <summary>What the database says of one column; PK_COLUMN_BIT: it is part of the key.</summary>
    public class ZZCOLUMN : BLogic
    {
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string table, string column)
        {
            PK_COLUMN_BIT = Trans.Keys(table).Any(k => string.Equals(k, column, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// The next line key: LAST_NO is the highest SERIAL_NO of the lines whose link column equals
    /// LNK_COLUMN_VALUE, plus 1; DT_NO is LNK_COLUMN_VALUE followed by LAST_NO in four digits.
    /// </summary>
    public class ZZHDKeyLib : BLogic
    {
        private string _LNK_COLUMN = "";
        public string LNK_COLUMN_VALUE { get; set; } = "";
        public string PREFIX_CODE { get; set; } = "";
        public int LAST_NO { get; private set; }
        public string DT_NO { get; private set; } = "";

        public void LNK_COLUMN(string column, string value)
        {
            _LNK_COLUMN = column;
            LNK_COLUMN_VALUE = value;
        }

        public void getSerial(string table)
        {
            string objSql = "SELECT MAX(" + Trans.Column(table, "SERIAL_NO") + ") AS LAST_NO FROM \"" + table + "\" WHERE " + Trans.Column(table, _LNK_COLUMN) + " = @p0";
            LAST_NO = VContexts.Select(Trans, objSql, LNK_COLUMN_VALUE)[0].getInteger("LAST_NO") + 1;
            DT_NO = LNK_COLUMN_VALUE + LAST_NO.ToString("0000");
        }
    }
}
