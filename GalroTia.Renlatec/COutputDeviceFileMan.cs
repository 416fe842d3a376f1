/*
 * Holds a native file output device pointer and returns it from GetODev as the general output
 * device interface; the constructor leaves it null with open mode OPEN_NONE.
 */
using NsSemSDK;

namespace GalroTia.Renlatec
{
    public class COutputDeviceFileMan : IOutputDeviceMan
    {
        public COutputDeviceFileMan()
        {
            openType = OpenType.OPEN_NONE;
            unsafe 
            {
                odevfile = null;
            }
        }

        public unsafe virtual IOutputDevice* GetODev()
        {
            return (IOutputDevice*)odevfile;
        }

        protected string fpath;
        protected OpenType openType;

        public enum OpenType
        {
            OPEN_RESET = 0x02,
            REOPEN     = 0x01,
            OPEN_NONE  = 0x00
        }

		unsafe protected COutputDeviceFile* odevfile;
    }
}
