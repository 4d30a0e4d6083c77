/*
 * Represents the standard data segment of NITF metadata, built from a native raw-metadata pointer.
 * It holds two lists of TRE metadata models: the regular ones and the overflow ones. Construction
 * initializes the segment only when the base marked it valid, and cleans it up right away if it is
 * invalid afterwards. Cleanup is one-way: it cleans the base, cleans and drops every listed TRE
 * model, and sets a flag after which both list getters return false with a null list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    #region NITFMetadataModelStdDataSegment class

    public sealed partial class NITFMetadataModelStdDataSegment : NITFMetadataModel
    {
        #region Member variables

        /// <summary>
        /// Once true, the getters stop exposing the lists and Cleanup does nothing.
        /// </summary>
        private bool m_NITFMetadataModelStdDataSegmentCleaned = false;
        private List<NITFMetadataModelTRE> m_NITFMetadataModelTREs = null;
        private List<NITFMetadataModelTRE> m_overflowMetadataModelTREs = null;

        #endregion Member variables

        #region Constructors

        NITFMetadataModelStdDataSegment() 
        {
        }

        public unsafe NITFMetadataModelStdDataSegment (RawNITFMetadata* aNativeRawNITFMetadata) : base(aNativeRawNITFMetadata)
        {
            // m_isValid comes from the base constructor, and the segment-specific setup runs only
            // on a valid base.
            if (m_isValid) 
            {
                InitNITFMetadataModelStdDataSegment (aNativeRawNITFMetadata);
            }

            // Checked again after initialization, so a model that is invalid after either stage
            // releases its state before the constructor returns.
            if (!m_isValid)
            {
                Cleanup();
            }
        }

        #endregion Constructors

        #region Public methods

        public override sealed void Cleanup ()
        {
            if (!m_NITFMetadataModelStdDataSegmentCleaned)
            {
                base.Cleanup();

                if (m_NITFMetadataModelTREs != null)
                {
                    // Null entries are skipped, and each TRE is cleaned before the list is cleared
                    // so that its own resources are released too.
                    for (int i = 0; i < m_NITFMetadataModelTREs.Count; i++)
                    {
                        NITFMetadataModel curMetadataModel = m_NITFMetadataModelTREs[i];
                        if (curMetadataModel != null)
                        {
                            curMetadataModel.Cleanup();
                        }
                    }

                    m_NITFMetadataModelTREs.Clear();
                    m_NITFMetadataModelTREs = null;
                }

                if (m_overflowMetadataModelTREs != null)
                {
                    for (int i = 0; i < m_overflowMetadataModelTREs.Count; i++)
                    {
                        NITFMetadataModel curMetadataModel = m_overflowMetadataModelTREs[i];
                        if (curMetadataModel != null)
                        {
                            curMetadataModel.Cleanup();
                        }
                    }

                    m_overflowMetadataModelTREs.Clear();
                    m_overflowMetadataModelTREs = null;
                }

                m_NITFMetadataModelStdDataSegmentCleaned = true;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetAllNITFMetadataModelOverflowTREs(ref List<NITFMetadataModelTRE> aTREMetaDataModels)
        {
            // Hands back the live list, not a copy, and returns true even when the list is still
            // null. For example, with three overflow TREs the caller gets that same three-item
            // list until Cleanup runs, and after that it gets null and false.
            if (!m_NITFMetadataModelStdDataSegmentCleaned)
            {
                aTREMetaDataModels = m_overflowMetadataModelTREs;
                return true;
            }

            aTREMetaDataModels = null;		
            return false;
        }

        /// <summary>
        /// Follows the same contract as the overflow getter, for the regular TRE list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetAllNITFMetadataModelTREs(ref List<NITFMetadataModelTRE> aTREMetaDataModels)
        {
            if (!m_NITFMetadataModelStdDataSegmentCleaned)
            {
                aTREMetaDataModels = m_NITFMetadataModelTREs;
                return true;
            }

            aTREMetaDataModels = null;
            return false;
        }

        public override sealed int GetMetadataTypeCode ()
        {
            return ISDModelCnst.CODE_STD_DATA_SEGMENT_NITF_METADATA_MODEL;
        }

        #endregion Public methods
    }

    #endregion NITFMetadataModelStdDataSegment class
}
