using System;

namespace L.BrineLor.PL5.Classes
{
    /// <summary>
    /// One grouping condition as stored under a plan key in GroupNumberPlan.
    /// </summary>
    [Serializable]
    public class GroupCondition
    {
        public string Group { get; set; }
        public string Key { get; set; }
        public string Type { get; set; }
        public string AllValues { get; set; }
        public string Values { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
    }
}
