/*
 * Base for one piece of image support metadata. It carries the model type, the validity and
 * binary-field flags, and the raw data stream with its description, while subclasses supply
 * SetISDModelType and the list of binary fields. Each instance gets a fresh Guid at construction,
 * and Cleanup does not reset it.
 */
using System;

namespace ESRI.SensorModel.CSM.Model
{
    public abstract class ISDMetadataModel
    {

        #region ISDModelType Enum

        /// <summary>
        /// Unknown is -1, so NITF and TFRD follow as 0 and 1 by implicit numbering.
        /// </summary>
        public enum ISDModelType
        {
            esriISDModelTypeUnknown = -1,
            esriISDModelTypeNITF,
            esriISDModelTypeTFRD,
        }
        #endregion //ISDModelType Enum

        #region Protected Members
        protected bool m_containBinaryFields;
        protected bool m_isGenericData;
        protected bool m_isValid;
        protected ISDModelType m_isdModelType;
        protected Guid m_uniqueID;
        protected String m_rawDataStream;
        protected String m_rawDataStreamDescription;
        #endregion //Protected Members

        /// <summary>
        /// Private, so it guards only the base reset: after the first Cleanup call, later calls to
        /// the base version do nothing.
        /// </summary>
        private bool m_ISDMetadataModelCleaned;

        protected ISDMetadataModel()
        {
            m_containBinaryFields = false;
            m_isGenericData = false;
            m_isValid = false;
            m_isdModelType = ISDModelType.esriISDModelTypeUnknown;
            m_uniqueID = System.Guid.NewGuid();
            m_rawDataStream = null;
            m_rawDataStreamDescription = null;

            m_ISDMetadataModelCleaned = false;
        }

        /// <summary>
        /// Resets the flags, type and raw data to their constructor values but leaves the unique
        /// ID, so GetUniqueID still works after cleanup.
        /// </summary>
        public virtual void Cleanup()
        {
            if (!m_ISDMetadataModelCleaned)
            {
                m_containBinaryFields = false;
                m_isdModelType = ISDModelType.esriISDModelTypeUnknown;
                m_isGenericData = false;
                m_isValid = false;
                m_rawDataStream = null;
                m_rawDataStreamDescription = null;

                m_ISDMetadataModelCleaned = true;
            }
        }

        public virtual bool ContainsBinaryFields()
        {
            return m_containBinaryFields;
        }

        public ISDModelType GetISDModelType()
        {
            return m_isdModelType;
        }
        public String GetRawDataStream()
        {
            return m_rawDataStream;
        }

        public String GetRawDataStreamDescription()
        {
            return m_rawDataStreamDescription;
        }
        
        /// <summary>
        /// Returns the Guid in its default hyphenated text form, as a new string on each call.
        /// </summary>
        public String GetUniqueID()
        {
            return m_uniqueID.ToString();
        }

        public abstract System.Collections.Generic.List<String> GetBinaryFieldList();

        public bool IsGenericData()
        {
            return m_isGenericData;
        }
        
        public bool IsValid()
        {
            return m_isValid;
        }

        protected abstract void SetISDModelType();
    }
}
