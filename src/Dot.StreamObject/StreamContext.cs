/*
 * Gives mapped EntityObject types load, insert, update and delete against one SQLite database,
 * building SQL from a type's AttributeMapping properties and from the table description SQLite
 * reports. CriteriaRetrieve and Condition turn caller conditions into a WHERE clause. Their column
 * names pass through StreamContext.Column, and their values go through AddParameter into one
 * dictionary per statement, so names run @p0, @p1 and on across the whole statement. Every
 * statement goes through Run, which opens the connection lazily and, outside a transaction, closes
 * it again after the call. Bind lets statement text built elsewhere carry its values into Query,
 * which QueryRows reads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
namespace Dot.StreamObject
{
    /// <summary>
    /// One connection to the SQLite database named by a connection string of the config file.
    /// A Writeable context holds one transaction: its changes are kept only by Commit. Every
    /// value reaches SQLite as a parameter; every column name is checked against the table.
    /// </summary>
    public class StreamContext
    {
        /// <summary>
        /// Read from the config file once in the constructor; every new connection in Open uses it.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// Null until the first statement or transaction; Close sets it back to null, and the next
        /// call opens a fresh connection.
        /// </summary>
        private SqliteConnection _Connection;
        /// <summary>
        /// Run checks this to decide whether the connection stays open after a statement.
        /// </summary>
        private SqliteTransaction _Transaction;
        private bool _Writeable;
        /// <summary>
        /// Filled by Columns on a table's first use and never refreshed for the life of this
        /// context.
        /// </summary>
        private Dictionary<string, List<string>> _Columns = new Dictionary<string, List<string>>();
        /// <summary>
        /// Primary-key column names in key order, filled together with _Columns.
        /// </summary>
        private Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();
        /// <summary>
        /// Keyed by the exact statement text; a later Bind of the same text replaces the earlier
        /// values, and entries are never removed.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> _Bound = new Dictionary<string, Dictionary<string, object>>();

        public StreamContext(string dbName)
        {
            ConnectionStringSettings objSettings = ConfigurationManager.ConnectionStrings[dbName];
            if (objSettings == null)
            {
                throw new ArgumentException("No connection string named '" + dbName + "'");
            }
            _ConnectionString = objSettings.ConnectionString;
        }

        public bool Writeable
        {
            get { return _Writeable; }
            set
            {
                _Writeable = value;
                // Setting true starts a transaction only when none is open; setting false only
                // clears the flag and leaves any open transaction in place.
                if (value && _Transaction == null) Begin();
            }
        }

        private void Begin()
        {
            Open();
            _Transaction = _Connection.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        private void Open()
        {
            if (_Connection == null)
            {
                _Connection = new SqliteConnection(_ConnectionString);
                _Connection.Open();
            }
        }

        public void Commit()
        {
            // Does nothing when the context was never made Writeable or has been closed.
            if (_Transaction == null) return;
            _Transaction.Commit();
            // A new transaction begins at once, so a Writeable context is always inside one and
            // later changes again need Commit.
            Begin();
        }

        public void RollBack()
        {
            if (_Transaction == null) return;
            _Transaction.Rollback();
            // As with Commit, a fresh transaction follows, so later statements stay inside a
            // transaction.
            Begin();
        }

        public void Close()
        {
            if (_Transaction != null) _Transaction.Dispose();
            _Transaction = null;
            if (_Connection != null) _Connection.Close();
            _Connection = null;
            // Making the context Writeable again after Close opens a new connection and
            // transaction.
            _Writeable = false;
        }

        internal T Run<T>(string sql, Dictionary<string, object> parameters, Func<IDataReader, T> read)
        {
            Open();
            try
            {
                using (SqliteCommand cmd = _Connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Transaction = _Transaction;
                    if (parameters != null)
                    {
                        // Values pass through ToDb first, so DateTime, bool and decimal reach
                        // SQLite in the forms chosen there.
                        foreach (KeyValuePair<string, object> p in parameters) cmd.Parameters.AddWithValue(p.Key, ToDb(p.Value));
                    }
                    // The callback runs while the reader is still open; statements that return no
                    // rows use it only to read RecordsAffected.
                    using (IDataReader reader = cmd.ExecuteReader()) return read(reader);
                }
            }
            finally
            {
                // Without a transaction the connection lives for this one call; the finally block
                // closes it even when the statement throws.
                if (_Transaction == null) Close();
            }
        }

        private static object ToDb(object value)
        {
            // Dates become invariant text with second precision; fractions of a second are
            // dropped.
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1L : 0L;
            // Invariant text keeps the scale and ignores the thread culture: 12.50m goes out as
            // "12.50".
            if (value is decimal) return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            return value ?? DBNull.Value;
        }

        internal static string AddParameter(Dictionary<string, object> parameters, object value)
        {
            // The name comes from the current count: an empty dictionary gives @p0, the next call
            // @p1, so names never repeat while only this method adds entries.
            string objName = "@p" + parameters.Count;
            parameters[objName] = value;
            return objName;
        }

        /// <summary>Keeps the values of a statement built elsewhere, for QueryRows to pass on.</summary>
        internal void Bind(string sql, Dictionary<string, object> parameters)
        {
            _Bound[sql] = parameters;
        }

        internal List<object[]> Query(string sql)
        {
            Dictionary<string, object> objParameters;
            // Text that was never bound leaves objParameters null, and Run then adds no
            // parameters.
            _Bound.TryGetValue(sql, out objParameters);
            return Run(sql, objParameters, r =>
            {
                List<object[]> objRows = new List<object[]>();
                while (r.Read())
                {
                    // Each row is copied into its own array, so the rows outlive the reader.
                    object[] objRow = new object[r.FieldCount];
                    r.GetValues(objRow);
                    objRows.Add(objRow);
                }
                return objRows;
            });
        }

        /// <summary>The table's columns, from SQLite's own description of it.</summary>
        internal List<string> Columns(string table)
        {
            if (!_Columns.ContainsKey(table))
            {
                Dictionary<string, object> p = new Dictionary<string, object>();
                p["@t"] = table;
                List<KeyValuePair<string, long>> objInfo = Run("SELECT name, pk FROM pragma_table_info(@t) ORDER BY cid", p, r =>
                {
                    List<KeyValuePair<string, long>> objList = new List<KeyValuePair<string, long>>();
                    while (r.Read()) objList.Add(new KeyValuePair<string, long>(r.GetString(0), Convert.ToInt64(r.GetValue(1))));
                    return objList;
                });
                _Columns[table] = objInfo.Select(x => x.Key).ToList();
                // Example: pk values 0, 2 and 1 on columns A, B, C give the key list [C, B]; a
                // table with no declared key gives an empty list.
                _Keys[table] = objInfo.Where(x => x.Value > 0).OrderBy(x => x.Value).Select(x => x.Key).ToList();
            }
            return _Columns[table];
        }

        internal List<string> Keys(string table)
        {
            Columns(table);
            return _Keys[table];
        }

        /// <summary>
        /// The real name of a column of the table, given as COLUMN or TABLE.COLUMN; null when the
        /// table has no such column.
        /// </summary>
        internal string FindColumn(string table, string column)
        {
            int objDot = column.IndexOf('.');
            if (objDot >= 0)
            {
                // Example: "VQTDTLM.ITEM_NO" on table VQTDTLM gives ITEM_NO, but "PARTBLM.ITEM_NO"
                // on VQTDTLM gives null; the prefix is trimmed and compared ignoring case.
                if (!string.Equals(column.Substring(0, objDot).Trim(), table, StringComparison.OrdinalIgnoreCase)) return null;
                column = column.Substring(objDot + 1);
            }
            column = column.Trim();
            // Returns the name as SQLite spells it, so "item_no" finds ITEM_NO.
            return Columns(table).FirstOrDefault(c => string.Equals(c, column, StringComparison.OrdinalIgnoreCase));
        }

        internal string Column(string table, string column)
        {
            string objColumn = FindColumn(table, column);
            if (objColumn == null) throw new ArgumentException("Unknown column '" + column + "' of " + table);
            // Only names that exist in the table reach this double-quoted form.
            return "\"" + objColumn + "\"";
        }

        internal static string TableOf(Type type)
        {
            // Uses the table of the first mapped property that reflection returns; a type with no
            // mapped property gives "".
            return Maps(type).Select(m => m.Value.TableName).FirstOrDefault() ?? "";
        }

        private static IEnumerable<KeyValuePair<PropertyInfo, AttributeMapping>> Maps(Type type)
        {
            foreach (PropertyInfo objProperty in type.GetProperties())
            {
                AttributeMapping objMap = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
                if (objMap != null) yield return new KeyValuePair<PropertyInfo, AttributeMapping>(objProperty, objMap);
            }
        }

        private static List<KeyValuePair<PropertyInfo, AttributeMapping>> TableMaps(Type type)
        {
            string objTable = TableOf(type);
            // Only properties mapped to the type's own table take part in Fill, key lookups and
            // saving; the others are ignored.
            return Maps(type).Where(m => m.Value.TableName == objTable).ToList();
        }

        private static void Fill(EntityObject entity, IDataReader reader)
        {
            foreach (KeyValuePair<PropertyInfo, AttributeMapping> m in TableMaps(entity.GetType()))
            {
                // The column is looked up by the mapping's ColumnName, so the row must contain
                // every mapped column.
                object objValue = reader.GetValue(reader.GetOrdinal(m.Value.ColumnName));
                Type objType = m.Key.PropertyType;
                // NULL becomes "" for strings and the type's default otherwise: 0 for int and
                // decimal, false for bool, DateTime.MinValue for dates.
                if (objValue == DBNull.Value) objValue = objType == typeof(string) ? "" : Activator.CreateInstance(objType);
                // Converts the stored forms back with invariant culture: integer 1 becomes true,
                // text "12.50" becomes 12.50m, and a long becomes an int.
                m.Key.SetValue(entity, Convert.ChangeType(objValue, objType, CultureInfo.InvariantCulture), null);
            }
            // Marks the entity as loaded, so a later SaveChanges updates it instead of inserting
            // it.
            entity.Verified = true;
        }

        private List<EntityObject> Select(Type type, string where, string order, int top, Dictionary<string, object> parameters)
        {
            // Example: VQTDTLMEntity, where "ITEM_NO" = @p0, order " ORDER BY "SERIAL_NO" ASC" and
            // top 5 give SELECT * FROM "VQTDTLM" WHERE "ITEM_NO" = @p0 ORDER BY "SERIAL_NO" ASC
            // LIMIT 5. An empty where drops WHERE, and top 0 or below drops LIMIT.
            string objSql = "SELECT * FROM \"" + TableOf(type) + "\"" + (where != "" ? " WHERE " + where : "") + order + (top > 0 ? " LIMIT " + top : "");
            return Run(objSql, parameters, r =>
            {
                List<EntityObject> objList = new List<EntityObject>();
                while (r.Read())
                {
                    // The type needs a public parameterless constructor and must derive from
                    // EntityObject.
                    EntityObject objEntity = (EntityObject)Activator.CreateInstance(type);
                    Fill(objEntity, r);
                    objList.Add(objEntity);
                }
                return objList;
            });
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
        {
            string objTable = TableOf(criteria.EntityType);
            Dictionary<string, object> p = new Dictionary<string, object>();
            // Names go through Column, so an unknown column throws ArgumentException before any
            // SQL runs.
            string objWhere = criteria.Where(c => Column(objTable, c), p);
            string objOrder = string.Join(", ", criteria.Orders.Select(o => Column(objTable, o.Key) + (o.Value ? " ASC" : " DESC")));
            return Select(criteria.EntityType, objWhere, objOrder == "" ? "" : " ORDER BY " + objOrder, criteria.Top, p);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            // Cast requires every loaded entity to be a T, so criteria.EntityType must match T.
            return RetrieveEntitys(criteria).Cast<T>().ToList();
        }

        /// <summary>The first entity that meets the criteria, or null.</summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            // Criteria.Top still applies; without it every matching row is read before the first
            // is taken.
            return RetrieveEntitys(criteria).FirstOrDefault();
        }

        private string KeyWhere(EntityObject entity, Dictionary<string, object> parameters)
        {
            string objTable = TableOf(entity.GetType());
            List<KeyValuePair<PropertyInfo, AttributeMapping>> objMaps = TableMaps(entity.GetType());
            // Builds one "column = @pN" per key column, ANDed in key order, from the properties'
            // current values. Each key column needs a property mapped to it (matched ignoring
            // case), or First throws.
            return string.Join(" AND ", Keys(objTable).Select(k =>
                Column(objTable, k) + " = " + AddParameter(parameters, objMaps.First(m => string.Equals(m.Value.ColumnName, k, StringComparison.OrdinalIgnoreCase)).Key.GetValue(entity, null))));
        }

        /// <summary>Loads the entity by its table's key; Verified tells whether it was found.</summary>
        public void RetrieveEntity(EntityObject entity)
        {
            Dictionary<string, object> p = new Dictionary<string, object>();
            EntityObject objFound = Select(entity.GetType(), KeyWhere(entity, p), "", 1, p).FirstOrDefault();
            // Reset before the check, so a failed lookup leaves Verified false even for an entity
            // loaded earlier.
            entity.Verified = false;
            if (objFound == null) return;
            // Copies only the table-mapped properties; the found instance is then dropped.
            foreach (KeyValuePair<PropertyInfo, AttributeMapping> m in TableMaps(entity.GetType())) m.Key.SetValue(entity, m.Key.GetValue(objFound, null), null);
            entity.Verified = true;
        }

        /// <summary>Inserts a new entity, updates a loaded one.</summary>
        public void SaveChanges(EntityObject entity)
        {
            string objTable = TableOf(entity.GetType());
            Dictionary<string, object> p = new Dictionary<string, object>();
            List<KeyValuePair<PropertyInfo, AttributeMapping>> objMaps = TableMaps(entity.GetType());
            string objSql;
            // Verified alone picks UPDATE or INSERT.
            if (entity.Verified)
            {
                // Every mapped column, keys included, is set. SET takes @p0 onward, and KeyWhere
                // continues the numbering in the same dictionary: with three mapped columns, SET
                // uses @p0 to @p2 and the key condition @p3.
                string objSet = string.Join(", ", objMaps.Select(m => Column(objTable, m.Value.ColumnName) + " = " + AddParameter(p, m.Key.GetValue(entity, null))));
                // The row is matched by the key properties' current values.
                objSql = "UPDATE \"" + objTable + "\" SET " + objSet + " WHERE " + KeyWhere(entity, p);
            }
            else
            {
                string objNames = string.Join(", ", objMaps.Select(m => Column(objTable, m.Value.ColumnName)));
                // Names and values both follow objMaps order, so the nth name pairs with the nth
                // parameter.
                string objValues = string.Join(", ", objMaps.Select(m => AddParameter(p, m.Key.GetValue(entity, null))));
                objSql = "INSERT INTO \"" + objTable + "\" (" + objNames + ") VALUES (" + objValues + ")";
            }
            // The count is not used: Verified becomes true whatever it is.
            Run(objSql, p, r => r.RecordsAffected);
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            Dictionary<string, object> p = new Dictionary<string, object>();
            Run("DELETE FROM \"" + TableOf(entity.GetType()) + "\" WHERE " + KeyWhere(entity, p), p, r => r.RecordsAffected);
            // Verified is false afterwards whether or not a row matched, so a later SaveChanges
            // inserts.
            entity.Verified = false;
        }
    }

    /// <summary>What to retrieve: the entity type, its conditions (ANDed), the order and Top.</summary>
    public class CriteriaRetrieve
    {
        /// <summary>
        /// ANDed in the order NewCondition created them.
        /// </summary>
        internal List<Condition> Conditions = new List<Condition>();
        /// <summary>
        /// A column with true for ascending, applied in the order added.
        /// </summary>
        internal List<KeyValuePair<string, bool>> Orders = new List<KeyValuePair<string, bool>>();

        public CriteriaRetrieve(Type entityType)
        {
            EntityType = entityType;
        }
        public Type EntityType { get; private set; }
        /// <summary>
        /// 0 or below means no LIMIT.
        /// </summary>
        public int Top { get; set; }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            Conditions.Add(objCondition);
            return objCondition;
        }

        public void OrderBy(string column, bool ascending)
        {
            Orders.Add(new KeyValuePair<string, bool>(column, ascending));
        }

        internal string Where(Func<string, string> column, Dictionary<string, object> parameters)
        {
            // Conditions that produce no SQL are dropped; with none left the result is "", and
            // Select then omits WHERE.
            return string.Join(" AND ", Conditions.Select(c => c.Sql(column, parameters)).Where(s => s != ""));
        }
    }

    /// <summary>
    /// Terms ANDed together; the conditions made from it with NewCondition are alternatives, ORed
    /// as one group that is ANDed to this one.
    /// </summary>
    public class Condition
    {
        private List<string[]> _Terms = new List<string[]>();
        /// <summary>
        /// Parallel to _Terms: the value of term i sits at index i.
        /// </summary>
        private List<object> _Values = new List<object>();
        private List<Condition> _Alternatives = new List<Condition>();

        private void Add(string column, string op, object value)
        {
            _Terms.Add(new string[] { column, op });
            _Values.Add(value);
        }

        public void Equals(string column, object value) { Add(column, "=", value); }
        public void GreaterThan(string column, object value) { Add(column, ">", value); }
        public void LessThan(string column, object value) { Add(column, "<", value); }

        /// <summary>The column contains the text; an empty column adds nothing.</summary>
        public void Expression(string column, string text)
        {
            // Only a blank column is skipped; empty text gives "%%", which matches any non-null
            // value.
            if (column.Trim() == "") return;
            Add(column, "LIKE", ContainsPattern(text));
        }

        /// <summary>The LIKE pattern (escape backslash) of a text contained anywhere.</summary>
        internal static string ContainsPattern(string text)
        {
            // Backslashes are escaped first, so the ones added for % and _ are not doubled.
            // Example: "50%_a" becomes "%50\%\_a%".
            return "%" + text.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%";
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Alternatives.Add(objCondition);
            return objCondition;
        }

        internal string Sql(Func<string, string> column, Dictionary<string, object> parameters)
        {
            List<string> objParts = new List<string>();
            for (int i = 0; i < _Terms.Count; i++)
            {
                // The parameter is added before the column is resolved, so numbering follows term
                // order.
                string objParameter = StreamContext.AddParameter(parameters, _Values[i]);
                // ESCAPE '\' matches the escape character ContainsPattern uses.
                objParts.Add(column(_Terms[i][0]) + " " + _Terms[i][1] + " " + objParameter + (_Terms[i][1] == "LIKE" ? " ESCAPE '\\'" : ""));
            }
            List<string> objAlternatives = _Alternatives.Select(a => a.Sql(column, parameters)).Where(s => s != "").ToList();
            // Alternatives with no SQL are dropped. Example: Equals("A", 1) with alternatives
            // Equals("B", 2) and Equals("C", 3) gives "A" = @p0 AND (("B" = @p1) OR ("C" = @p2)).
            if (objAlternatives.Count > 0) objParts.Add("(" + string.Join(" OR ", objAlternatives.Select(a => "(" + a + ")")) + ")");
            return string.Join(" AND ", objParts);
        }
    }
}
