/*
 * Lists the kinds of network element a result refers to and the coarser groups they are sorted
 * into, with a mapping from kind to group.
 */
namespace LANNOLOR.ResultPresenter.ResultDataService.Interface
{
    public enum NetElementType
    {
        Node,
        Reach,
        Weir,
        Pump,
        Catchment,
        Global
    }

    public enum NetElementGroup
    {
        Node,
        Reach,
        Structure,
        Catchment,
        SystemNode
    }

    public static class NetElementTypeEx
    {
        /// <summary>
        /// Weir and Pump both map to Structure; Global and any value outside the named kinds, such
        /// as a cast 99, fall to SystemNode.
        /// </summary>
        public static NetElementGroup GetNetGroup(this NetElementType type)
        {
            switch (type)
            {
                case NetElementType.Node:
                    return NetElementGroup.Node;
                case NetElementType.Reach:
                    return NetElementGroup.Reach;
                case NetElementType.Weir:
                case NetElementType.Pump:
                    return NetElementGroup.Structure;
                case NetElementType.Catchment:
                    return NetElementGroup.Catchment;
                default:
                    return NetElementGroup.SystemNode;
            }
        }
    }
}
