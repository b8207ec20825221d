/*
 * Reports that number indexes 1 and 2 are not multi-indexes.
 */
namespace NET
{
    class IndexBuildHelperStdImpl
    {
        /// <summary>
        /// Returns false without inspecting any data.
        /// </summary>
        public static bool NumberIndex1IsMultiIndex()
        {
            return false;
        }

        public static bool NumberIndex2IsMultiIndex()
        {
            return false;
        }

        public IndexBuildHelperStdImpl()
        {
        }
    }
}
