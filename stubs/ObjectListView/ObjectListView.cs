// Stand-in for the ObjectListView library (not served here): a plain ListView that holds one row
// per model object, with the members welreNia's Export Options window calls or sets.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, ISupportInitialize
    {
        /// <summary>
        /// The bool property of each model object that gives its row's check box.
        /// </summary>
        public string CheckedAspectName { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        /// <summary>
        /// Kept as a setting only: the rows are real ListView items.
        /// </summary>
        public new bool VirtualMode { get; set; }

        /// <summary>
        /// The model objects in row order.
        /// </summary>
        public IEnumerable Objects
        {
            get
            {
                ArrayList models = new ArrayList();
                foreach (OLVListItem item in Items)
                {
                    models.Add(item.RowObject);
                }
                return models;
            }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set { SelectedItem = value >= 0 ? (OLVListItem)Items[value] : null; }
        }

        public OLVListItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? (OLVListItem)SelectedItems[0] : null; }
            set
            {
                foreach (ListViewItem item in Items)
                {
                    item.Selected = item == value;
                }
            }
        }

        public object SelectedObject
        {
            get { return SelectedItem?.RowObject; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Adds a row per object: each column shows the property named by its AspectName.
        /// </summary>
        public void AddObjects(ICollection modelObjects)
        {
            foreach (object model in modelObjects)
            {
                OLVListItem item = new OLVListItem(model);
                foreach (ColumnHeader column in Columns)
                {
                    string text = string.Format("{0}", Aspect(model, (column as OLVColumn)?.AspectName));
                    if (column.Index == 0)
                    {
                        item.Text = text;
                    }
                    else
                    {
                        item.SubItems.Add(text);
                    }
                }
                // Checks are read once from the model here and never written back, unlike
                // ObjectListView, which writes the CheckedAspectName property when a box changes.
                item.Checked = Aspect(model, CheckedAspectName) as bool? ?? false;
                Items.Add(item);
            }
        }

        public void UncheckObjects(IEnumerable modelObjects)
        {
            ArrayList models = EnumerableToArray(modelObjects, true);
            foreach (OLVListItem item in Items)
            {
                if (models.Contains(item.RowObject))
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// alwaysCreate is ignored and a new list is always built, whereas ObjectListView can
        /// return an ArrayList argument itself when alwaysCreate is false.
        /// </summary>
        public static ArrayList EnumerableToArray(IEnumerable collection, bool alwaysCreate)
        {
            ArrayList list = new ArrayList();
            foreach (object item in collection)
            {
                list.Add(item);
            }
            return list;
        }

        private static object Aspect(object model, string name)
        {
            // Only a single property name is looked up, unlike ObjectListView, whose aspect names
            // may be dotted paths.
            return string.IsNullOrEmpty(name) ? null : model.GetType().GetProperty(name)?.GetValue(model);
        }
    }

    public class FastObjectListView : ObjectListView
    {
    }

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public bool Groupable { get; set; }
        public Color HeaderForeColor { get; set; }
        public bool FillsFreeSpace { get; set; }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; }
    }
}
