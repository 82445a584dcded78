using System;
using System.Windows.Forms;

namespace Zenvodor.Controls
{
    /// <summary>
    /// Represents a collection of <see cref="Node"/>s in a <see cref="TreeListView"/>
    /// </summary>
    public class TreeListViewNodes : NodeCollection
    {
        #region Fields (2) 

        /// <summary>
        /// While true, Add and UpdateNodeCount skip RecalcLayout; Clear and Sort always recalculate
        /// regardless of this flag.
        /// </summary>
        private TreeListView tree;
        private bool isUpdating;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initalizes a new instance of the <see cref="TreeListViewNodes"/> class
        /// </summary>
        /// <param name="owner">The <see cref="TreeListView"/> that owns this tree</param>
        public TreeListViewNodes(TreeListView owner) : base(null)
        {
            // The owner is kept so that changes to the nodes can trigger layout and repaint on it.
            this.tree = owner;
        }

        #endregion Constructors 

        #region Methods (11) 

        // Public Methods (4) 

        /// <summary>
        /// Prepares the tree to be updated.  While updating, the layout of the control
        /// will not be recalculated
        /// </summary>
        public void BeginUpdate()
        {
            this.isUpdating = true;
        }

        /// <summary>
        /// Collapses all nodes in the tree
        /// </summary>
        public void CollapseAll()
        {
            // Walks only the top-level sibling chain; deeper levels are left to each node's own
            // CollapseAll.
            for (Node n = this.FirstNode; n != null; n = n.NextSibling)
            {
                n.CollapseAll();
            }
        }

        /// <summary>
        /// Done updating the tree.  Begin layouting the tree.
        /// </summary>
        public void EndUpdate()
        {
            // Clears the flag and runs the layout pass that the adds skipped while updating.
            this.isUpdating = false;
            this.tree.RecalcLayout();
        }


        /// <summary>
        /// Expands all node in the tree
        /// </summary>
        public void ExpandAll()
        {
            // Walks only the top-level sibling chain; deeper levels are left to each node's own
            // ExpandAll.
            for (Node n = this.FirstNode; n != null; n = n.NextSibling)
            {
                n.ExpandAll();
            }
        }

        // Public Overridden Methods (5) 

        /// <summary>
        /// Adds the node to the collection
        /// </summary>
        /// <param name="node">The <see cref="Node"/> to add</param>
        /// <returns></returns>
        public override Node Add(Node node)
        {
            Node n = base.Add(node);
            // Layout runs after the base add so the new node is included; it is skipped between
            // BeginUpdate and EndUpdate.
            if(!this.isUpdating)
            {
                this.tree.RecalcLayout();
            }
            // A change in check state only needs a repaint, not a new layout pass.
            n.CheckedChanged += delegate(object sender, EventArgs e)
                {
                    this.tree.Invalidate();
                };
            return n;
        }

        /// <summary>
        /// Removes all nodes
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            this.tree.RecalcLayout();
        }

        /// <summary>
        /// Called when a node is about to be expanded/collapsed
        /// </summary>
        /// <param name="nodeToExpand">The <see cref="Node"/> to expand</param>
        /// <param name="expanding">Whether the node is about to be expanded (true) or collapsed (false)</param>
        public override void NotifyBeforeExpand(Node nodeToExpand, bool expanding)
        {
            // Expansion notices are not forwarded in design mode, so the owner's expand handlers
            // do not run inside the designer.
            if (!this.tree.DesignMode)
            {
                this.tree.OnNotifyBeforeExpand(nodeToExpand, expanding);
            }
        }

        /// <summary>
        /// Called after a node has expanded/collapsed
        /// </summary>
        /// <param name="nodeToExpand">The <see cref="Node"/> to expand</param>
        /// <param name="expanding">Whether the node was expanded (true) or collapsed (false)</param>
        public override void NotifyAfterExpand(Node nodeToExpand, bool expanding)
        {
            // Unlike NotifyBeforeExpand, this is forwarded in design mode too.
            this.tree.OnNotifyAfterExpand(nodeToExpand, expanding);
        }

        /// <summary>
        /// Sorts the nodes
        /// </summary>
        /// <param name="order">The <see cref="SortOrder"/></param>
        /// <param name="field">The sorting field</param>
        public override void Sort(SortOrder order, int field)
        {
            base.Sort(order, field);
            this.tree.RecalcLayout();
        }



        // Protected Overridden Methods (2) 

        /// <summary>
        /// Gets the zero-based index of the column with the specified name
        /// </summary>
        /// <param name="fieldName">The name of the column to find</param>
        /// <returns>The zero-based index of the specifed column.  -1 if the column could not be found</returns>
        protected override int GetFieldIndex(string fieldName)
        {
            TreeListColumn c = tree.Columns[fieldName];
            // An unknown column name yields -1.
            if (c != null)
            {
                return c.Index;
            }
            return -1;
        }

        /// <summary>
        /// Updates the node count property based on the number of child nodes
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        protected override void UpdateNodeCount(int oldValue, int newValue)
        {
            // The base count is updated first so the layout sees the new count.
            base.UpdateNodeCount(oldValue, newValue);
            if (!this.isUpdating)
            {
                this.tree.RecalcLayout();
            }
        }
        #endregion Methods 
    }
}
