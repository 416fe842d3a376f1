/*
 * Assign forwards both struct pointers to Module1.lo unchanged; the struct declares no fields of
 * its own.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std {
    [DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
    internal struct AssignmentHelper {

        [SpecialName]
        public static unsafe void Assign(AssignmentHelper* t, AssignmentHelper* @as) {
            Module1.lo(t, @as);
        }
    }
}
