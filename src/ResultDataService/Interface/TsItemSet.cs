using System.Collections.Generic;
using System.Linq;

namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    /// <summary>
    /// One quantity on one kind of element, with the ids of the elements that carry it. Each file
    /// makes its own item sets; across files they are matched by Id.
    /// </summary>
    public class TsItemSet
    {
        public enum Group
        {
            Hydraulic,
            AD,
            WaterQuality,
            Rainfall,
            Other
        }

        public TsItemSet()
        {
            Dependency = new List<TsItemSet>();
            ElementIds = new List<string>();
        }

        public string Id { get; set; }

        public NetElementType NetType { get; set; }

        public Group TypeGroup { get; set; }

        public string GroupName
        {
            get { return TypeGroup.ToString(); }
        }

        /// <summary>
        /// The item sets this one is derived from; empty for an item read as it is.
        /// </summary>
        public IList<TsItemSet> Dependency { get; private set; }

        public IList<string> ElementIds { get; private set; }

        public bool Equal2D(TsItemSet other)
        {
            return other != null && other.Id == Id && other.NetType == NetType;
        }

        public override string ToString()
        {
            return Id;
        }
    }

    public static class TsItemSetEx
    {
        /// <summary>
        /// The derived item sets, those with a dependency. With dependenciesContained only those
        /// whose dependencies are all in the sequence too.
        /// </summary>
        public static IList<TsItemSet> GetDerived(this IEnumerable<TsItemSet> itemSets, bool dependenciesContained)
        {
            var items = itemSets.ToList();
            return items.Where(item => item.Dependency.Any()
                                       && (!dependenciesContained || item.Dependency.All(d => items.Any(d.Equal2D))))
                .ToList();
        }
    }
}
