/*
 * Thin model-layer subclass of DataAccess.Economics that adds only a parameterless constructor.
 */
namespace Model
{
    public class Economics : DataAccess.Economics
    {
        public Economics() {}
    }
}
