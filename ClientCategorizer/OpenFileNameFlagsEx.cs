/*
 * A bit for the OPENFILENAME FlagsEx field; NoPlacesBar hides the places bar.
 */
namespace ClientCategorizer
{
    class OpenFileNameFlagsEx
    {
        public const int NoPlacesBar = 0x00000001;
    }
}
