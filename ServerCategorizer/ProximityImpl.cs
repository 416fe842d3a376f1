/*
 * Holds a category id and its proximity score as a ProximityInfo, built either from a categorizer
 * result or from raw values. It converts implicitly to that info for clients.
 */
using GalroTia.Renlatec.Categorization;
using GalroTia.Renlatec.DataProvider;

using ServerInterface;

namespace ServerCategorizer
{
    #region ProximityImpl
    /// <summary>
    /// Описывает информацию о категории из Категоризатора
    /// </summary>
    public class ProximityImpl
    {
        private ProximityInfo info;

        public ProximityImpl(CategoryProximity proximity)
        {
            // Copies only the id and the score out of the categorizer result.
            info = new ProximityInfo ( proximity.CategoryId, proximity.Proximity);
        }
        public ProximityImpl(int idCategory, double proximity)
        {
            info = new ProximityInfo (idCategory, proximity);
        }

        public static implicit operator ProximityInfo(ProximityImpl obj)
        {
            return obj.info;
        }
    }
    #endregion
}
