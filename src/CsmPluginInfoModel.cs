/*
 * Holds descriptive information about one plugin and the list of sensor model names it offers, all
 * as trimmed strings. Each setter trims its input. Most setters store the trimmed result even when
 * it turns out empty, and they report success as a bool. The sensor category and type setters
 * instead keep their old value on blank input. The category and type getters fall back to the
 * ISDModelCnst upper-case unknown string when nothing was set. Cleanup blanks every text field and
 * empties the name list in place, so afterwards the list counts as empty rather than absent.
 */
using System;
using System.Collections.Generic;

namespace ESRI.SensorModel.CSM.Model
{
    public sealed class CsmPluginInfoModel
    {
        #region Private Members

        /// <summary>
        /// Null until SetSensorModelNames gets a non-empty list. While it stays null,
        /// GetAllSensorModelNames returns null, but it returns an empty list once Cleanup has
        /// emptied it.
        /// </summary>
        private List<string> m_sensorModelList = null;
        private string m_description = null;
        private string m_libraryDir = null;
        private string m_libraryName = null;
        private string m_manufacturer = null;
        private string m_pluginName = null;
        private string m_pluginReleaseDate = null;
        private string m_sensorCategory = null;
        private string m_sensorType = null;
        #endregion //Private Members

        public CsmPluginInfoModel()
        {
            m_sensorModelList = null;
            m_description = null;
            m_libraryDir = null;
            m_libraryName = null;
            m_manufacturer = null;
            m_pluginName = null;
            m_pluginReleaseDate = null;
            m_sensorCategory = null;
            m_sensorType = null;
        }

        public void Cleanup()
        {
            m_description = null;
            m_libraryDir = null;
            m_libraryName = null;
            m_manufacturer = null;
            m_pluginName = null;
            m_pluginReleaseDate = null;
            m_sensorCategory = null;
            m_sensorType = null;

            // The list object is kept and only emptied, so after Cleanup GetNumOfSensorModels
            // gives 0 and GetAllSensorModelNames gives an empty list, not null.
            if (m_sensorModelList != null)
            {
                for (int i = 0; i < m_sensorModelList.Count; i++)
                {
                    m_sensorModelList[i] = null;
                }
                m_sensorModelList.Clear();
            }
        }

        /// <summary>
        /// Returns a new list holding the same name strings, so callers can add or remove entries
        /// without touching the stored names; returns null when no names were ever set.
        /// </summary>
        public List<String> GetAllSensorModelNames()
        {
            if (m_sensorModelList != null)
            {
                List<String> sensorModelList = new List<String>();

                if (sensorModelList != null)
                {
                    sensorModelList.Clear();

                    for (int i = 0; i < m_sensorModelList.Count; i++)
                    {
                        sensorModelList.Add(m_sensorModelList[i]);
                    }
                    return sensorModelList;
                }
            }

            return null;
        }

        public String GetDescription()
        {
            return this.m_description;
        }

        public String GetLibraryDirectory()
        {
            return this.m_libraryDir;
        }

        public String GetLibraryName()
        {
            return this.m_libraryName;
        }

        public String GetManufacturer()
        {
            return this.m_manufacturer;
        }

        public int GetNumOfSensorModels()
        {
            return m_sensorModelList != null ? 
                m_sensorModelList.Count : 0;
        }

        public String GetPluginName()
        {
            return this.m_pluginName;
        }

        public String GetPluginReleaseDate()
        {
            return this.m_pluginReleaseDate;
        }

        /// <summary>
        /// Returns the stored category, or the ISDModelCnst upper-case unknown string when none was
        /// set, so callers never get null from here.
        /// </summary>
        public String GetSensorCategory()
        {
            return this.m_sensorCategory != null ?
                this.m_sensorCategory : ISDModelCnst.StrUpperUnknown();
        }

        public String GetSensorType()
        {
            return this.m_sensorType != null ?
                this.m_sensorType : ISDModelCnst.StrUpperUnknown();
        }

        /// <summary>
        /// Blank or null input clears the description to null, and the method always returns true.
        /// </summary>
        public bool SetDescription(string aDescription)
        {
            string trimStr = aDescription != null ? 
                aDescription.Trim() : null;
            this.m_description = trimStr != null && trimStr.Length > 0 ?
                trimStr : null;

            return true;
        }

        /// <summary>
        /// Stores the trimmed input even when it is empty, so "  " leaves an empty string and
        /// returns false, while null stores null and returns false; the same pattern repeats in the
        /// setters down to the release date.
        /// </summary>
        public bool SetLibraryDirectory(string aLibraryDir)
        {
            string trimStr = aLibraryDir != null ? aLibraryDir.Trim() : 
                null;
            return (this.m_libraryDir = trimStr) != null && m_libraryDir.Length > 0;
        }

        public bool SetLibraryName(string aLibraryName)
        {
            string trimStr = aLibraryName != null ? aLibraryName.Trim() :
                null;
            return (this.m_libraryName = trimStr) != null && m_libraryName.Length > 0;
        }

        public bool SetManufacturer(string aManufacturer)
        {
            string trimStr = aManufacturer != null ? aManufacturer.Trim() :
                null;
            return (this.m_manufacturer = trimStr) != null && m_manufacturer.Length > 0;
        }

        public bool SetPluginName(string aPluginName)
        {
            string trimStr = aPluginName != null ? aPluginName.Trim() :
                null;
            return (this.m_pluginName = trimStr) != null && m_pluginName.Length > 0;
        }

        public bool SetPluginReleaseDate(string aPluginReleaseDate)
        {
            string trimStr = aPluginReleaseDate != null ?
                aPluginReleaseDate.Trim() : null;
            return (this.m_pluginReleaseDate = trimStr) != null &&
                m_pluginReleaseDate.Length > 0;
        }

        /// <summary>
        /// Unlike the directory and name setters, blank or null input leaves the current category
        /// untouched and returns false.
        /// </summary>
        public bool SetSensorCategory(string aSensorCategory)
        {
            string trimStr = aSensorCategory != null ?
                aSensorCategory.Trim() : null;
            if (trimStr != null && trimStr.Length > 0)
            {
                this.m_sensorCategory = trimStr;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the stored list only when given at least one name; a null or empty list keeps
        /// the old names and returns false.
        /// </summary>
        public bool SetSensorModelNames(List<String> aSensorModelNames)
        {
            if (aSensorModelNames != null)
            {
                int NumOfSensorModels = aSensorModelNames.Count;

                if (NumOfSensorModels > 0)
                {
                    // The old list is dropped here, before any name is checked, so a failure below
                    // still leaves only the new partial list.
                    m_sensorModelList = new List<string>();
                    if (m_sensorModelList != null)
                    {
                        bool retVal = true;
                        string sensorModelName = null;
                        // Stops at the first null or blank entry: for {" A ", "B", " ", "C"} the
                        // stored list becomes {"A", "B"} and the result is false.
                        for (int i = 0; i < NumOfSensorModels && retVal;
                             i++)
                        {
                            sensorModelName = aSensorModelNames[i] != null ? aSensorModelNames[i].Trim() : null;
                            retVal = sensorModelName != null &&
                                sensorModelName.Length > 0;
                            if (retVal)
                            {
                                m_sensorModelList.Add(sensorModelName);
                            }
                        }

                        return retVal;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Follows the same rule as SetSensorCategory: the current type survives a blank or null
        /// argument.
        /// </summary>
        public bool SetSensorType(string aSensorType)
        {
            string trimStr = aSensorType != null ? aSensorType.Trim() : null;
            if (trimStr != null && trimStr.Length > 0)
            {
                this.m_sensorType = trimStr;
                return true;
            }
            return false;
        }
    }
}
