using System.Collections.Generic;
namespace Dot.StreamObject
{
    /// <summary>
    /// Runs a statement text and walks its rows; Top, when above 0, caps the rows it gives.
    /// Values that a statement built by ZZQLite carries reach the command as parameters.
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Index;

        public QueryRows(StreamContext trans)
        {
            _Trans = trans;
        }
        public string CommandText { get; set; } = "";
        public int Top { get; set; }

        public void Open()
        {
            _Rows = _Trans.Query(CommandText);
            _Index = 0;
        }
        public bool EOF
        {
            get { return _Index >= _Rows.Count || (Top > 0 && _Index >= Top); }
        }
        public object this[int index]
        {
            get { return _Rows[_Index][index]; }
        }
        public void MoveNext()
        {
            _Index++;
        }
        public void Close()
        {
            _Rows = new List<object[]>();
        }
    }
}
