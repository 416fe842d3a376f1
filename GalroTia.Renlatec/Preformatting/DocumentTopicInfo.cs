namespace GalroTia.Renlatec.Preformatting
{
    /// <summary>
    /// Represents the information about the document topic.
    /// </summary>
    public sealed class DocumentTopicInfo
    {
        /// <summary>
        /// Stores the values as given; a null topic is accepted and returned unchanged.
        /// </summary>
        public DocumentTopicInfo(string topic, double weight)
        {
            this.topic = topic;
            this.weight = weight;
        }


        /// <summary>
        /// Gets the string, representing the document topic.
        /// </summary>
        public string Topic
        {
            get
            {
                return topic;
            }
        }

        /// <summary>
        /// Gets the value, representing weight of the document topic.
        /// </summary>
        public double Weight
        {
            get
            {
                return weight;
            }
        }

        /// <summary>
        /// Both fields are set only in the constructor, so the topic info cannot change after
        /// construction.
        /// </summary>
        private string topic;
        private double weight;
    }
}
