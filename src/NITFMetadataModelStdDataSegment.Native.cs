using System.Collections.Generic;

namespace ESRI.SensorModel.CSM.Model
{
    public sealed partial class NITFMetadataModelStdDataSegment
    {
        #region Private methods

        /// <summary>
        /// Builds one TRE model per TRE of the group and per overflow TRE; a TRE model that is not
        /// valid makes the segment not valid.
        /// </summary>
        private unsafe void InitNITFMetadataModelStdDataSegment (RawNITFMetadata* aNativeRawNITFMetadata)
        {
            m_NITFMetadataModelTREs = CreateNITFMetadataModelTREs (aNativeRawNITFMetadata, false);
            m_overflowMetadataModelTREs = CreateNITFMetadataModelTREs (aNativeRawNITFMetadata, true);
        }

        private unsafe List<NITFMetadataModelTRE> CreateNITFMetadataModelTREs (RawNITFMetadata* aNativeRawNITFMetadata, bool aOverflow)
        {
            List<NITFMetadataModelTRE> treMetadataModels = new List<NITFMetadataModelTRE>();

            for (int i = 0; i < aNativeRawNITFMetadata->getNumTREs (aOverflow); i++)
            {
                NITFMetadataModelTRE treMetadataModel = new NITFMetadataModelTRE (aNativeRawNITFMetadata->getTRE (aOverflow, i));
                m_isValid = m_isValid && treMetadataModel.IsValid();
                treMetadataModels.Add (treMetadataModel);
            }
            return treMetadataModels;
        }

        #endregion Private methods
    }
}
