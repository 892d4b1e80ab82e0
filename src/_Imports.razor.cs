/*
 * Declares _Imports, whose only member is an empty Execute method.
 */
namespace DolDoc.BlazorHost
{
    public class _Imports
    {
        protected void Execute()
        {
        }
    }
}
