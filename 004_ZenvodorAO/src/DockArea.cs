using System;
using System.Collections.Generic;
using Zenvodor.Utilities;
using Zenvodor.AO.Xml;

namespace Zenvodor.AO
{
    /// <summary>
    /// Represents a dockarea.
    /// </summary>
    public class DockArea : ContainerBase
    {
        private string name;
        private string type;
        private List<string> identities = new List<string>();
        private bool isOld;
        private bool isStale;

        /// <summary>
        /// Initializes a new instance of the <see cref="DockArea"/> class based
        /// on the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public DockArea(string fileName) : base(fileName)
        {
            // Parsing runs first. The age check below uses the fileInfo that the base constructor
            // set up.
            this.Parse();

            // Check the age.
            TimeSpan age = DateTime.UtcNow - this.fileInfo.LastWriteTimeUtc;
            // age.Days counts whole days only, and the comparison is strictly greater. For
            // example, 30 days and 23 hours counts as 30, so it is not old when OldAge is 30.
            this.isOld = age.Days > Container.OldAge;
            this.isStale = age.Days > Container.StaleAge;
        }

        /// <summary>
        /// Parses the XmlFile for elements.
        /// </summary>
        private void Parse()
        {
            // Parse for the archive items.
            ArchiveElement archive = this.xmlFile.Root as ArchiveElement;
            // With a root that is not an archive, Name and Type stay null.
            if (archive == null)
                return;

            foreach (IAOElement element in archive.Items)
            {
                ArchiveElement subElement = element as ArchiveElement;
                // Each child is tested as both an element and an item; it matches at most one of
                // the two casts.
                if (subElement != null && subElement.Name == "dock_config")
                    this.ParseConfig(subElement);

                ArchiveItem item = element as ArchiveItem;
                if (item != null)
                {
                    switch (item.Name)
                    {
                        case "dock_name":
                            // When dock_name appears more than once, the last value wins.
                            this.name = XmlFile.StripQuotes(item.Value);
                            break;
                        case "dock_type":
                            this.type = XmlFile.StripQuotes(item.Value);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the Archive for the config items.
        /// </summary>
        /// <param name="archive">The archive.</param>
        private void ParseConfig(ArchiveElement archive)
        {
            // Parse for the archive items.
            foreach (IAOElement element in archive.Items)
            {
                ArchiveElement subElement = element as ArchiveElement;
                if (subElement != null)
                {
                    if (subElement.Type == "Array")
                    {
                        switch (subElement.Name)
                        {
                            // Node layouts are deliberately ignored.
                            case "dock_node_configs":
                                break;
                            case "docked_view_identities":
                                // Array form: the list is replaced by every item in the array,
                                // with quotes stripped.
                                this.identities.Clear();
                                foreach (ArchiveItem identity in subElement.Items)
                                    this.identities.Add(XmlFile.StripQuotes(identity.Value));
                                break;
                        }
                    }
                }

                ArchiveItem item = element as ArchiveItem;
                if (item != null)
                {
                    switch (item.Name)
                    {
                        // Single-value form: the list is replaced by that one identity.
                        case "docked_view_identities":
                            this.identities.Clear();
                            this.identities.Add(XmlFile.StripQuotes(item.Value));
                            break;
                    }
                 }
            }
        }

        /// <summary>
        /// Gets the name of the <see cref="DockArea"/>.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the type of the <see cref="DockArea"/>.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// Gets the identities contained by the <see cref="DockArea"/>.
        /// </summary>
        /// <value>The identities.</value>
        public List<string> Identities
        {
            get { return this.identities; }
        }

        /// <summary>
        /// Gets a value indicating if the dock area is old.
        /// </summary>
        /// <value><c>true</c> if is old; otherwise, <c>false</c>.</value>
        public bool IsOld
        {
            get { return this.isOld; }
        }

        /// <summary>
        /// Gets a value indicating if the dock area is stale.
        /// </summary>
        /// <value><c>true</c> if is stale; otherwise, <c>false</c>.</value>
        public bool IsStale
        {
            get { return this.isStale; }
        }
    }  // DockArea
}  // Zenvodor.AO
