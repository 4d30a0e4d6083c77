using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    public abstract unsafe partial class ImageSupportDataModel
    {
        /// <summary>
        /// Releases the native ISD with everything it owns; the pointer is null afterwards.
        /// </summary>
        protected virtual void CleanupUnmanagedResources()
        {
            if (m_pNativeImageSupportData != null)
            {
                ImageSupportData.release(m_pNativeImageSupportData);
                m_pNativeImageSupportData = null;
            }
        }

        /// <summary>
        /// The distinct classification codes of the file header and of every segment, in file order.
        /// </summary>
        private void RetrieveSecurityClassificationMarkings()
        {
            String codes = Marshal.PtrToStringAnsi((IntPtr)m_pNativeImageSupportData->getSecurityClassificationCodes());

            m_securityClassificationMarkings = new List<String>();
            foreach (char code in codes)
            {
                m_securityClassificationMarkings.Add(code.ToString());
            }
        }
    }
}
