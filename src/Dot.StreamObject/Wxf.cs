using System.Collections.Generic;
namespace Dot.StreamObject
{
    /// <summary>
    /// A grid of rows: the declared columns, then rows of named values, each with its PK_DATA.
    /// </summary>
    public class Wxf
    {
        public List<AttributeMapping> Columns = new List<AttributeMapping>();
        public List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
        private Dictionary<string, object> _Row = new Dictionary<string, object>();

        public void XDeclareStart()
        {
            Columns.Clear();
        }
        public void XDeclare(AttributeMapping map)
        {
            Columns.Add(map);
        }
        /// <summary>Ends the declaration: the grid starts with no rows.</summary>
        public void XDeclareFinal()
        {
            Rows.Clear();
        }
        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
        }
        public object this[string name]
        {
            get { object objValue; return _Row.TryGetValue(name, out objValue) ? objValue : null; }
            set { _Row[name] = value; }
        }
        public string PK_DATA
        {
            get { return (this["PK_DATA"] ?? "").ToString(); }
            set { this["PK_DATA"] = value; }
        }
        public void Update()
        {
            Rows.Add(_Row);
        }
    }
}
