/*
 * Builds the managed support data model for one NITF image segment from a file, picking the model
 * class from the version the native reader reports. Error and warning text from the last read is
 * kept in static fields shared by all callers. GetLastErrorMessage and GetLastWarningMessage hand
 * that text out once and clear it as they return. The class also reports the highest
 * classification level known to the plugin manager.
 */
using System;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    public class ISDModelFactory : IDisposable
    {
        /// <summary>
        /// Shared by every call, so a later CreateISDModel overwrites text not yet fetched.
        /// </summary>
        private static String g_errorMessage = null, g_warningMessage = null;

        private ISDModelFactory()
        {
        }

        /// <summary>
        /// Reads an image's support data for one image segment (0-based) and returns its model: an
        /// ISDModelNITF20 or ISDModelNITF21 that owns the native data. Returns null, with the error
        /// message set, when the file can't be read or is of another version; the reader's warning, if
        /// any, is kept as the warning message.
        /// </summary>
        public static unsafe ImageSupportDataModel CreateISDModel(String aImageFileName, Int32 aImageSegment)
        {
            String imageFileName = aImageFileName != null ? aImageFileName.Trim() : null;
            sbyte* errorMessage = null, warningMessage = null;

            if (imageFileName == null || imageFileName.Length == 0)
            {
                g_errorMessage = "No image file name was given.";
                return null;
            }

            ImageSupportDataNITF* nativeISD = NITFSupportData.readImageSupportData(imageFileName, aImageSegment,
                &errorMessage, &warningMessage);
            // Both messages are overwritten on every read, even a successful one, and a null
            // native message becomes null here. The native copies are freed right after, so only
            // these managed copies remain.
            g_errorMessage = Marshal.PtrToStringAnsi((IntPtr)errorMessage);
            g_warningMessage = Marshal.PtrToStringAnsi((IntPtr)warningMessage);
            Util.CppCLIGenericUtil.DeleteCString(&errorMessage);
            Util.CppCLIGenericUtil.DeleteCString(&warningMessage);
            if (nativeISD == null)
            {
                return null;
            }

            // The model takes the native data over and clears the pointer handed to it.
            ImageSupportDataModel isdModel = null;
            bool isSet = false;
            int versionNumber = nativeISD->GetNITFNativeVersionNumber();
            if (versionNumber == ISDModelCnst.IntNITFVersionNumber20())
            {
                ISDModelNITF20 isdModelNITF20 = new ISDModelNITF20();
                isdModel = isdModelNITF20;
                isSet = isdModelNITF20.SetNativeImageSupportData((ImageSupportDataNITF20**)&nativeISD);
            }
            else if (versionNumber == ISDModelCnst.IntNITFVersionNumber21())
            {
                ISDModelNITF21 isdModelNITF21 = new ISDModelNITF21();
                isdModel = isdModelNITF21;
                isSet = isdModelNITF21.SetNativeImageSupportData((ImageSupportDataNITF21**)&nativeISD);
            }
            if (isSet)
            {
                return isdModel;
            }

            // A null model means the version was neither 20 nor 21; otherwise the model was
            // created but refused the native data.
            g_errorMessage = isdModel == null ? "The version of " + imageFileName + " is not supported."
                : "The image support data of " + imageFileName + " could not be set.";
            // The pointer is still non-null only when no model took over the native data, so the
            // data is released here rather than left without an owner.
            if (nativeISD != null)
            {
                ImageSupportData.release((ImageSupportData*)nativeISD);
            }
            if (isdModel != null)
            {
                isdModel.Dispose();
            }
            return null;
        }

        public static unsafe String GetHighestClassificationLevel()
        {
            sbyte* nativeStr = NITFSupportData.getHighestClassificationLevel(PluginManager.PMGetPLuginManager());
            // A null or empty native string gives the StrSCUnknown value instead.
            return nativeStr != null && Marshal.PtrToStringAnsi((IntPtr)nativeStr).Length > 0
                ? Marshal.PtrToStringAnsi((IntPtr)nativeStr) : ISDModelCnst.StrSCUnknown();
        }
        /// <summary>
        /// Read-once: a second call without a new CreateISDModel in between returns null.
        /// </summary>
        public static String GetLastErrorMessage()
        {
            String tmp = g_errorMessage;
            g_errorMessage = null;
            return tmp;
        }
        public static String GetLastWarningMessage()
        {
            String tmp = g_warningMessage;
            g_warningMessage = null;
            return tmp;
        }

        protected virtual void Dispose(bool disposing)
        {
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
