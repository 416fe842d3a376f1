/*
 * Holds a native general-log pointer that starts as null; GetGenLog returns it as stored, so
 * callers must handle null until something assigns it.
 */
using NsSemSDK;

namespace GalroTia.Renlatec
{
    public class CGenLogMan : IGenLogMan 
    {
        public CGenLogMan()
        {
            unsafe 
            { 
                glog = null; 
            }
        }


        public virtual unsafe IGeneralLog* GetGenLog()
        {
            return glog;
        }

        protected IOutputDeviceMan odevman;

        #region Protected members

        unsafe protected IGeneralLog* glog;

        #endregion
    }
}
