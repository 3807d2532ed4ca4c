/*
 * Pairs a version string with a file path as a plain value type.
 */
using System;

namespace ZenlaNia
{
    public struct ConfigFileInfo
    {
        public string Version;
        public string Path;

        public ConfigFileInfo(string v, string p)
        {
            Version = v;
            Path = p;
        }
    }
}
