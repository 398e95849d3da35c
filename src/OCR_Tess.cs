/*
 * Declares an empty class with a do-nothing constructor and no state.
 */
namespace TesterAt
{
    public class OCR_Tess
    {
        public OCR_Tess()
        {
        }
    }
}
