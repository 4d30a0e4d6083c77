/*
 * Lets managed code free a native C string by passing its address to DeleteNativeCString; the
 * factory uses it after copying the reader's error and warning messages.
 */
using System;

namespace ESRI.SensorModel.CSM.Model.Util
{
    public sealed partial class CppCLIGenericUtil : IDisposable
    {
        private CppCLIGenericUtil()
        {
        }

        // Static Class Members Functions
        public static unsafe void DeleteCString(sbyte** aCString)
        {
            DeleteNativeCString(aCString);
        }

        protected void Dispose(bool disposing)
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
