/*
 * Set Separator, Separatorb and DecodeBase64 before calling Split, which rebuilds the pairs each
 * time; Names and the indexer then read those pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Splits text on Separator into parts, Base64-decodes each part when DecodeBase64, and
    /// splits each part into name and value on Separatorb. A missing name reads "".
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string text)
        {
            _Text = text ?? "";
        }
        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            _Values.Clear();
            foreach (string objPart in _Text.Split(Separator))
            {
                if (objPart == "") continue;
                string objPair = objPart;
                // Decoding comes before the Separatorb search because Base64 text can end in '='
                // padding. A part that is not valid Base64 throws FormatException.
                if (DecodeBase64) objPair = Encoding.UTF8.GetString(Convert.FromBase64String(objPart));
                int objAt = objPair.IndexOf(Separatorb);
                // A part with no Separatorb is dropped.
                if (objAt < 0) continue;
                // Only the first Separatorb splits, so "a=b=c" gives name a and value "b=c". A
                // repeated name keeps its last value.
                _Values[objPair.Substring(0, objAt)] = objPair.Substring(objAt + 1);
            }
        }

        public IEnumerable<string> Names
        {
            get { return _Values.Keys; }
        }
        public string this[string name]
        {
            get { string objValue; return _Values.TryGetValue(name, out objValue) ? objValue : ""; }
        }
    }
}
