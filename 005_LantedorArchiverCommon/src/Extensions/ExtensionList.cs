#region Assembly references

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

#endregion

namespace Lantedor.Archiver.Common.Extensions
{
    /// <summary>
    /// Provides methods to manage a list of extensions.
    /// </summary>
    [DataContract]
    public class ExtensionList : IEnumerable<IExtension>, IEquatable<ExtensionList>
    {
        /// <summary>
        /// Gets the number of elements contained in the extension list.
        /// </summary>
        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// Gets an extension from the extension list.
        /// </summary>
        /// <param name="index">The index of the element to get.</param>
        public IExtension this[int index]
        {
            get
            {
                return m_list[index];
            }
        }

        /// <summary>
        /// Adds an extension to the extension list.
        /// </summary>
        /// <param name="extension">Any extension object derived from IExtension interface.</param>
        /// <returns>True if the extension is added to the list, false otherwise.</returns>
        public bool Add(IExtension extension)
        {
            // A multi-instance extension is told apart from its peers only by its port, so port 0
            // cannot tell two instances apart and is refused.
            if(extension.CanHaveMultipleInstance && extension.DiscoveryPort == 0)
            {
                return false; // Invalid extension (Like an Axis with Discovery Port=0)
            }

            // Counts existing entries of the same type on other ports, so the cap is checked
            // before the new entry is added.
            int peersWithSameType = 0;
            foreach (IExtension peerExtension in m_list)
            {
                if (peerExtension.ExtensionType == extension.ExtensionType)
                {
                    if (extension.CanHaveMultipleInstance)
                    {
                        if (peerExtension.DiscoveryPort == extension.DiscoveryPort)
                        {
                            return false; // Same port. Not added since it's a duplicate
                        }
                        peersWithSameType++;
                    } 
                    else
                    {
                        return false; // No multiple instance - duplicate
                    }
                }
            }

            // The check is "> 9", so up to 10 peers may already exist and an 11th instance is
            // still added; the 12th is refused.
            const int MAX_SAME_TYPE_INSTANCE = 9;
            if (peersWithSameType > MAX_SAME_TYPE_INSTANCE)
            {
                return false;
            }

            m_list.Add(extension);
            return true;
        }

        /// <summary>
        /// Determines whether the extension list is equal to another extension list.
        /// </summary>
        /// <param name="other">Another extension list.</param>
        /// <returns>True if the lists are equal, false otherwise.</returns>
        public bool Equals(ExtensionList other)
        {
            // Order-insensitive comparison: equal counts, and each item found via the element's
            // Equals. Because the list holds no duplicates, this amounts to set equality. A null
            // other throws.
            if (Count != other.Count)
                return false;

            foreach (IExtension e in m_list)
            {
                if (!other.m_list.Contains(e))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Searches the extension list for an extension with the specified type.
        /// </summary>
        /// <param name="type">Type of the extension to search.</param>
        /// <returns>IExtension object representing the extension if found, or null otherwise.</returns>
        public IExtension Find(OmnicastExtensionType type)
        {
            // Returns the first match only; for multi-instance types the other ports are not
            // reachable through this method.
            return m_list.Find(extension => extension.ExtensionType == type);
        }

        /// <summary>
        /// Searches the extension list for an extension with the specified Guid.
        /// </summary>
        /// <param name="extensionId">Guid of the extension to search.</param>
        /// <returns>IExtension object representing the extension if found, or null otherwise.</returns>
        public IExtension Find(Guid extensionId)
        {
            // The match is on the OmnicastGuid instance property; multi-instance extensions that
            // share a Guid return only the first one.
            return m_list.Find(extension => extension.OmnicastGuid == extensionId);
        }

        /// <summary>
        /// Gets an enumerator that allows iterating through the elements of the extension list.
        /// </summary>
        /// <returns>An enumerator for the extension list.</returns>
        IEnumerator<IExtension> IEnumerable<IExtension>.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        ///  Gets an enumerator that allows iterating through the elements of the extension list.
        /// </summary>
        /// <returns>An enumerator for the extension list.</returns>
        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        /// <summary>
        /// Returns Guids found in only one of the two lists (removed, then added), then Guids
        /// present in both whose extensions are not equal. Extensions that share a Guid are
        /// compared as a group, in any order.
        /// </summary>
        public List<Guid> ChangedExtensions(ExtensionList extensions)
        {
            var listOfGuids = new List<Guid>();
            try
            {
                // Join yields one row per matching pair, so a Guid held more than once on either
                // side appears several times here.
                var extensionInCommon = new List<Guid>(this.Join(extensions, x => x.OmnicastGuid, y => y.OmnicastGuid, (x, y) => x.OmnicastGuid).ToList());

                //list of extension guids deleted
                try
                {
                    listOfGuids.AddRange(from extension in this where !extensionInCommon.Contains(extension.OmnicastGuid) select extension.OmnicastGuid);
                }
                catch (Exception)
                {
                }

                //list of extension guids added
                try
                {
                    listOfGuids.AddRange(from extension in extensions where !extensionInCommon.Contains(extension.OmnicastGuid) select extension.OmnicastGuid);
                }
                catch (Exception)
                {
                }


                try
                {
                    //add extensions that have been altered
                    var thisDict = this.ToLookup(extension => extension.OmnicastGuid);
                    var extDict = extensions.ToLookup(extension => extension.OmnicastGuid);

                    // The lookups are keyed by Guid, so this compares the extensions stored under
                    // each Guid in both lists, as ExtensionList.Equals compares lists.
                    listOfGuids.AddRange(from extension in extensionInCommon.Distinct() where thisDict[extension].Count() != extDict[extension].Count() || !thisDict[extension].All(e => extDict[extension].Contains(e)) select extension);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
            return listOfGuids;
        }

        #region private data

        [DataMember]
        private readonly List<IExtension> m_list = new List<IExtension>();

        #endregion
    } // ExtensionList
}
