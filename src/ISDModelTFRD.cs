/*
 * Abstract image-support-data model for one raster format, whose file type string comes from
 * ISDModelCnst, holding an initialized flag and a data-compression type for subclasses to fill in.
 * Cleanup and Dispose share a one-way cleaned flag. The first Cleanup runs the base cleanup,
 * clears both fields and sets the flag, so later calls and the disposal path skip that work.
 * Dispose then hands off to the base Dispose in either branch.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace ESRI.SensorModel.CSM.Model
{
    #region ISDModelTFRD Abstract class

    public abstract class ISDModelTFRD : ImageSupportDataModel
    {
        #region Member variables

        protected bool m_initialized = false;

        protected string m_dataCompressionType = null;

        /// <summary>
        /// Set by the first Cleanup and never reset, so later Cleanup calls and both Dispose
        /// branches skip the teardown.
        /// </summary>
        private bool m_ISDModelTFRDCleaned = false;
        #endregion Member variables

        #region Constructors

        public ISDModelTFRD() 
        {
        }
        #endregion Constructors

        #region Private methods

        /// <summary>
        /// Runs Cleanup at most once; Cleanup's own guard would also stop a second pass.
        /// </summary>
        private void CleanupOnDispose()
        {
            if (!m_ISDModelTFRDCleaned)
            {
                Cleanup();
            }
        }

        private void CleanupOnFinalize()
        {
            if (!m_ISDModelTFRDCleaned)
            {
                Cleanup();
            }
        }

        #endregion Private methods
        #region Public methods

        public override void Cleanup()
        {
            if (!m_ISDModelTFRDCleaned)
            {
                // Base state is torn down first, and then this level's fields are reset.
                base.Cleanup();

                m_dataCompressionType = null;
                m_initialized = false;

                m_ISDModelTFRDCleaned = true;
            }
        }

        public override string GetFileTypeAndVersion()
        {
            return ISDModelCnst.StrSupportedISDRasterFormatTFRD();
        }

        /// <summary>
        /// Returns null for every metadata type, so callers must handle a null list.
        /// </summary>
        public override List<ISDMetadataModel> GetMetadataModels(string aMetadataType)
        {
            return null;
        }

        public string GetDataCompressionType()
        {
            return m_dataCompressionType;
        }

        /// <summary>
        /// Marshals the result as a one-byte boolean for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsInitialized()
        {
            return m_initialized;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (!m_ISDModelTFRDCleaned)
                    {
                        Cleanup();
                    }
                }
                finally
                {
                    // This sits in a finally block so the base disposal still runs if Cleanup
                    // throws, and the flag passed matches the branch taken.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    if (!m_ISDModelTFRDCleaned)
                    {
                        Cleanup();
                    }
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        #endregion Public methods
    }

    #endregion ISDModelTFRD class
}
