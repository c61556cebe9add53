/*
 * Holds one group filter setting as a plain data object: key, type, all values, chosen values,
 * name and title.
 */
using System;

namespace L.BrineLor._11x5.Classes
{
    /// <summary>
    /// Marking the class serializable lets formatter-based serializers persist instances.
    /// </summary>
    [Serializable]
    public class GroupCondition
    {
        public string Group { get; set; }
        public string Key { set; get; }
        public string Type { set; get; }
        public string AllValues { set; get; }
        public string Values { set; get; }
        public string Name { get; set; }
        public string Title { get; set; }
    }
}
