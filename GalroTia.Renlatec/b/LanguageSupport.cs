/*
 * An 8-byte sequential value whose single private long field fills the whole declared size.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Runtime.InteropServices;

namespace b {
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport {
        private long pheader;
    }
}
