/*
 * One node of an area tree: coded, named parameter data with its child nodes in Items, plus a
 * Checked mark that JSON serialization skips.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Canteen.Droid
{
    public class AreaModel
    {
        public int ParamId { get; set; }

        public string ParamCode { get; set; }

        public string ParamName { get; set; }

        public string ParamValue { get; set; }
        
        public int SeqNo { get; set; }

        public List<AreaModel> Items { get; set; }

        [JsonIgnore]
        public bool Checked { get; set; }
    }
}
