// The stand-in for the native layer's sensor-model plug-in manager. It does not load plug-ins: it knows
// one sensor model, RPC, built from an image segment's RPC00B TRE, and it keeps the classification
// high-water mark of every file read.
using System;
using System.Runtime.InteropServices;

public unsafe struct PluginManager
{
    /// <summary>Classification codes from lowest to highest.</summary>
    internal const String ClassificationCodes = "URCST";

    private static PluginManager* s_pluginManager;

    /// <summary>Index in ClassificationCodes of the highest code read, -1 before any file.</summary>
    private int m_highestClassification;

    public static PluginManager* PMGetPLuginManager()
    {
        if (s_pluginManager == null)
        {
            s_pluginManager = (PluginManager*)Marshal.AllocHGlobal(sizeof(PluginManager));
            s_pluginManager->m_highestClassification = -1;
        }
        return s_pluginManager;
    }

    internal int HighestClassification => m_highestClassification;

    internal void RaiseClassification(String aCodes)
    {
        foreach (char code in aCodes)
        {
            m_highestClassification = Math.Max(m_highestClassification, ClassificationCodes.IndexOf(code));
        }
    }

    /// <summary>The TRE that a known sensor model is built from; null for a model it does not know.</summary>
    internal String GetSensorModelTRE(String aSensorModel) => aSensorModel == "RPC" ? "RPC00B" : null;
}
