/*
 * A 16-byte sequential block; its single long field fills only the first eight bytes.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using System.Runtime.InteropServices;

[DebugInfoInPDB, MiscellaneousBits(65), NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS {
    private long exceptionRecord;
}
