namespace GalroTia.Renlatec.Categorization
{
    /// <summary>
    /// The proximity of a category to a categorized document.
    /// </summary>
    public class CategoryProximity
    {
        public CategoryProximity(int categoryId, double proximity)
        {
            this.CategoryId = categoryId;
            this.Proximity = proximity;
        }

        public int CategoryId { get; private set; }

        public double Proximity { get; private set; }
    }
}
