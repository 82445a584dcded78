using System.IO;
using System.Collections.Generic;
using Zenvodor.Utilities;
using Zenvodor.AO.Xml;
using Path = Zenvodor.Utilities.Path;

namespace Zenvodor.AO
{
    /// <summary>
    /// Container class for all DockArea elements.
    /// </summary>
    public class DockAreas
    {
        private DockArea rollupArea;
        private DockArea planetMap;
        private int oldAreas;
        private Dictionary<string, DockArea> items = new Dictionary<string, DockArea>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DockAreas"/> class.
        /// </summary>
        public DockAreas()
        {
        }

        /// <summary>
        /// Reads all the <see cref="DockArea"/> files from the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Read(string path)
        {
            // State is reset so that calling Read again does not mix results from earlier folders.
            this.items.Clear();
            this.oldAreas = 0;

            // Read all the DockArea* files.
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // These two files are loaded separately and are not counted in Items or OldAreas.
            this.rollupArea = new DockArea(Path.Combine(dirInfo.FullName, "RollupArea.xml"));
            this.planetMap = new DockArea(Path.Combine(dirInfo.FullName, "PlanetMapViewConfig.xml"));
            // The pattern matches every file whose name starts with DockArea, whatever its
            // extension.
            FileInfo[] fileInfos = dirInfo.GetFiles("DockArea*");
            foreach (FileInfo fileInfo in fileInfos)
            {
                DockArea dockArea = new DockArea(fileInfo.FullName);
                // Items is keyed by the dock_name found in the file. A file without dock_name, or
                // with a name already read, is skipped and not counted.
                if (dockArea.Name == null || this.items.ContainsKey(dockArea.Name))
                    continue;
                this.items.Add(dockArea.Name, dockArea);
                if (dockArea.IsOld)
                    this.oldAreas++;
            }
        }

        /// <summary>
        /// Gets the RollupArea element.
        /// </summary>
        /// <value>The RollupArea element.</value>
        public DockArea RollupArea
        {
            get { return this.rollupArea; }
        }

        /// <summary>
        /// Gets the PlanetMap element.
        /// </summary>
        /// <value>The PlanetMap element.</value>
        public DockArea PlanetMap
        {
            get { return this.planetMap; }
        }

        /// <summary>
        /// Gets the DockArea elements.
        /// </summary>
        /// <value>The collection of DockArea elements.</value>
        public Dictionary<string, DockArea> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Gets the number of old dockareas.
        /// </summary>
        public int OldAreas
        {
            get { return this.oldAreas; }
        }
    }  // DockAreas
}  // Zenvodor.AO
