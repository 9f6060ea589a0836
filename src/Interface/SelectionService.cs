using System;
using System.Collections.Generic;
using LANNOLOR.Services;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Interface
{
    /// <summary>
    /// A named selection of elements; a null Id stands for the map's current selection.
    /// </summary>
    public class SelectionData
    {
        public SelectionData(string id, IList<string> data)
        {
            Id = id;
            Data = data;
        }

        public string Id { get; private set; }

        /// <summary>
        /// The selected element ids.
        /// </summary>
        public IList<string> Data { get; set; }
    }

    /// <summary>
    /// Passes the panel's selection requests to the map, which answers them through the event
    /// arguments.
    /// </summary>
    public class SelectionService
    {
        private static SelectionService _instance;

        public static SelectionService Instance
        {
            get { return _instance ?? (_instance = new SelectionService()); }
        }

        /// <summary>
        /// The map adds the names of its selections to the list.
        /// </summary>
        public event EventHandler<EventArgs<IList<string>>> GetSelectionIDs;

        /// <summary>
        /// The map fills Data with the elements of the selection named by Id.
        /// </summary>
        public event EventHandler<EventArgs<SelectionData>> GetSelection;

        public event EventHandler<EventArgs<SelectionData>> ShowSelection;

        public void OnGetSelectionIDs(IList<string> selectionIds)
        {
            if (GetSelectionIDs != null)
                GetSelectionIDs(this, new EventArgs<IList<string>>(selectionIds));
        }

        public void OnGetSelection(SelectionData selection)
        {
            if (GetSelection != null)
                GetSelection(this, new EventArgs<SelectionData>(selection));
        }

        public void OnShowSelection(SelectionData selection)
        {
            if (ShowSelection != null)
                ShowSelection(this, new EventArgs<SelectionData>(selection));
        }
    }
}
