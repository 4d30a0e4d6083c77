using System;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
    public class ISDModelFactory : IDisposable
    {
        private static String g_errorMessage = null, g_warningMessage = null;

        private ISDModelFactory()
        {
        }

        /// <summary>
        /// Falls back to the unknown classification when the native call returns null or an empty
        /// string.
        /// </summary>
        public static unsafe String GetHighestClassificationLevel()
        {
            sbyte* nativeStr = NITFSupportData.getHighestClassificationLevel(PluginManager.PMGetPLuginManager());
            return nativeStr != null && System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)nativeStr).Length > 0
                ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi((IntPtr)nativeStr) : ESRI.SensorModel.CSM.Model.ISDModelCnst.StrSCUnknown();
        }
        /// <summary>
        /// Read-and-clear: a second call returns null until a new error is recorded.
        /// </summary>
        public static String GetLastErrorMessage()
        {
            String tmp = g_errorMessage;
            g_errorMessage = null;
            return tmp;
        }
        /// <summary>
        /// Read-and-clear, like the error message; the static field is shared across threads
        /// without locking.
        /// </summary>
        public static String GetLastWarningMessage()
        {
            String tmp = g_warningMessage;
            g_warningMessage = null;
            return tmp;
        }

        protected virtual void Dispose(bool m_isDisposeCalled)
        {
        }

        #region IDisposable Member

        public void Dispose()
        {
            Dispose(m_isDisposeCalled: true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
