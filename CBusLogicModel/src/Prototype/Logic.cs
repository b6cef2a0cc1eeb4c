
namespace CBusLogicModel.Prototype
{
    /// <summary>
    /// Holds references to two programming-parameter attributes. The constructor is private, so no
    /// code outside this class can create an instance.
    /// </summary>
    internal class Logic
    {
        public PPAttribute PP1 { get; set; }

        public PPAttribute PP2 { get; set; }

        /// <summary>
        /// The logic.
        /// </summary>
        /// <param name="pp1">
        /// The pp 1.
        /// </param>
        /// <param name="pp2">
        /// The pp 2.
        /// </param>
        private Logic(ref PPAttribute pp1, ref PPAttribute pp2)
        {
            // Stores the references passed in; the ref modifiers add nothing here, since only the
            // references are copied into the properties.
            this.PP1 = pp1;
            this.PP2 = pp2;
        }

        /// <summary>
        /// The pp 1 set.
        /// </summary>
        public void PP1Set()
        {
        }

        /// <summary>
        /// The pp 2 set.
        /// </summary>
        public void PP2Set()
        {
        }
    }
}
