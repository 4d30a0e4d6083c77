/*
 * Base for managed models that each own one native image support data object, reached through
 * m_pNativeImageSupportData. Subclasses hand in the native data through
 * InitNativeImageSupportData, which frees any previous data and reads the security classification
 * markings. Subclasses also implement the per-segment queries. Cleanup runs once, releasing the
 * native data and the markings. It is reached from Dispose or, if Dispose was never called, from
 * the finalizer; after it, the getters here return -1 or null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    public abstract unsafe partial class ImageSupportDataModel : IDisposable
    {
        protected bool m_isValid;
        protected ImageSupportData* m_pNativeImageSupportData;
        protected List<String> m_securityClassificationMarkings;
        protected System.Guid m_isdUniqueID;
        /// <summary>
        /// Set by the first Cleanup; it blocks a second release and makes
        /// InitNativeImageSupportData refuse new data.
        /// </summary>
        private bool m_ImageSupportDataModelCleaned;

        public ImageSupportDataModel()
        {
            m_isValid = false;
            m_pNativeImageSupportData = null;
            m_securityClassificationMarkings = null;
            m_isdUniqueID = System.Guid.NewGuid();
            m_ImageSupportDataModelCleaned = false;
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization.
        /// </summary>
        ~ImageSupportDataModel()
        {
            if (!m_ImageSupportDataModelCleaned)
            {
                Cleanup();
            }
        }

        public virtual void Cleanup()
        {
            if (!m_ImageSupportDataModelCleaned)
            {
                CleanupUnmanagedResources();
                m_ImageSupportDataModelCleaned = true;

                m_securityClassificationMarkings = null;
            }
        }

        public abstract String GetFileTypeAndVersion();

        /// <summary>
        /// Returns -1 once cleaned up or when no native data is held.
        /// </summary>
        public System.Int32 GetCurrentImageSegment()
        {
            return !m_ImageSupportDataModelCleaned && 
                m_pNativeImageSupportData != null ?
                m_pNativeImageSupportData->getCurrentImageSegment() : -1;
        }

        public String GetImageFileName()
        {
            sbyte* ptr = m_pNativeImageSupportData != null ? 
                m_pNativeImageSupportData->getImageFilename() : null;
            // An empty native string is treated like a missing one and gives null, as does any
            // call after Cleanup.
            return !m_ImageSupportDataModelCleaned && ptr != null
                && *ptr != 0
                ? Marshal.PtrToStringAnsi((IntPtr)ptr) : null;
        }

        public String GetImageFormat()
        {
            sbyte* ptr = m_pNativeImageSupportData != null ?
                m_pNativeImageSupportData->getImageFormat() : null;
            return !m_ImageSupportDataModelCleaned && ptr != null
                && *ptr != 0
                ? Marshal.PtrToStringAnsi((IntPtr)ptr) : null;
        }

        public String GetUniqueIdentifier()
        {
            return m_isdUniqueID.ToString();
        }

        public abstract String GetImageIdentifier(System.Int32 aImageSegmentIdx);

        public abstract int GetImageSegmentIndex(String aUniqueImageSegmentID);

        public abstract bool GetMensurationCapabilities(ref bool aErrorPropagationCapable,
            ref bool aMonoscopicMensurationCapable, ref bool aMultiscopicMensurationCapable,
            ref bool aShadowMensurationCapable, ref bool aStereoscopicMensurationCapable,
            String aImageSegmentID, String aSensorModel);

        public abstract bool GetMensurationCapabilities(ref bool aErrorPropagationCapable,
            ref bool aMonoscopicMensurationCapable, ref bool aMultiscopicMensurationCapable,
            ref bool aShadowMensurationCapable, ref bool aStereoscopicMensurationCapable,
            System.Int32 aImageSegment, String aSensorModel);

        public abstract List<ISDMetadataModel> GetMetadataModels(String aMetadataType);

        public virtual bool IsCloudCoverImageSegment(Int32 aImgSegment)
        {
            return false;
        }

        public bool IsValid()
        {
            return m_isValid;
        }

        protected virtual bool InitNativeImageSupportData(ImageSupportData* aNativeISD)
        {
            // A cleaned-up model stays unusable: it accepts no new native data and returns false.
            if (!m_ImageSupportDataModelCleaned)
            {
                if (m_pNativeImageSupportData != null)
                {
                    // Frees the data held so far before taking the new pointer, without marking
                    // the model as cleaned, so the model can be reloaded.
                    CleanupUnmanagedResources();
                }

                m_securityClassificationMarkings = null;
                m_pNativeImageSupportData = aNativeISD;
                if (aNativeISD != null)
                {
                    // Markings are read only when there is native data to read them from; with
                    // null they stay null.
                    RetrieveSecurityClassificationMarkings();
                }
                return true;
            }
            return false;
        }

        public abstract String GetSensorType(System.Int32 aImageSegmentIdx);

        public abstract String GetSensorType(String aImageUniqueID);

        /// <summary>
        /// The pointer stays owned by this model and becomes invalid once Cleanup has run.
        /// </summary>
        public virtual ImageSupportData* RetrieveNativeImageSupportData()
        {
            return m_pNativeImageSupportData;
        }

        /// <summary>
        /// Both branches run the same Cleanup, so the native data is released whether this comes
        /// from Dispose or from the finalizer path.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!m_ImageSupportDataModelCleaned)
                {
                    this.Cleanup();
                }
            }
            else
            {
                if (!m_ImageSupportDataModelCleaned)
                {
                    this.Cleanup();
                }
            }
        }

        #region IDisposable Member

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
