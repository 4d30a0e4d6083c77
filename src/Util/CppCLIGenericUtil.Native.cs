using System;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model.Util
{
    public sealed partial class CppCLIGenericUtil
    {
        /// <summary>
        /// Frees a C string that the native layer handed out, with its allocator's counterpart, and
        /// clears the caller's pointer; a null pointer or a null string does nothing.
        /// </summary>
        private static unsafe void DeleteNativeCString(sbyte** aCString)
        {
            if (aCString != null && *aCString != null)
            {
                Marshal.FreeHGlobal((IntPtr)(*aCString));
                *aCString = null;
            }
        }
    }
}
