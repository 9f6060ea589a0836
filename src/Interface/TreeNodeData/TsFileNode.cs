using System.Collections.Generic;
using LANNOLOR.ResultPresenter.ResultDataService.Interface;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Interface.TreeNodeData
{
    /// <summary>
    /// A result file in the tree.
    /// </summary>
    public class TsFileNode
    {
        public TsFileProperties FileProperties { get; set; }

        public string FilePath
        {
            get { return FileProperties.FilePath; }
        }

        public string Title { get; set; }

        /// <summary>
        /// False when the file could not be read the last time it was loaded.
        /// </summary>
        public bool Valid { get; set; }
    }

    /// <summary>
    /// A folder in the tree; Nodes holds its folders and file nodes.
    /// </summary>
    public class TsFolderNode
    {
        public TsFolderNode()
        {
            Nodes = new List<object>();
        }

        public string Title { get; set; }

        public IList<object> Nodes { get; private set; }
    }

    public static class TsFileNodeEx
    {
        /// <summary>
        /// The file nodes in the data, inside folders at any depth.
        /// </summary>
        public static IList<TsFileNode> GetAllTsFileNodes(IEnumerable<object> data)
        {
            var result = new List<TsFileNode>();
            foreach (var item in data)
            {
                if (item is TsFileNode)
                    result.Add((TsFileNode)item);
                else if (item is TsFolderNode)
                    result.AddRange(GetAllTsFileNodes(((TsFolderNode)item).Nodes));
            }
            return result;
        }
    }
}
