/*
 * Product record with name, key and two counts; ToString returns ProductName, so text conversion
 * shows the name.
 */
using L.BrineLor.XML;
using Newtonsoft.Json;

namespace L.BrineLor.PL5.Classes
{
    public class Ticket
    {
        public string ProductName { get; set; }
        public string ProductKey { get; set; }
        public int ExceptCount { get; set; }
        public int NumCount { get; set; }
        public override string ToString()
        {
            return ProductName;
        }
    }
}
